/*
 * Grows this object from zero x and y scale over 0.5 s with iTween's easeInOutQuad, after a random
 * 0–2 s delay chosen at construction.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class triggerZonePlaneBehaviour : MonoBehaviour
{
	internal float delayTime;

	public triggerZonePlaneBehaviour()
	{
		delayTime = UnityEngine.Random.Range(0f, 2f);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
		Hash scaleArgs = new Hash();
		scaleArgs.Add("x", 0);
		scaleArgs.Add("y", 0);
		scaleArgs.Add("time", 0.5f);
		scaleArgs.Add("delay", delayTime);
		scaleArgs.Add("easeType", "easeInOutQuad");
		iTween.ScaleFrom(gameObject, scaleArgs);
	}
}

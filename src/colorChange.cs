using System;
using UnityEngine;

[Serializable]
public class colorChange : MonoBehaviour
{
	public bool awake;
	public float startDelay;
	public float timeToChange;
	public string tweenType;
	public float targetR;
	public float targetG;
	public float targetB;
	public float targetA;
	float internalTime;
	bool starting;

	public colorChange()
	{
		timeToChange = 1f;
		tweenType = "easeInOutQuad";
		starting = true;
	}

	public void WakeMeUp()
	{
		awake = true;
	}

	public void FixedUpdate()
	{
		if (awake && !(internalTime <= startDelay) && starting)
		{
			// Colour targets are entered on a 0–255 scale and divided down to the 0–1 range the
			// tween expects. The tween starts only once the wait exceeds startDelay, so it has
			// no delay of its own.
			iTween.ColorTo(gameObject, iTween.Hash("r", targetR / 255, "g", targetG / 255, "b", targetB / 255, "a", targetA / 255, "time", timeToChange, "easeType", tweenType, "delay", 0));
			// Cleared so the tween is only started once, even though FixedUpdate keeps running.
			starting = false;
		}
		internalTime += Time.deltaTime;
	}
}

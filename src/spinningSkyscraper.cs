/*
 * Once delay seconds have passed, the object spins about its y axis at 300 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class spinningSkyscraper : MonoBehaviour
{
	public float delay;
	float timeSinceStart;

	public spinningSkyscraper()
	{
		delay = 8f;
	}

	public void Update()
	{
		timeSinceStart += Time.deltaTime;
		if (!(timeSinceStart <= delay))
		{
			transform.Rotate(new Vector3(0, Time.deltaTime * 300, 0));
		}
	}
}

/*
 * On Awake the object's x and y scale shrink to zero while z is kept and the authored size is
 * remembered. Once woken and past startDelay, it tweens back to that size once.
 */
using System;
using UnityEngine;

[Serializable]
public class growInShape : MonoBehaviour
{
	public bool awake;
	public float startDelay;
	public float scaleDuration;
	public string tweenType;
	float internalTime;
	bool starting;
	Vector2 targetSize;

	public growInShape()
	{
		scaleDuration = 1f;
		tweenType = "easeInOutQuad";
		starting = true;
		targetSize = new Vector2(0, 0);
	}

	public void Awake()
	{
		targetSize = new Vector2(transform.localScale[0], transform.localScale[1]);
		transform.localScale = (new Vector3(0, 0, transform.localScale[2]));
	}

	public void WakeMeUp()
	{
		awake = true;
	}

	public void FixedUpdate()
	{
		if (awake && !(internalTime <= startDelay) && starting)
		{
			// internalTime grows from the start whether or not awake is set, so a wake that comes
			// after startDelay has elapsed starts this tween at once, and the tween then waits its
			// own startDelay.
			iTween.ScaleTo(gameObject, iTween.Hash("x", targetSize[0], "y", targetSize[1], "time", scaleDuration, "delay", startDelay, "easeType", tweenType));
			starting = false;
		}
		internalTime += Time.deltaTime;
	}
}

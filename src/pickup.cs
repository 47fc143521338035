/*
 * Makes a pickup pulse and wobble in a loop. FixedUpdate counts elapsed time, and once more than
 * loopDuration has passed it starts iTween tweens that grow the object by scaleIncrease over half
 * the loop and return it to the scale read at that moment over the second half. It also starts a
 * random z rotation and restarts the count.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class pickup : MonoBehaviour
{
	private float loopDuration;

	private float scaleIncrease;

	private float loopTime;

	private float rand;

	public pickup()
	{
		loopDuration = 1f;
		scaleIncrease = 1.5f;
	}

	public virtual void FixedUpdate()
	{
		if (loopTime > loopDuration)
		{
			Hashtable args = new Hashtable();
			args.Add("x", transform.localScale[0] * scaleIncrease);
			args.Add("y", transform.localScale[1] * scaleIncrease);
			args.Add("time", loopDuration / 2);
			args.Add("delay", 0);
			args.Add("easeType", "easeInOutQuad");
			iTween.ScaleTo(gameObject, args);
			Hashtable args2 = new Hashtable();
			args2.Add("x", transform.localScale[0]);
			args2.Add("y", transform.localScale[1]);
			args2.Add("time", loopDuration / 2);
			args2.Add("delay", loopDuration / 2);
			args2.Add("easeType", "easeInOutQuad");
			iTween.ScaleTo(gameObject, args2);
			rand = UnityEngine.Random.value * 3;
			// Flooring a value below 3 and subtracting 1 gives -1, 0 or 1, so the z rotation
			// amount is -0.5, 0 or 0.5.
			rand = Mathf.Floor(rand) - 1f;
			Hashtable args3 = new Hashtable();
			args3.Add("amount", new Vector3(0, 0, 0.5f * rand));
			args3.Add("time", loopDuration - 0.1f);
			args3.Add("easeType", "easeInOutBounce");
			iTween.RotateBy(gameObject, args3);
			loopTime = 0f;
		}
		loopTime += Time.deltaTime;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
		}
	}

	public virtual void Main()
	{
	}
}

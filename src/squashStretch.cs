/*
 * A short squash-and-stretch plays on the object's local scale and y position. jumpStretch or
 * landStretch sets the target extents and resets timeValue. Update then moves linearly toward the
 * extents for 0.05 s and back over the next 0.2 s. After that it holds scale and position at their
 * resting values.
 */
using System;
using UnityEngine;

[Serializable]
public class squashStretch : MonoBehaviour
{
	public Vector2 extentSize;
	public Vector2 startingSize;
	public float timeValue;
	public Vector2 startingPosition;
	public Vector2 extentPosition;

	public squashStretch()
	{
		extentSize = new Vector2(1f, 1f);
		startingSize = new Vector2(1f, 1f);
		startingPosition = new Vector2(0, 0);
		extentPosition = new Vector2(0, 0);
	}

	public void jumpStretch(object squashAmount, object gravityDirection)
	{
		startingSize = new Vector2(1f, 1f);
		// A jump stretches the object tall and thin: squashAmount 0.2 gives a target scale of 0.8
		// by 1.2 and a y offset of gravityDirection times 0.1.
		extentSize = new Vector2(1 - Convert.ToSingle(squashAmount), 1 + Convert.ToSingle(squashAmount));
		extentPosition = new Vector2(0, 0 + Convert.ToSingle(gravityDirection) * Convert.ToSingle(squashAmount) / 2);
		timeValue = 0;
		transform.localScale = (new Vector3(1f, 1f, transform.localScale[2]));
		transform.localPosition = (new Vector3(0, 0, 0));
	}

	public void landStretch(object squashAmount, object gravityDirection)
	{
		startingSize = new Vector2(1f, 1f);
		// A landing squashes wide and flat at half strength: 0.2 gives 1.1 by 0.9 and a y offset
		// of gravityDirection times 0.05.
		extentSize = new Vector2(1 + Convert.ToSingle(squashAmount) / 2, 1 - Convert.ToSingle(squashAmount) / 2);
		extentPosition = new Vector2(0, 0 + Convert.ToSingle(gravityDirection) * Convert.ToSingle(squashAmount) / 4);
		timeValue = 0;
		transform.localScale = (new Vector3(1f, 1f, transform.localScale[2]));
		transform.localPosition = (new Vector3(0, 0, 0));
	}

	public void Update()
	{
		if (timeValue <= 0.05f)
		{
			timeValue += Time.deltaTime;
			// A rate of 20 over 0.05 s covers the full distance from start to extent. Uneven frame
			// times can overshoot or undershoot, and the final branch then snaps the values back.
			transform.localScale = (new Vector3(transform.localScale[0] + Time.deltaTime * 20 * (extentSize[0] - startingSize[0]), transform.localScale[1] + Time.deltaTime * 20 * (extentSize[1] - startingSize[1]), transform.localScale[2]));
			transform.localPosition = (new Vector3(0, transform.localPosition[1] + Time.deltaTime * 20 * (extentPosition[1] - startingPosition[1]), 0));
		}
		else if (timeValue <= 0.25f)
		{
			timeValue += Time.deltaTime;
			// A rate of 5 over the next 0.2 s returns by the same distance.
			transform.localScale = (new Vector3(transform.localScale[0] + Time.deltaTime * 5 * (startingSize[0] - extentSize[0]), transform.localScale[1] + Time.deltaTime * 5 * (startingSize[1] - extentSize[1]), transform.localScale[2]));
			transform.localPosition = (new Vector3(0, transform.localPosition[1] + Time.deltaTime * 5 * (startingPosition[1] - extentPosition[1]), 0));
		}
		else
		{
			transform.localScale = (new Vector3(1, 1, 1));
			transform.localPosition = (new Vector3(0, 0, 0));
		}
	}
}

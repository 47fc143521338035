/*
 * After a wake and startDelay, iTween moves the object through a list of x,y offsets from a stored
 * start position. By default every leg is scheduled at once with staggered delays. The cycle then
 * repeats when looping, stops, or with isMultiMove waits for another wake. With
 * isMultiDirectionalMove each wake moves only one step.
 */
using System;
using UnityEngine;

[Serializable]
public class movingObject : MonoBehaviour
{
	public bool awake;
	public float startDelay;
	public float pauseDuration;
	public string tweenType;
	public float movementDuration;
	public Vector2[] relativeLocations;
	public bool looping;
	public bool isSticky;
	public bool isMultiMove;
	public bool isMultiDirectionalMove;
	float internalTime;
	bool starting;
	Vector2 startPosition;
	int multiDirectionMove;

	public movingObject()
	{
		pauseDuration = 1f;
		tweenType = "easeInOutQuad";
		movementDuration = 1f;
		relativeLocations = (new Vector2[2]);
		looping = true;
		isSticky = true;
		starting = true;
		startPosition = new Vector2(0, 0);
	}

	public void Awake()
	{
		// Offsets are added to the position captured here, not to the position at wake time,
		// unless isMultiMove captures it again later.
		startPosition = new Vector2(transform.position[0], transform.position[1]);
	}

	public void WakeMeUp()
	{
		awake = true;
	}

	public void FixedUpdate()
	{
		if (awake)
		{
			if (!(internalTime <= startDelay) && starting)
			{
				starting = false;
				if (isMultiDirectionalMove)
				{
					// Each wake moves the object to the next location only, then it sleeps until
					// the next wake; after the last location the next wake goes back to the first.
					iTween.MoveTo(gameObject, iTween.Hash("x", startPosition[0] + relativeLocations[multiDirectionMove][0], "y", startPosition[1] + relativeLocations[multiDirectionMove][1], "time", movementDuration, "delay", 0, "easeType", tweenType));
					multiDirectionMove = (multiDirectionMove + 1) % relativeLocations.Length;
					internalTime = 0;
					awake = false;
					starting = true;
				}
				else
				{
					for (int i = 0; i < relativeLocations.Length; i++)
					{
						iTween.MoveTo(gameObject, iTween.Hash("x", startPosition[0] + relativeLocations[i][0], "y", startPosition[1] + relativeLocations[i][1], "time", movementDuration, "delay", i * (movementDuration + pauseDuration), "easeType", tweenType));
					}
				}
			}
			// One cycle lasts startDelay plus a move and a pause for each location; for example 2
			// locations, move 1, pause 1 and delay 0 give 4 seconds.
			if (!(internalTime <= startDelay + (relativeLocations.Length * (movementDuration + pauseDuration))))
			{
				if (looping)
				{
					// Setting the time back to startDelay rather than zero lets the next loop
					// begin within a couple of physics steps, without waiting through startDelay
					// again.
					internalTime = startDelay;
					starting = true;
				}
				else
				{
					if (isMultiMove)
					{
						internalTime = 0;
						awake = false;
						starting = true;
						// The position is captured again so that the next wake's offsets count
						// from where the object stopped.
						startPosition = new Vector2(transform.position[0], transform.position[1]);
					}
					else
					{
						awake = false;
					}
				}
			}
			else
			{
				internalTime += Time.deltaTime;
			}
		}
	}
}

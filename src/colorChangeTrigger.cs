/*
 * When a Player-tagged collider enters, this wakes the colorChange component on each listed object
 * and then sets dead, so any later entry does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class colorChangeTrigger : MonoBehaviour
{
	public GameObject[] objectsToChange;
	bool dead;

	public colorChangeTrigger()
	{
		objectsToChange = (new GameObject[1]);
	}

	public void OnTriggerEnter(Collider other)
	{
		if (!dead)
		{
			if (!other.CompareTag("Player"))
			{
			}
			else
			{
				for (int i = 0; i < objectsToChange.Length; i++)
				{
					((colorChange)objectsToChange[i].GetComponent(typeof(colorChange))).WakeMeUp();
				}
				dead = true;
			}
		}
	}
}

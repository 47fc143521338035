/*
 * The listed objects are woken when a Player or LightBox collider enters, at most once. As a
 * switch, it reads the switchTrigger component on this object and goes on only if characterTarget
 * is the entering collider's name, "All" or "Light". Otherwise it wakes patroller or movingObject
 * components, chosen by isPatroller.
 */
using System;
using UnityEngine;

[Serializable]
public class movingObjectTrigger : MonoBehaviour
{
	public GameObject[] objectsToTurnOn;
	public bool isSwitch;
	public bool isPatroller;
	bool dead;

	public movingObjectTrigger()
	{
		objectsToTurnOn = (new GameObject[1]);
	}

	public void OnTriggerEnter(Collider other)
	{
		if (!dead)
		{
			if (!other.CompareTag("Player") && !other.CompareTag("LightBox"))
			{
			}
			else
			{
				if (isSwitch)
				{
					if (object.Equals(((switchTrigger)gameObject.GetComponent(typeof(switchTrigger))).characterTarget, other.name) || object.Equals(((switchTrigger)gameObject.GetComponent(typeof(switchTrigger))).characterTarget, "All") || object.Equals(((switchTrigger)gameObject.GetComponent(typeof(switchTrigger))).characterTarget, "Light"))
					{
						for (int i = 0; i < objectsToTurnOn.Length; i++)
						{
							((movingObject)objectsToTurnOn[i].GetComponent(typeof(movingObject))).WakeMeUp();
						}
						// A switch whose target does not match stays armed for a later entry.
						dead = true;
					}
				}
				else
				{
					if (isPatroller)
					{
						for (int j = 0; j < objectsToTurnOn.Length; j++)
						{
							((patroller)objectsToTurnOn[j].GetComponent(typeof(patroller))).WakeMeUp();
						}
					}
					else
					{
						for (int k = 0; k < objectsToTurnOn.Length; k++)
						{
							((movingObject)objectsToTurnOn[k].GetComponent(typeof(movingObject))).WakeMeUp();
						}
					}
					dead = true;
				}
			}
		}
	}
}

/*
 * When a Player-tagged collider enters, this wakes the growInShape component on each listed object
 * and then destroys this trigger object, so it fires only once.
 */
using System;
using UnityEngine;

[Serializable]
public class growInShapeTrigger : MonoBehaviour
{
	public GameObject[] objectsToTurnOn;

	public growInShapeTrigger()
	{
		objectsToTurnOn = (new GameObject[1]);
	}

	public void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("Player"))
		{
		}
		else
		{
			for (int i = 0; i < objectsToTurnOn.Length; i++)
			{
				((growInShape)objectsToTurnOn[i].GetComponent(typeof(growInShape))).WakeMeUp();
			}
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}

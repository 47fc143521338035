/*
 * When a Player-tagged collider enters and characterTrigger is "All" or matches the collider's
 * name, this calls spawnText on each listed object's textAppearance component and goes dead. A
 * player that does not match leaves it armed.
 */
using System;
using UnityEngine;

[Serializable]
public class textAppear : MonoBehaviour
{
	public GameObject[] objectsToTurnOn;
	public string characterTrigger;
	bool dead;

	public textAppear()
	{
		objectsToTurnOn = (new GameObject[1]);
		characterTrigger = "All";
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
				print(other.name);
				if (object.Equals(characterTrigger, "All") || object.Equals(other.name, characterTrigger))
				{
					for (int i = 0; i < objectsToTurnOn.Length; i++)
					{
						((textAppearance)objectsToTurnOn[i].GetComponent(typeof(textAppearance))).spawnText();
					}
					dead = true;
				}
			}
		}
	}
}

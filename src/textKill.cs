/*
 * When an object tagged Player first enters this trigger, calls killText on the textAppearance of
 * each listed object. dead makes later entries do nothing.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class textKill : MonoBehaviour
{
	public GameObject[] objectsToTurnOn = new GameObject[1];

	internal bool dead;

	public virtual void OnTriggerEnter(Collider other)
	{
		if (dead)
		{
			return;
		}
		if (!other.CompareTag("Player"))
		{
			return;
		}
		for (int i = 0; i < objectsToTurnOn.Length; i++)
		{
			UnityRuntimeServices.Invoke(objectsToTurnOn[i].GetComponent(typeof(textAppearance)), "killText", new object[0], typeof(MonoBehaviour));
		}
		dead = true;
	}

	public virtual void Main()
	{
	}
}

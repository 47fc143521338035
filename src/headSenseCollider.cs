/*
 * Counts how many Environment- or Player-tagged colliders overlap this trigger, which sits under a
 * character: entering adds one to the parent's playerScript headColiders and exiting takes one
 * away. Both handlers test the same tags and both skip the parent's own collider, so every counted
 * enter has a matching exit and the count returns to zero when nothing overlaps.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class headSenseCollider : MonoBehaviour
{
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag("Environment") || other.CompareTag("Player"))
		{
			GameObject otherObject = other.gameObject;
			if (otherObject == transform.parent.gameObject)
			return;
			RuntimeServices.SetProperty(transform.parent.GetComponent<playerScript>(), "headColiders", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(transform.parent.GetComponent<playerScript>(), "headColiders"), 1));
		}
	}
	
	public virtual void OnTriggerExit (Collider other)
	{
		if (other.CompareTag("Environment") || other.CompareTag("Player"))
		{
			GameObject otherObject = other.gameObject;
			if (otherObject == transform.parent.gameObject)
			return;
			RuntimeServices.SetProperty(transform.parent.GetComponent<playerScript>(), "headColiders", RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(transform.parent.GetComponent<playerScript>(), "headColiders"), 1));
		}
	}
	
	public virtual void Main ()
	{
	}
}

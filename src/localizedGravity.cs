/*
 * Each physics step subtracts gravityStrength from the rigidbody's y velocity, giving this object
 * its own downward pull.
 */
using System;
using UnityEngine;

[Serializable]
public class localizedGravity : MonoBehaviour
{
	public float gravityStrength;

	public localizedGravity()
	{
	}

	public void FixedUpdate()
	{
		rigidbody.velocity = (new Vector3(rigidbody.velocity[0], rigidbody.velocity[1] - gravityStrength, rigidbody.velocity[2]));
	}
}

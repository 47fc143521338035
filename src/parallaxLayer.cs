/*
 * Moves an object in parallax with the camera found by the name "standardGameCamera". Awake
 * records the camera's starting XY, pulls the object toward it by relativeMove so its placement
 * matches the later motion, and stores that adjusted spot. Each Update then offsets the stored
 * spot by the camera's travel since Awake, scaled by relativeMove on x and half that on y, leaving
 * z unchanged.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class parallaxLayer : MonoBehaviour
{
	/// <summary>
	/// Fraction of camera travel the layer follows: 0 keeps it fixed in world space, 1 moves it
	/// fully with the camera.
	/// </summary>
	public float relativeMove;

	private object cameraStart;

	private object objectStart;

	public parallaxLayer()
	{
		relativeMove = 0.5f;
	}

	public virtual void Awake()
	{
		GameObject cameraObject = GameObject.Find("standardGameCamera");
		cameraStart = new Vector2(cameraObject.transform.position[0], cameraObject.transform.position[1]);
		// Each axis is pulled toward the camera start by relativeMove: with x 10, camera x 2 and
		// relativeMove 0.5, x becomes 10 - 0.5 * 8 = 6.
		transform.position = new Vector3(
			RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", transform.position[0], RuntimeServices.InvokeBinaryOperator("op_Multiply", relativeMove, RuntimeServices.InvokeBinaryOperator("op_Subtraction", transform.position[0], RuntimeServices.GetSlice(this, "cameraStart", new object[] { 0 }))))),
			RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", transform.position[1], RuntimeServices.InvokeBinaryOperator("op_Multiply", relativeMove, RuntimeServices.InvokeBinaryOperator("op_Subtraction", transform.position[1], RuntimeServices.GetSlice(this, "cameraStart", new object[] { 1 }))))),
			transform.position[2]);
		objectStart = new Vector2(transform.position[0], transform.position[1]);
	}

	public virtual void Update()
	{
		GameObject cameraObject = GameObject.Find("standardGameCamera");
		Vector2 travel = new Vector2(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", cameraObject.transform.position[0], RuntimeServices.GetSlice(this, "cameraStart", new object[] { 0 }))), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", cameraObject.transform.position[1], RuntimeServices.GetSlice(this, "cameraStart", new object[] { 1 }))));
		// Vertical follow is halved: a camera travel of (4, 2) with relativeMove 0.5 moves the
		// layer by (2, 0.5).
		transform.position = new Vector3(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(this, "objectStart", new object[] { 0 }), travel[0] * relativeMove)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(this, "objectStart", new object[] { 1 }), travel[1] * relativeMove * 0.5f)), transform.position[2]);
	}

	public virtual void Main()
	{
	}
}

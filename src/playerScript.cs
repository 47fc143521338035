/*
 * Drives one character's movement and appearance. Awake reads timing from the camera and the
 * gravity strength from the controller, then builds child objects: foot and head sensors, the
 * visible mesh, and, for blank characters, a color zone. PlayerControl is called with whether this
 * character is selected. It raycasts for ground and walls, combines gravity, bounce, water, input,
 * jumps and the velocity of a parent or platform into nextMovement, and writes that to
 * rigidbody.velocity. Flags such as grounded, canJump, canJumpAgain, jumping and jumpUp carry
 * state from one call to the next. lightUp and darkDown switch the mesh between highlighted and
 * normal colors.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class playerScript : MonoBehaviour
{
	/// <summary>
	/// Sign of gravity along y: -1 falls toward negative y, +1 toward positive y. Rays are cast
	/// along gravityDirection * up, and jumps push by -jumpStrength * gravityDirection.
	/// </summary>
	public int gravityDirection = -1;

	public float moveSpeed = 15f;

	public float moveAcceleration = 2f;

	public float jumpStrength = 30f;

	public float bounceStrength = 30f;

	public bool doubleJump;

	public bool canSwim;

	public bool isBouncePad;

	public float squashAmount = 0.2f;

	public float spawnDelaySecs;

	public GameObject footprintPrefab;

	public GameObject headSensePrefab;

	/// <summary>
	/// At the end of PlayerControl, vertical speeds strictly between -vertCap and vertCap are
	/// snapped to zero.
	/// </summary>
	public float vertCap = 0.05f;

	public Color characterColor;

	public bool startsAntigrav;

	public AudioSource jumpSound;

	public AudioSource landSound;

	public AudioSource dieSound;

	public float soundPitch = 1f;

	public GameObject charArt;

	public bool unParentable;

	public bool blank;

	public bool match;

	public GameObject colorZoneMesh;

	public GameObject trailArt;

	public GameObject lightObject;

	/// <summary>
	/// Set in Awake to characterColor with alpha 0.
	/// </summary>
	internal Color characterBlankColor;

	private bool jumpUp;

	/// <summary>
	/// Multiplier applied on each call to a rising speed after Jump is released, which cuts the
	/// jump short.
	/// </summary>
	private float jumpFalloff = 0.85f;

	private bool jumping;

	internal bool inWater;

	private Vector4 hittingSides = new Vector4(0f, 0f, 0f, 0f);

	private bool shouldBounce;

	private float baseR;

	private float baseG;

	private float baseB;

	public bool grounded;

	public bool canJump = true;

	public bool canJumpAgain;

	public bool secondJump = true;

	private bool jumpReleased = true;

	private Vector3 lastMovement = new Vector3(0f, 0f, 0f);

	private Vector3 nextMovement = new Vector3(0f, 0f, 0f);

	private Vector3 intendedMovement = new Vector3(0f, 0f, 0f);

	internal Vector3 waterForce = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// Holds the controller's gravityStrength as an object, so arithmetic on it goes through
	/// runtime operator lookups.
	/// </summary>
	private object globalGravity;

	private object originalSize;

	private GameObject currentParent;

	private GameObject currentChild;

	private GameObject currentPlatform;

	internal GameObject visibleMesh;

	private GameObject colorZone;

	private GameObject cam;

	internal float zoomSize;

	private bool isSelected;

	/// <summary>
	/// Jumps and bounces fire only while this is 0.
	/// </summary>
	private int headColiders;

	private string blankState = "blank";

	private GameObject trail;

	internal Vector2 respawnLocation = new Vector2(0f, 0f);

	private GameObject footprint;

	private GameObject headSense;

	public virtual void Awake()
	{
		characterBlankColor = characterColor;
		characterBlankColor.a = 0f;
		// Respawn point is the x and y of the body when Awake runs.
		respawnLocation = new Vector2(rigidbody.position[0], rigidbody.position[1]);
		cam = GameObject.Find("standardGameCamera");
		// Random delay in [1, openingCamDelay + openingCamDuration + openingCamWait - 1], read
		// from gameCamera. With delay 1, duration 3 and wait 1, the range is 1 to 4.
		spawnDelaySecs = UnityEngine.Random.Range(1f, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(cam.GetComponent(typeof(gameCamera)), "openingCamDelay"), UnityRuntimeServices.GetProperty(cam.GetComponent(typeof(gameCamera)), "openingCamDuration")), UnityRuntimeServices.GetProperty(cam.GetComponent(typeof(gameCamera)), "openingCamWait")), 1)));
		zoomSize = cam.camera.orthographicSize;
		GameObject controller = GameObject.Find("Controller");
		globalGravity = UnityRuntimeServices.GetProperty(controller.GetComponent(typeof(gameController)), "gravityStrength");
		originalSize = new Vector3(1f, 1f, 1f);
		footprint = UnityEngine.Object.Instantiate(footprintPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		footprint.transform.parent = transform;
		// The footprint sits at local y 0.5 * gravityDirection, the side gravity pulls toward, and
		// headSense at the opposite side. Both are narrowed to 0.95 on x and keep the prefab's
		// other axes.
		footprint.transform.localPosition = new Vector3(0f, 0.5f * gravityDirection, 0f);
		footprint.transform.localScale = new Vector3(0.95f, footprint.transform.localScale[1], footprint.transform.localScale[2]);
		footprint.name = "footprint";
		headSense = UnityEngine.Object.Instantiate(headSensePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		headSense.transform.parent = transform;
		headSense.transform.localPosition = new Vector3(0f, -0.5f * gravityDirection, 0f);
		headSense.transform.localScale = new Vector3(0.95f, headSense.transform.localScale[1], headSense.transform.localScale[2]);
		headSense.name = "headSense";
		// The visible mesh copies position and scale, is tinted characterColor and is parented, so
		// it moves with the body.
		visibleMesh = UnityEngine.Object.Instantiate(charArt, new Vector3(transform.position[0], transform.position[1], transform.position[2]), Quaternion.identity) as GameObject;
		visibleMesh.transform.localScale = transform.localScale;
		visibleMesh.renderer.material.color = characterColor;
		visibleMesh.transform.parent = transform;
		// Only blank characters go on to get a color zone.
		if (!blank)
		{
			return;
		}
		// The color zone is placed 6 units lower on z, parented to the visible mesh and given the
		// same color.
		colorZone = UnityEngine.Object.Instantiate(colorZoneMesh, new Vector3(transform.position[0], transform.position[1], transform.position[2] - 6), Quaternion.identity) as GameObject;
		colorZone.transform.localScale = new Vector3(transform.localScale[0], transform.localScale[1], 1);
		colorZone.transform.parent = visibleMesh.transform.transform;
		colorZone.renderer.material.color = characterColor;
	}

	public virtual void PlayerControl(object selected)
	{
		// Keeps the previous call's result before nextMovement is rebuilt.
		lastMovement = nextMovement;
		float rayLength;
		// With a lightObject, rays are longer (0.17 instead of 0.11). The object is moved to layer
		// 0 for the ground casts and back to layer 2, Unity's Ignore Raycast layer, after them.
		if (lightObject == null)
		{
			rayLength = 0.11f;
		}
		else
		{
			lightObject.layer = 0;
			rayLength = 0.17f;
		}
		int hits = 0;
		// The ray starts 0.05 inside the left edge and 0.1 inside the face toward gravity. With
		// scale 1 at (0,0) and gravityDirection -1, it starts at (-0.45,-0.4), and a 0.11 ray
		// reaches y -0.51.
		Vector3 origin = new Vector3(rigidbody.position[0] - transform.localScale[0] / 2f + 0.05f, rigidbody.position[1] + gravityDirection * (0.5f * transform.localScale[1] - 0.1f), 0f);
		Debug.DrawLine(origin, new Vector3(origin[0], origin[1] + gravityDirection * transform.up[1], origin[2]), Color.green);
		// A hit counts only if the body isn't moving away from the ground faster than 5 (7 for the
		// other rays). This keeps a character that has just launched at jumpStrength from being
		// grounded again.
		if (Physics.Raycast(origin, gravityDirection * transform.up, rayLength))
		{
			if (gravityDirection < 0)
			{
				if (!(rigidbody.velocity[1] > 5f))
				{
					hits++;
				}
			}
			else if (gravityDirection > 0 && !(rigidbody.velocity[1] < -5f))
			{
				hits++;
			}
		}
		Vector3 origin2 = new Vector3(rigidbody.position[0] + transform.localScale[0] / 2f - 0.05f, rigidbody.position[1] + gravityDirection * (0.5f * transform.localScale[1] - 0.1f), 0f);
		Debug.DrawLine(origin2, new Vector3(origin2[0], origin2[1] + gravityDirection * transform.up[1], origin2[2]), Color.green);
		if (Physics.Raycast(origin2, gravityDirection * transform.up, rayLength))
		{
			if (gravityDirection < 0)
			{
				if (!(rigidbody.velocity[1] > 7f))
				{
					hits++;
				}
			}
			else if (gravityDirection > 0 && !(rigidbody.velocity[1] < -7f))
			{
				hits++;
			}
		}
		// Extra rays every 0.1 across the width. With scale 1, groundRay runs 1 to 9, giving x
		// offsets -0.4 to +0.4.
		for (int groundRay = 1; groundRay < transform.localScale[0] * 10f; groundRay++)
		{
			Vector3 origin3 = new Vector3(rigidbody.position[0] - transform.localScale[0] / 2f + groundRay / 10f, rigidbody.position[1] + gravityDirection * (0.5f * transform.localScale[1] - 0.1f), 0f);
			Debug.DrawLine(origin3, new Vector3(origin3[0], origin3[1] + gravityDirection * transform.up[1], origin3[2]), Color.green);
			if (Physics.Raycast(origin3, gravityDirection * transform.up, rayLength))
			{
				if (gravityDirection < 0)
				{
					if (!(rigidbody.velocity[1] > 7f))
					{
						hits++;
						continue;
					}
				}
				else if (gravityDirection > 0 && !(rigidbody.velocity[1] < -7f))
				{
					hits++;
				}
			}
		}
		if (!(lightObject == null))
		{
			lightObject.layer = 2;
		}
		if (hits > 0)
		{
			grounded = true;
			jumping = false;
		}
		else
		{
			grounded = false;
		}
		if (grounded)
		{
			canJumpAgain = true;
			// Grounded vertical speed is 0. When resting on another playerScript and neither is
			// unParentable, it takes the parent's vertical velocity instead.
			nextMovement[1] = 0f;
			if (!(currentParent == null))
			{
				if (!unParentable && !RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(currentParent.GetComponent(typeof(playerScript)), "unParentable"), true))
				{
					nextMovement[1] = currentParent.rigidbody.velocity[1];
				}
			}
		}
		else
		{
			// Airborne, vertical speed is the current velocity plus gravityStrength *
			// gravityDirection, capped at 25 toward gravity. With strength 2 and direction -1, a
			// speed of -24 becomes -26 and is clamped to -25.
			nextMovement[1] = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", rigidbody.velocity[1], RuntimeServices.InvokeBinaryOperator("op_Multiply", globalGravity, gravityDirection)));
			if (gravityDirection == -1 && !(nextMovement[1] >= -25f))
			{
				nextMovement = new Vector3(nextMovement[0], -25f, nextMovement[2]);
			}
			if (gravityDirection == 1 && !(nextMovement[1] <= 25f))
			{
				nextMovement = new Vector3(nextMovement[0], 25f, nextMovement[2]);
			}
		}
		// A bounce launches away from gravity at bounceStrength, plays the stretch with -1 and
		// clears grounded, so the ground branch above no longer holds for the rest of this call.
		if (shouldBounce && headColiders == 0)
		{
			nextMovement[1] = (0f - bounceStrength) * gravityDirection;
			jumping = false;
			canJump = false;
			UnityRuntimeServices.Invoke(visibleMesh.GetComponent(typeof(squashStretch)), "jumpStretch", new object[2] { squashAmount, -1 }, typeof(MonoBehaviour));
			shouldBounce = false;
			grounded = false;
		}
		if (inWater)
		{
			if (canSwim)
			{
				// Swimmers add the whole waterForce. Non-swimmers in the air instead move toward
				// gravity at a fixed gravityStrength * 14.
				nextMovement += waterForce;
			}
			else if (!grounded)
			{
				nextMovement[1] = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Multiply", globalGravity, 14), gravityDirection));
			}
		}
		if (RuntimeServices.ToBool(selected))
		{
			isSelected = true;
			// A selected character sets the camera's target size and moves the object named
			// PlayerMarker(Clone), which must exist, above its mesh at z -20.
			RuntimeServices.SetProperty(cam.GetComponent(typeof(gameCamera)), "targetCamSize", zoomSize);
			GameObject marker = GameObject.Find("PlayerMarker(Clone)");
			marker.transform.localPosition = new Vector3(0f, visibleMesh.transform.localPosition[1] + visibleMesh.transform.localScale[1] / 2f + 0.5f / transform.localScale[1], -20f);
			// With no input, horizontal speed stops at once. Otherwise it grows by axis *
			// moveAcceleration, clamped to ±moveSpeed. With axis 1, acceleration 2 and speed 15,
			// it goes 2, 4, … 14, then 16 is clamped to 15.
			if (Input.GetAxis("Movement") == 0f)
			{
				intendedMovement[0] = 0f;
			}
			else
			{
				intendedMovement[0] = intendedMovement[0] + Input.GetAxis("Movement") * moveAcceleration;
				if (!(intendedMovement[0] <= moveSpeed))
				{
					intendedMovement[0] = moveSpeed;
				}
				else if (!(intendedMovement[0] >= 0f - moveSpeed))
				{
					intendedMovement[0] = 0f - moveSpeed;
				}
			}
			nextMovement[0] = intendedMovement[0];
			if (Input.GetAxis("Jump") != 0f)
			{
				if (grounded)
				{
					// canJump is re-armed only when Jump is released, so holding the button gives
					// a single jump.
					if (canJump && headColiders == 0)
					{
						jumping = true;
						canJump = false;
						nextMovement[1] = 0f - jumpStrength * gravityDirection;
						jumpSound.audio.pitch = soundPitch;
						jumpSound.audio.Play();
						jumpUp = true;
						UnityRuntimeServices.Invoke(visibleMesh.GetComponent(typeof(squashStretch)), "jumpStretch", new object[2] { squashAmount, gravityDirection }, typeof(MonoBehaviour));
					}
				}
				else if (doubleJump && canJumpAgain && canJump && headColiders == 0)
				{
					jumpUp = true;
					jumpSound.audio.pitch = soundPitch + 1f;
					jumpSound.audio.Play();
					nextMovement[1] = (0f - jumpStrength) * gravityDirection;
					UnityRuntimeServices.Invoke(visibleMesh.GetComponent(typeof(squashStretch)), "jumpStretch", new object[2] { squashAmount, gravityDirection }, typeof(MonoBehaviour));
					canJumpAgain = false;
				}
				// While swimming, holding Jump sets a constant speed away from gravity on every
				// call, overriding the other jump results.
				if (inWater && canSwim)
				{
					nextMovement[1] = 0f - jumpStrength * gravityDirection;
					jumping = true;
					canJump = false;
				}
			}
			else
			{
				// After release, jumpUp clears once speed turns toward gravity. While rising
				// slower than 0.85 * jumpStrength, speed is multiplied by jumpFalloff. With
				// strength 30, a speed of 20 becomes 17, while 28 (at or above 25.5) is left
				// alone.
				canJump = true;
				if (!inWater && jumpUp)
				{
					if (gravityDirection < 0)
					{
						if (!(nextMovement[1] >= 0f))
						{
							jumpUp = false;
						}
					}
					else if (gravityDirection > 0 && !(nextMovement[1] <= 0f))
					{
						jumpUp = false;
					}
					if (gravityDirection < 0)
					{
						if (!(nextMovement[1] <= 0f) && !(nextMovement[1] >= jumpStrength * 0.85f) && jumping)
						{
							nextMovement = new Vector3(nextMovement[0], nextMovement[1] * jumpFalloff, nextMovement[2]);
						}
					}
					else if (!(nextMovement[1] >= 0f) && !(0f - nextMovement[1] >= jumpStrength * 0.85f) && jumping)
					{
						nextMovement = new Vector3(nextMovement[0], nextMovement[1] * jumpFalloff, nextMovement[2]);
					}
				}
			}
		}
		else
		{
			isSelected = false;
			// Unselected characters get no horizontal input.
			nextMovement[0] = 0f;
		}
		hits = 0;
		Vector3 origin4 = new Vector3(rigidbody.position[0], rigidbody.position[1] - transform.localScale[1] / 2f + 0.01f, 0f);
		Debug.DrawLine(origin4, new Vector3(origin4[0] - transform.localScale[0] / 2f - 0.1f, origin4[1], origin4[2]), Color.red);
		// Rays cast along transform.right, half the width plus 0.1 long, from the bottom, the top
		// and the rows between. Any hit while moving right zeroes x.
		if (Physics.Raycast(origin4, transform.right, transform.localScale[0] / 2f + 0.1f))
		{
			if (!(nextMovement[0] <= 0f))
			{
				hits++;
			}
		}
		Vector3 origin5 = new Vector3(rigidbody.position[0], rigidbody.position[1] + transform.localScale[1] / 2f - 0.01f, 0f);
		Debug.DrawLine(origin5, new Vector3(origin5[0] - transform.localScale[0] / 2f - 0.1f, origin5[1], origin5[2]), Color.red);
		if (Physics.Raycast(origin5, transform.right, transform.localScale[0] / 2f + 0.1f))
		{
			if (!(nextMovement[0] <= 0f))
			{
				hits++;
			}
		}
		int sideRay;
		// Rows every 1/3 of the height. With scale 1, sideRay runs 1 and 2, at offsets -0.5 + 0.33
		// and -0.5 + 0.67.
		for (sideRay = 1; sideRay < transform.localScale[1] * 3f; sideRay++)
		{
			Vector3 origin6 = new Vector3(rigidbody.position[0], rigidbody.position[1] - transform.localScale[1] / 2f + sideRay / 3f, 0f);
			Debug.DrawLine(origin6, new Vector3(origin6[0] - transform.localScale[0] / 2f - 0.1f, origin6[1], origin6[2]), Color.red);
			if (Physics.Raycast(origin6, transform.right, transform.localScale[0] / 2f + 0.1f))
			{
				if (!(nextMovement[0] <= 0f))
				{
					hits++;
				}
			}
		}
		if (hits > 0)
		{
			nextMovement[0] = 0f;
		}
		else
		{
			// With no block, waterForce's x is added here, and again after the opposite-side
			// checks.
			nextMovement[0] = nextMovement[0] + waterForce[0];
		}
		hits = 0;
		Vector3 origin7 = new Vector3(rigidbody.position[0], rigidbody.position[1] - transform.localScale[1] / 2f + 0.01f, 0f);
		Debug.DrawLine(origin7, new Vector3(origin7[0] + transform.localScale[0] / 2f + 0.1f, origin7[1], origin7[2]), Color.red);
		// The same checks along -transform.right, zeroing x when moving left into a hit.
		if (Physics.Raycast(origin7, -transform.right, transform.localScale[0] / 2f + 0.1f))
		{
			if (!(nextMovement[0] >= 0f))
			{
				hits++;
			}
		}
		Vector3 origin8 = new Vector3(rigidbody.position[0], rigidbody.position[1] + transform.localScale[1] / 2f - 0.01f, 0f);
		Debug.DrawLine(origin8, new Vector3(origin8[0] + transform.localScale[0] / 2f + 0.1f, origin8[1], origin8[2]), Color.red);
		if (Physics.Raycast(origin8, -transform.right, transform.localScale[0] / 2f + 0.1f))
		{
			if (!(nextMovement[0] >= 0f))
			{
				hits++;
			}
		}
		for (sideRay = 1; sideRay < transform.localScale[1] * 3f; sideRay++)
		{
			Vector3 origin9 = new Vector3(rigidbody.position[0], rigidbody.position[1] - transform.localScale[1] / 2f + sideRay / 3f, 0f);
			Debug.DrawLine(origin9, new Vector3(origin9[0] + transform.localScale[0] / 2f + 0.1f, origin9[1], origin9[2]), Color.red);
			if (Physics.Raycast(origin9, -transform.right, transform.localScale[0] / 2f + 0.1f))
			{
				if (!(nextMovement[0] >= 0f))
				{
					hits++;
				}
			}
		}
		if (hits > 0)
		{
			nextMovement[0] = 0f;
		}
		else
		{
			nextMovement[0] = nextMovement[0] + waterForce[0];
		}
		if (!(currentParent == null))
		{
			// When both characters are parentable, the parent's full horizontal velocity is added;
			// otherwise 75% of it.
			if (!unParentable && !RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(currentParent.GetComponent(typeof(playerScript)), "unParentable"), true))
			{
				nextMovement = new Vector3(nextMovement[0] + currentParent.rigidbody.velocity[0], nextMovement[1], nextMovement[2]);
			}
			else
			{
				nextMovement = new Vector3(nextMovement[0] + currentParent.rigidbody.velocity[0] * 0.75f, nextMovement[1], nextMovement[2]);
			}
		}
		if (!(currentPlatform == null))
		{
			// A platform's x velocity is always added. Its y velocity is added only when the
			// platform moves in the gravity direction, for example descending when
			// gravityDirection is -1.
			if (gravityDirection > 0 && currentPlatform.rigidbody.velocity[1] > 0f || gravityDirection < 0 && !(currentPlatform.rigidbody.velocity[1] >= 0f))
			{
				nextMovement = new Vector3(nextMovement[0] + currentPlatform.rigidbody.velocity[0], nextMovement[1] + currentPlatform.rigidbody.velocity[1], nextMovement[2]);
			}
			else
			{
				nextMovement = new Vector3(nextMovement[0] + currentPlatform.rigidbody.velocity[0], nextMovement[1], nextMovement[2]);
			}
		}
		if (!(nextMovement[1] <= 0f - vertCap) && !(nextMovement[1] >= vertCap))
		{
			nextMovement = new Vector3(nextMovement[0], 0f, nextMovement[2]);
		}
		// The velocity is set directly, replacing whatever the physics step produced.
		rigidbody.velocity = nextMovement;
	}

	public virtual void OnCollisionEnter(Collision other)
	{
	}

	public virtual void OnCollisionExit(Collision other)
	{
	}

	public virtual void lightUp()
	{
		// Sets r, g and b to 1 one channel at a time and keeps alpha. For blank characters the
		// color zone is made fully transparent.
		Color color = visibleMesh.renderer.material.color;
		color.r = 1f;
		visibleMesh.renderer.material.color = color;
		Color color2 = visibleMesh.renderer.material.color;
		color2.g = 1f;
		visibleMesh.renderer.material.color = color2;
		Color color3 = visibleMesh.renderer.material.color;
		color3.b = 1f;
		visibleMesh.renderer.material.color = color3;
		if (blank)
		{
			Color color4 = colorZone.renderer.material.color;
			color4.a = 0f;
			colorZone.renderer.material.color = color4;
		}
	}

	/// <summary>
	/// Restores characterColor. Blank characters also get their color zone back at alpha 0.5.
	/// </summary>
	public virtual void darkDown()
	{
		if (!blank)
		{
			visibleMesh.renderer.material.color = characterColor;
			return;
		}
		visibleMesh.renderer.material.color = characterColor;
		Color color = colorZone.renderer.material.color;
		color.a = 0.5f;
		colorZone.renderer.material.color = color;
	}

	public virtual void Main()
	{
		// Hides this object's own renderer, so only the visibleMesh child is seen.
		renderer.enabled = false;
	}
}

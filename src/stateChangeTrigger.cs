/*
 * Turns a trigger volume into a zone that switches the player into the movement state named by
 * effectType. Main hides the volume's renderer, tiles it in 4-unit cells, picks a half-transparent
 * tint from effectType and applies it to every tile; Update scrolls the tiles' textures
 * diagonally. When the Player enters, the tiles pop and the "change" sound plays. If the player's
 * blank flag is set and its blankState differs from effectType, the player's gravity, sensor
 * positions, ability flags and colour zone are then rewritten to match. Tiles exist only after
 * Main has run.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class stateChangeTrigger : MonoBehaviour
{
	public GameObject TriggerPlane;

	public GameObject TriggerCornerPlane;

	/// <summary>
	/// Main tints tiles for "doubleJump", "invertGravity", "blank", "water" and "bouncy";
	/// OnTriggerEnter adds behaviour only for invertGravity, doubleJump, water and bouncy, so
	/// "blank" or any other value clears the abilities and restores the player's default gravity.
	/// </summary>
	public string effectType;

	private Color doubleJumpColor;

	private Color invertGravityColor;

	private Color blankOutColor;

	private Color waterColor;

	private Color bouncyColor;

	private Color transparentColor;

	/// <summary>
	/// Tile tint chosen from effectType in Main; it keeps the default Color if effectType matches
	/// none of the five names.
	/// </summary>
	private Color planeColor;

	/// <summary>
	/// Opaque tint given to the player's colour zone and characterBlankColor while this zone's
	/// effect is active.
	/// </summary>
	private Color charColor;

	private GameObject changeSound;

	private object TriggerArt;

	private UnityScript.Lang.Array planeArray;

	public stateChangeTrigger()
	{
		doubleJumpColor = new Color(0.318f, 0.18f, 0.475f, 0.5f);
		invertGravityColor = new Color(0.176f, 0.537f, 0.239f, 0.5f);
		blankOutColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		waterColor = new Color(0.173f, 0.318f, 0.455f, 0.5f);
		bouncyColor = new Color(0.639f, 0.212f, 0.318f, 0.5f);
		transparentColor = new Color(1f, 1f, 1f, 0f);
		planeArray = new UnityScript.Lang.Array();
	}

	public virtual void Awake()
	{
		changeSound = GameObject.Find("change");
	}

	public virtual void Update()
	{
		// Offset grows by 0.4 per second on u and falls on v, so after 5 s the texture is shifted
		// by (2, -2).
		float animate = Time.time * 0.4f;
		for (int i = 0; i < planeArray.length; i++)
		{
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(planeArray[i], "renderer"), "material"), "SetTextureOffset", new object[2]
			{
				"_MainTex",
				new Vector2(animate, 0f - animate)
			}, typeof(MonoBehaviour));
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("Player"))
		{
			return;
		}
		int j;
		for (j = 0; j < planeArray.length; j++)
		{
			// Stops any pop still running on the tile so the new pair of tweens starts fresh.
			UnityRuntimeServices.Invoke(typeof(iTween), "Stop", new object[1] { planeArray[j] }, typeof(MonoBehaviour));
			MonoBehaviour.print(RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(planeArray[j], "transform"), "localScale", new object[] { 0 }));
			GameObject plane = (GameObject)RuntimeServices.Coerce(planeArray[j], typeof(GameObject));
			Hashtable args = new Hashtable();
			// Peak is twice the rest scale: with a trigger width of 8, rest local x is 1 / 2 = 0.5
			// and the peak is 2 / 2 = 1, i.e. 8 world units instead of 4; the second tween returns
			// to rest after 0.25 s.
			args.Add("x", 2 / (transform.localScale[0] / 4));
			args.Add("y", 2 / (transform.localScale[1] / 4));
			args.Add("time", 0.2f);
			args.Add("delay", 0);
			args.Add("easeType", "easeInOutQuad");
			iTween.ScaleTo(plane, args);
			Hashtable args2 = new Hashtable();
			args2.Add("x", 1 / (transform.localScale[0] / 4));
			args2.Add("y", 1 / (transform.localScale[1] / 4));
			args2.Add("time", 0.2f);
			args2.Add("delay", 0.25f);
			args2.Add("easeType", "easeInOutQuad");
			iTween.ScaleTo(plane, args2);
		}
		changeSound.audio.Play();
		// State changes apply only while the player's blank flag is truthy; otherwise only the pop
		// and sound happen.
		if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(other.GetComponent(typeof(playerScript)), "blank")))
		{
			// Re-entering a zone whose effect is already active leaves the player untouched.
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(other.GetComponent(typeof(playerScript)), "blankState"), effectType))
			{
				return;
			}
			// characterBlankColor receives this zone's opaque tint, while the colour zone is first
			// reset to the player's characterColor.
			RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "characterBlankColor", charColor);
			object property = UnityRuntimeServices.GetProperty(other.GetComponent(typeof(playerScript)), "characterColor");
			object component = other.GetComponent(typeof(playerScript));
			object property2 = UnityRuntimeServices.GetProperty(component, "colorZone");
			object property3 = UnityRuntimeServices.GetProperty(property2, "renderer");
			object property4 = UnityRuntimeServices.GetProperty(property3, "material");
			RuntimeServices.SetProperty(property4, "color", property);
			// Writes each modified value back into its owner, innermost first, so a change made to
			// a fetched copy reaches the player's colorZone.
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
			{
				new UnityRuntimeServices.MemberValueTypeChange(property3, "material", property4),
				new UnityRuntimeServices.MemberValueTypeChange(property2, "renderer", property3),
				new UnityRuntimeServices.MemberValueTypeChange(component, "colorZone", property2)
			});
			float a = 0.5f;
			object component2 = other.GetComponent(typeof(playerScript));
			object property5 = UnityRuntimeServices.GetProperty(component2, "colorZone");
			object property6 = UnityRuntimeServices.GetProperty(property5, "renderer");
			object property7 = UnityRuntimeServices.GetProperty(property6, "material");
			object property8 = UnityRuntimeServices.GetProperty(property7, "color");
			// Halves the colour zone's alpha; effects that set their own colour below replace it
			// with charColor at alpha 1.
			RuntimeServices.SetProperty(property8, "a", a);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[4]
			{
				new UnityRuntimeServices.MemberValueTypeChange(property7, "color", property8),
				new UnityRuntimeServices.MemberValueTypeChange(property6, "material", property7),
				new UnityRuntimeServices.MemberValueTypeChange(property5, "renderer", property6),
				new UnityRuntimeServices.MemberValueTypeChange(component2, "colorZone", property5)
			});
			// blankState is recorded before branching, so the early return above fires on the next
			// entry to any zone with the same effectType.
			RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "blankState", effectType);
			// Inverted gravity sets gravityDirection to 1 and unParentable; every other effect
			// clears unParentable and uses -1, or 1 if the player startsAntigrav.
			if (effectType == "invertGravity")
			{
				RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "unParentable", true);
				RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "gravityDirection", 1);
				Color color = charColor;
				object component3 = other.GetComponent(typeof(playerScript));
				object property9 = UnityRuntimeServices.GetProperty(component3, "colorZone");
				object property10 = UnityRuntimeServices.GetProperty(property9, "renderer");
				object property11 = UnityRuntimeServices.GetProperty(property10, "material");
				RuntimeServices.SetProperty(property11, "color", color);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
				{
					new UnityRuntimeServices.MemberValueTypeChange(property10, "material", property11),
					new UnityRuntimeServices.MemberValueTypeChange(property9, "renderer", property10),
					new UnityRuntimeServices.MemberValueTypeChange(component3, "colorZone", property9)
				});
			}
			else
			{
				RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "unParentable", false);
				if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(other.GetComponent(typeof(playerScript)), "startsAntigrav"), false))
				{
					RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "gravityDirection", -1);
				}
				else
				{
					RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "gravityDirection", 1);
				}
			}
			// Sensors flip with gravity: with gravityDirection -1 the footprint sits at local y
			// -0.5 and headSense at 0.5, and with 1 they swap.
			Vector3 value = new Vector3(0f, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", 0.5f, UnityRuntimeServices.GetProperty(other.GetComponent(typeof(playerScript)), "gravityDirection"))), 0f);
			object component4 = other.GetComponent(typeof(playerScript));
			object property12 = UnityRuntimeServices.GetProperty(component4, "footprint");
			object property13 = UnityRuntimeServices.GetProperty(property12, "transform");
			RuntimeServices.SetProperty(property13, "localPosition", value);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
			{
				new UnityRuntimeServices.MemberValueTypeChange(property12, "transform", property13),
				new UnityRuntimeServices.MemberValueTypeChange(component4, "footprint", property12)
			});
			Vector3 value2 = new Vector3(0f, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", -0.5f, UnityRuntimeServices.GetProperty(other.GetComponent(typeof(playerScript)), "gravityDirection"))), 0f);
			object component5 = other.GetComponent(typeof(playerScript));
			object property14 = UnityRuntimeServices.GetProperty(component5, "headSense");
			object property15 = UnityRuntimeServices.GetProperty(property14, "transform");
			RuntimeServices.SetProperty(property15, "localPosition", value2);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
			{
				new UnityRuntimeServices.MemberValueTypeChange(property14, "transform", property15),
				new UnityRuntimeServices.MemberValueTypeChange(component5, "headSense", property14)
			});
			// Each ability flag is set only by its own effect and cleared by every other one, so
			// at most one of doubleJump, canSwim and isBouncePad stays true after a change.
			if (effectType == "doubleJump")
			{
				RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "doubleJump", true);
				Color color2 = charColor;
				object component6 = other.GetComponent(typeof(playerScript));
				object property16 = UnityRuntimeServices.GetProperty(component6, "colorZone");
				object property17 = UnityRuntimeServices.GetProperty(property16, "renderer");
				object property18 = UnityRuntimeServices.GetProperty(property17, "material");
				RuntimeServices.SetProperty(property18, "color", color2);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
				{
					new UnityRuntimeServices.MemberValueTypeChange(property17, "material", property18),
					new UnityRuntimeServices.MemberValueTypeChange(property16, "renderer", property17),
					new UnityRuntimeServices.MemberValueTypeChange(component6, "colorZone", property16)
				});
			}
			else
			{
				RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "doubleJump", false);
			}
			if (effectType == "water")
			{
				RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "canSwim", true);
				Color color3 = charColor;
				object component7 = other.GetComponent(typeof(playerScript));
				object property19 = UnityRuntimeServices.GetProperty(component7, "colorZone");
				object property20 = UnityRuntimeServices.GetProperty(property19, "renderer");
				object property21 = UnityRuntimeServices.GetProperty(property20, "material");
				RuntimeServices.SetProperty(property21, "color", color3);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
				{
					new UnityRuntimeServices.MemberValueTypeChange(property20, "material", property21),
					new UnityRuntimeServices.MemberValueTypeChange(property19, "renderer", property20),
					new UnityRuntimeServices.MemberValueTypeChange(component7, "colorZone", property19)
				});
			}
			else
			{
				RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "canSwim", false);
			}
			if (effectType == "bouncy")
			{
				RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "isBouncePad", true);
				Color color4 = charColor;
				object component8 = other.GetComponent(typeof(playerScript));
				object property22 = UnityRuntimeServices.GetProperty(component8, "colorZone");
				object property23 = UnityRuntimeServices.GetProperty(property22, "renderer");
				object property24 = UnityRuntimeServices.GetProperty(property23, "material");
				RuntimeServices.SetProperty(property24, "color", color4);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
				{
					new UnityRuntimeServices.MemberValueTypeChange(property23, "material", property24),
					new UnityRuntimeServices.MemberValueTypeChange(property22, "renderer", property23),
					new UnityRuntimeServices.MemberValueTypeChange(component8, "colorZone", property22)
				});
			}
			else
			{
				RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "isBouncePad", false);
			}
		}
	}

	public virtual void Main()
	{
		renderer.enabled = false;
		int column = 0;
		// Cells of 4 units are counted while the index is below size / 4, so a height of 6 gives
		// 1.5 and two rows.
		while (column < transform.localScale[0] / 4)
		{
			int row = 0;
			while (row < transform.localScale[1] / 4)
			{
				for (int i = 0; i < 2; i++)
				{
					for (int j = 0; j < 2; j++)
					{
						// Corner markers sit 2 units either side of each cell centre on both axes
						// at z 9; the cell tile itself sits at z 5.5.
						GameObject corner = (GameObject)UnityEngine.Object.Instantiate(TriggerCornerPlane, new Vector3(transform.position[0] - (transform.localScale[0] / 2) + 2 + column * 4 + 2 * (i * 2 - 1), transform.position[1] - (transform.localScale[1] / 2) + 2 + row * 4 + 2 * (j * 2 - 1), 9f), Quaternion.identity);
						corner.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
						corner.transform.parent = transform;
					}
				}
				// Cell centre is the volume's lower-left edge plus 2 plus 4 per index: with x 0
				// and width 8, columns land at -2 and 2.
				GameObject tile = (GameObject)UnityEngine.Object.Instantiate(TriggerPlane, new Vector3(transform.position[0] - (transform.localScale[0] / 2) + 2 + column * 4, transform.position[1] - (transform.localScale[1] / 2) + 2 + row * 4, 5.5f), Quaternion.identity);
				tile.transform.localScale = new Vector3(4f, 4f, 1f);
				tile.transform.parent = transform;
				// Only tiles pushed here are scrolled by Update and popped by OnTriggerEnter.
				planeArray.Push(tile);
				row++;
			}
			column++;
		}
		if (effectType == "doubleJump")
		{
			planeColor = doubleJumpColor;
		}
		else if (effectType == "invertGravity")
		{
			planeColor = invertGravityColor;
		}
		else if (effectType == "blank")
		{
			planeColor = blankOutColor;
		}
		else if (effectType == "water")
		{
			planeColor = waterColor;
		}
		else if (effectType == "bouncy")
		{
			planeColor = bouncyColor;
		}
		// Same hue as the tiles but opaque: a tile tint with alpha 0.5 gives a player colour with
		// alpha 1.
		charColor = new Color(planeColor.r, planeColor.g, planeColor.b, 1f);
		int index = 0;
		while (index < planeArray.length)
		{
			// Every tile gets the half-transparent planeColor, with the changed material written
			// back through its renderer.
			Color color = planeColor;
			object obj = planeArray[index];
			object property = UnityRuntimeServices.GetProperty(obj, "renderer");
			object property2 = UnityRuntimeServices.GetProperty(property, "material");
			RuntimeServices.SetProperty(property2, "color", color);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
			{
				new UnityRuntimeServices.MemberValueTypeChange(property, "material", property2),
				new UnityRuntimeServices.MemberValueTypeChange(obj, "renderer", property)
			});
			index++;
		}
	}
}

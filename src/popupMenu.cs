/*
 * Toggles a pause state on each fresh press of the Pause button. Update edge-detects the press
 * with exitDown, then either freezes time and audio through launchPopUp or restores them through
 * exitPopUp.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class popupMenu : MonoBehaviour
{
	private int pauseMenuWidth = 400;

	public Texture backgroundImage;

	public Texture pauseMenuImage;

	public GameObject cameraObject;

	private bool pauseGUIon;

	private bool exitDown;

	private bool popupShown;

	private GameObject controllerObject;

	public virtual void Awake()
	{
		controllerObject = GameObject.Find("Controller");
	}

	public virtual void Update()
	{
		if (Input.GetButton("Pause"))
		{
			// exitDown stays true while the button is held, so holding Pause toggles once;
			// releasing it re-arms the toggle.
			if (!exitDown)
			{
				exitDown = true;
				if (popupShown)
				{
					AudioListener.pause = false;
					popupShown = false;
					exitPopUp();
				}
				else
				{
					AudioListener.pause = true;
					popupShown = true;
					launchPopUp();
				}
			}
		}
		else
		{
			exitDown = false;
		}
	}

	public virtual void launchPopUp()
	{
		pauseGUIon = true;
		// Time.timeScale 0 freezes time-scaled motion, but Update still runs, so Pause can
		// unpause.
		Time.timeScale = 0f;
	}

	public virtual void exitPopUp()
	{
		Time.timeScale = 1f;
		pauseGUIon = false;
	}

	public virtual void OnGUI()
	{
	}

	public virtual void Main()
	{
	}
}

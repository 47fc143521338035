/*
 * Sets this object's AudioSource volume every frame from its starting volume, a per-type
 * PlayerPrefs setting and, for non-voice types, the Controller object's music volume.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class soundLoop : MonoBehaviour
{
	public float soundDuration = 8f;

	public string audioType = "Music";

	public int channel;

	internal int playCount;

	internal float startTime;

	private float OpVolume;

	private object controllerObject;

	public virtual void Awake()
	{
		// Kept so each frame scales the starting volume and not the last result.
		OpVolume = audio.volume;
	}

	public virtual void Update()
	{
		controllerObject = GameObject.Find("Controller");
		float volume;
		if (audioType == "VO")
			volume = 1f;
		else if (PlayerPrefs.GetFloat("VOVolume") > 0.9f)
			volume = 1f;
		else
			volume = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(controllerObject, "GetComponent", new object[1] { "GuiController" }), "musicVolume"));
		// E.g. start 0.8, factor 1, "MusicVolume" 0.25 gives 0.8 * 1 * 0.75 = 0.6.
		audio.volume = OpVolume * volume * (1 - PlayerPrefs.GetFloat(RuntimeServices.op_Addition(audioType, "Volume")));
	}

	public virtual void Main()
	{
	}
}

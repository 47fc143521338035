/*
 * Keeps a single music object named "audioHandler" across scenes. If none exists, DesiredMusic is
 * created under that name. If one exists whose NewMusicHandler musicName equals DesiredMusic's
 * name it is left playing; otherwise it is destroyed and replaced. Main hides the cursor.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class genericController : MonoBehaviour
{
	public GameObject DesiredMusic;
	private GameObject music;
	private object lastTrack;
	
	public virtual void Awake ()
	{
		lastTrack = GameObject.Find("audioHandler");
		if (RuntimeServices.EqualityOperator(lastTrack, null))
		{
			music = (GameObject) Instantiate(DesiredMusic, new Vector3(0f, 0f, 0f), Quaternion.identity);
			music.name = "audioHandler";
		}
		else
		{
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(lastTrack, "GetComponent", new object[]{"NewMusicHandler"}), "musicName"), DesiredMusic.name))
			return;
			Destroy((UnityEngine.Object)RuntimeServices.Coerce(lastTrack, typeof(UnityEngine.Object)));
			music = (GameObject) Instantiate(DesiredMusic, new Vector3(0f, 0f, 0f), Quaternion.identity);
			music.name = "audioHandler";
		}
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void Main ()
	{
		Screen.showCursor = false;
	}
}

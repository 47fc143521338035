/*
 * Layers loop tracks over a base track, starting them on the base track's bar boundaries. Awake
 * counts the tracks on each channel. FixedUpdate watches the base track's playback time, and at
 * each new bar it lowers every channel's remaining bar count. On each free channel it then rolls
 * whether to start a random track of that channel. The object survives scene loads.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class NewMusicHandler : MonoBehaviour
{
	public float globalFadeTime = 4f;

	public GameObject baseTrack;

	/// <summary>
	/// One entry per channel. A free channel starts a track when floor(Random.value * entry) is 0,
	/// so 4 passes about one bar in four.
	/// </summary>
	public float[] channelProbability = new float[2];

	public GameObject[] tracks = new GameObject[2];

	/// <summary>
	/// Channel index for each entry of tracks, matched by position. It is cast to int, so it must
	/// be a whole number below channelProbability.Length.
	/// </summary>
	public float[] trackChannel = new float[2];

	public float barDuration = 4f;

	public string musicName = string.Empty;

	/// <summary>
	/// Last bar handled. The ±0.02 s window can span several FixedUpdate steps, so this keeps each
	/// bar to one pass. -1 means none yet.
	/// </summary>
	internal int lastBar = -1;

	/// <summary>
	/// Bars left for the track on each channel. Below 0.1 the channel is free.
	/// </summary>
	internal UnityScript.Lang.Array channelPlaying = new UnityScript.Lang.Array();

	internal UnityScript.Lang.Array channelTrackCount = new UnityScript.Lang.Array();

	public virtual void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
		channelTrackCount.length = channelProbability.Length;
		channelPlaying.length = channelProbability.Length;
		for (int i = 0; i < channelProbability.Length; i++)
		{
			channelTrackCount[i] = 0;
			channelPlaying[i] = 0;
		}
		// Tracks per channel, used to scale the random track pick.
		for (int j = 0; j < tracks.Length; j++)
			channelTrackCount[(int)trackChannel[j]] = RuntimeServices.InvokeBinaryOperator("op_Addition", channelTrackCount[(int)trackChannel[j]], 1);
	}

	public virtual void FixedUpdate()
	{
		// Checks every bar start in the base loop, e.g. 16 s / 4 s gives bars 0 to 3.
		for (int i = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, RuntimeServices.InvokeBinaryOperator("op_Division", UnityRuntimeServices.GetProperty(baseTrack.GetComponent(typeof(soundLoop)), "soundDuration"), barDuration))); i++)
		{
			if (baseTrack.audio.time > i * barDuration - 0.02f && baseTrack.audio.time < i * barDuration + 0.02f)
			{
				if (lastBar == i)
					continue;
				lastBar = i;
				// One bar has passed for every channel.
				for (int j = 0; j < channelPlaying.length; j++)
					channelPlaying[j] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", channelPlaying[j], 1);
				for (int k = 0; k < channelProbability.Length; k++)
				{
					if (!RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", channelPlaying[k], 0.1f)))
					{
						continue;
					}
					float pick = UnityEngine.Random.value * channelProbability[k];
					pick = Mathf.Floor(pick);
					if (pick == 0f)
					{
						// Second roll chooses among the channel's tracks, e.g. 3 tracks and 0.7
						// give floor(2.1) = 2, the third.
						pick = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityEngine.Random.value, channelTrackCount[k]));
						pick = Mathf.Floor(pick);
						// Starts at -1 so that the first matching track counts as 0.
						int trackIndex = -1;
						for (int l = 0; l < tracks.Length; l++)
						{
							if (trackChannel[l] == k)
							{
								trackIndex++;
								// trackIndex counts tracks on this channel, so pick chooses the pick-th
								// track; channelPlaying is then set to its length in bars, e.g. 8
								// s / 4 s = 2.
								if (trackIndex == pick)
								{
									tracks[l].audio.Play();
									channelPlaying[k] = RuntimeServices.InvokeBinaryOperator("op_Division", UnityRuntimeServices.GetProperty(tracks[l].GetComponent(typeof(soundLoop)), "soundDuration"), barDuration);
								}
							}
						}
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}

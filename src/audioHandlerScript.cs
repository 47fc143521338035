/*
 * Plays a random multi-channel mix from the soundLoop children of this object, and fades the
 * global AudioListener volume. Awake counts the children per channel. Each FixedUpdate first moves
 * the listener volume toward its target. After one second of scene time, at each bar it starts a
 * track on idle channels that win a roll, and frees busy channels whose track is near its end.
 * FadeUp and FadeDown set the fade length, target and direction that FixedUpdate follows.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class audioHandlerScript : MonoBehaviour
{
	public float globalFadeTime = 4f;

	public float[] channelProbability = new float[2];

	public float barDuration = 4f;

	private UnityScript.Lang.Array soundRef = new UnityScript.Lang.Array();

	private UnityScript.Lang.Array soundChannelRef = new UnityScript.Lang.Array();

	/// <summary>
	/// Per channel: -1 means idle, otherwise the index of the playing track among that channel's
	/// children.
	/// </summary>
	private UnityScript.Lang.Array channelPlaying = new UnityScript.Lang.Array();

	private UnityScript.Lang.Array channelTrackCount = new UnityScript.Lang.Array();

	/// <summary>
	/// Seconds since the last bar tick. It starts at barDuration, so the first tick comes on the
	/// first step past the one-second delay.
	/// </summary>
	private object barPlacement;

	private float targetVolume = 1f;

	/// <summary>
	/// 1 while fading up, -1 while fading down.
	/// </summary>
	private int volumeDirection = 1;

	private float sceneTime;

	public virtual void Awake()
	{
		// The stored setting is inverted: 0 gives full volume, 0.25 gives 0.75.
		targetVolume = 1 - PlayerPrefs.GetFloat("masterVolume");
		sceneTime = Time.time;
		barPlacement = barDuration;
		channelPlaying.length = channelProbability.Length;
		channelTrackCount.length = channelProbability.Length;
		for (int i = 0; i < channelProbability.Length; i++)
		{
			channelTrackCount[i] = 0;
			channelPlaying[i] = -1;
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
		while (enumerator.MoveNext())
		{
			Transform child = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
			object property = child.GetComponent(typeof(soundLoop));
			soundRef.Push(child);
			UnityRuntimeServices.Update(enumerator, child);
			soundChannelRef.Push(UnityRuntimeServices.GetProperty(property, "channel"));
			UnityRuntimeServices.Update(enumerator, child);
			// Every child needs a soundLoop whose channel is below channelProbability.Length.
			channelTrackCount[RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(property, "channel"))] = RuntimeServices.InvokeBinaryOperator("op_Addition", channelTrackCount[RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(property, "channel"))], 1);
		}
	}

	public virtual void FixedUpdate()
	{
		// While fading up, the setting is read again, so a change to it applies during play.
		if (volumeDirection == 1)
			targetVolume = 1 - PlayerPrefs.GetFloat("masterVolume");
		if (AudioListener.volume != targetVolume)
		{
			if (AudioListener.volume > targetVolume)
			{
				if (volumeDirection == -1)
					AudioListener.volume -= 1f / (globalFadeTime / Time.deltaTime);
				else
					AudioListener.volume = targetVolume;
			}
			else if (volumeDirection == 1)
				AudioListener.volume += 1f / (globalFadeTime / Time.deltaTime);
			else
				AudioListener.volume = targetVolume;
		}
		if (!(Time.time - sceneTime > 1f))
		{
			return;
		}
		barPlacement = RuntimeServices.InvokeBinaryOperator("op_Addition", barPlacement, Time.deltaTime);
		// Bar tick; nothing below runs between ticks.
		if (!RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", barPlacement, barDuration)))
		{
			return;
		}
		for (int i = 0; i < channelProbability.Length; i++)
		{
			if (RuntimeServices.EqualityOperator(channelPlaying[i], -1))
			{
				// Idle channel: it plays only when floor(Random.value * entry) is 0.
				float pick = UnityEngine.Random.value * channelProbability[i];
				pick = Mathf.Floor(pick);
				if (pick != 0f)
				{
					continue;
				}
				pick = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityEngine.Random.value, channelTrackCount[i]));
				pick = Mathf.Floor(pick);
				// The track index chosen from the channel's track count is stored so the busy
				// branch can find the same child.
				channelPlaying[i] = pick;
				int trackIndex = 0;
				System.Collections.IEnumerator children = UnityRuntimeServices.GetEnumerator(transform);
				while (children.MoveNext())
				{
					Transform child = (Transform)RuntimeServices.Coerce(children.Current, typeof(Transform));
					object loop = child.GetComponent(typeof(soundLoop));
					if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(loop, "channel"), i))
					{
						continue;
					}
					if (trackIndex == pick)
					{
						child.audio.Stop();
						// The first play of a channel 0 track starts at a random bar. For 16 s and
						// 4 s bars, floor(0.5 * 3) = 1, so it starts at 4 s. startTime is moved
						// back by the offset so the end check below still matches.
						if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(loop, "playCount"), 0) && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(loop, "channel"), 0))
						{
							float offset = Mathf.Floor(UnityEngine.Random.value * (Mathf.Floor(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", UnityRuntimeServices.GetProperty(loop, "soundDuration"), barDuration))) - 1f)) * barDuration;
							child.audio.time = offset;
							RuntimeServices.SetProperty(loop, "startTime", Time.time - offset);
						}
						else
						{
							child.audio.time = 0f;
							RuntimeServices.SetProperty(loop, "startTime", Time.time);
						}
						child.audio.Play();
						RuntimeServices.SetProperty(loop, "playCount", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(loop, "playCount"), 1));
						// A track of one bar or less frees its channel at once, so it can be
						// rolled again next bar.
						if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", UnityRuntimeServices.GetProperty(loop, "soundDuration"), barDuration)))
							channelPlaying[RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(loop, "channel"))] = -1;
					}
					trackIndex++;
				}
			}
			else
			{
				int trackIndex = 0;
				System.Collections.IEnumerator children = UnityRuntimeServices.GetEnumerator(transform);
				while (children.MoveNext())
				{
					Transform child = (Transform)RuntimeServices.Coerce(children.Current, typeof(Transform));
					object loop = child.GetComponent(typeof(soundLoop));
					if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(loop, "channel"), i))
					{
						continue;
					}
					// endTime = startTime + soundDuration − barDuration − 1, e.g. 10 + 16 − 4 − 1
					// = 21. The channel is freed about a bar early so the next pick can follow
					// without a gap.
					object endTime = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(loop, "startTime"), UnityRuntimeServices.GetProperty(loop, "soundDuration")), barDuration), 1);
					if (RuntimeServices.EqualityOperator(trackIndex, channelPlaying[i]) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Time.time, endTime)))
						channelPlaying[i] = -1;
					trackIndex++;
				}
			}
		}
		// Resets the counter, dropping any time past barDuration.
		barPlacement = 0f;
	}

	public virtual void FadeUp(object fadeTime)
	{
		// fadeTime must hold a boxed float.
		globalFadeTime = RuntimeServices.UnboxSingle(fadeTime);
		targetVolume = 1 - PlayerPrefs.GetFloat("masterVolume");
		volumeDirection = 1;
	}

	public virtual void FadeDown(object fadeTime)
	{
		globalFadeTime = RuntimeServices.UnboxSingle(fadeTime);
		// A fade down aims at silence. FixedUpdate stops refreshing the target until FadeUp is
		// called.
		targetVolume = 0f;
		volumeDirection = -1;
	}

	public virtual void Main()
	{
	}
}

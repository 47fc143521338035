/*
 * Types text into a TextMesh word by word, flashing a garbled version of each word just before the
 * real one. Awake splits the lines into words, with "nnn" closing each line, and builds a typo and
 * a cumulative reveal time for every word. FixedUpdate runs only while awake is set. It advances
 * the clock, shows the typo, then swaps it for the real word plus a space or a line break. Once
 * killsSelf is set and textDuration has passed, it erases a few characters per step and destroys
 * the object. killText and spawnText only set those flags.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class textAppearance : MonoBehaviour
{
	public string[] linesOfText = new string[1];
	public float triggerDelay;
	public int textDuration = 8;
	public bool awake = true;
	public bool killsSelf = true;
	public bool deleteFromTop = true;

	internal int speedOfType = 1;

	internal float oneCharDuration = 0.03f;

	internal float punctuationPause = 0.5f;

	internal bool finished;

	internal UnityScript.Lang.Array tempLine = new UnityScript.Lang.Array();

	/// <summary>
	/// All words of all lines in order, with "nnn" after each line.
	/// </summary>
	internal UnityScript.Lang.Array scriptLine = new UnityScript.Lang.Array();

	/// <summary>
	/// Typo versions, matched to scriptLine by index.
	/// </summary>
	internal UnityScript.Lang.Array scriptTypos = new UnityScript.Lang.Array();

	/// <summary>
	/// Time at which each entry is revealed, matched to scriptLine by index.
	/// </summary>
	internal UnityScript.Lang.Array scriptTime = new UnityScript.Lang.Array();

	internal float startTime;

	internal float currentTime;

	internal int currentWord;

	/// <summary>
	/// Whether the current word's typo has been added yet.
	/// </summary>
	internal bool typoDone;

	internal UnityScript.Lang.Array typeErrors = new UnityScript.Lang.Array(new System.Object[] { "a", "q", "/", "v", "p", "n", "g", "t", "cv", "Qw", "1", "54", "3", "n9", "kpp", "2" });

	public virtual void Awake()
	{
		RuntimeServices.SetProperty(GetComponent(typeof(TextMesh)), "text", string.Empty);
		// The clock starts negative, e.g. a delay of 2 means typing begins at 2 s.
		currentTime -= triggerDelay;
		for (int i = 0; i < linesOfText.Length; i++)
		{
			// Splitting on single spaces, so double spaces give empty words, which get no typo.
			tempLine = new UnityScript.Lang.Array(linesOfText[i].Split(char.Parse(" ")));
			tempLine.Push("nnn");
			for (int j = 0; j < tempLine.length; j++)
				scriptLine.Push(tempLine[j]);
		}
		for (int k = 0; k < scriptLine.length; k++)
		{
			if (RuntimeServices.EqualityOperator(scriptLine[k], "nnn"))
			{
				scriptTypos.Push("nnn");
				continue;
			}
			object typo = scriptLine[k];
			// Removes one character and inserts an error string. For a 5-letter word the removal
			// index is 0–3; the insert index is then 0–2.
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(typo, "length"), 0)))
			{
				typo = UnityRuntimeServices.Invoke(typo, "Remove", new object[2]
				{
					UnityEngine.Random.Range(0, RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(typo, "length"), 1))),
					1
				}, typeof(MonoBehaviour));
				typo = UnityRuntimeServices.Invoke(typo, "Insert", new object[2]
				{
					UnityEngine.Random.Range(0, RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(typo, "length"), 1))),
					typeErrors[UnityEngine.Random.Range(0, typeErrors.length - 1)]
				}, typeof(MonoBehaviour));
			}
			scriptTypos.Push(typo);
		}
		UnityEngine.Debug.Log(scriptLine);
		// The first entry is revealed at time 0.
		scriptTime.Push(0);
		// Each time adds a punctuation pause plus the previous entry's length * speedOfType *
		// oneCharDuration. E.g. after "Hi," the comma gives 0.5 * 0.5 + 3 * 0.03 = 0.34 s. Later
		// marks override earlier ones, and a mark at index 0 is ignored.
		for (int l = 1; l < scriptLine.length; l++)
		{
			float pause = 0f;
			object markIndex = UnityRuntimeServices.Invoke(scriptLine[l - 1], "IndexOf", new object[1] { "." }, typeof(MonoBehaviour));
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", markIndex, 0)))
				pause = 1f;
			markIndex = UnityRuntimeServices.Invoke(scriptLine[l - 1], "IndexOf", new object[1] { "..." }, typeof(MonoBehaviour));
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", markIndex, 0)))
				pause = 2f;
			markIndex = UnityRuntimeServices.Invoke(scriptLine[l - 1], "IndexOf", new object[1] { "?" }, typeof(MonoBehaviour));
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", markIndex, 0)))
				pause = 1f;
			markIndex = UnityRuntimeServices.Invoke(scriptLine[l - 1], "IndexOf", new object[1] { "!" }, typeof(MonoBehaviour));
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", markIndex, 0)))
				pause = 1f;
			markIndex = UnityRuntimeServices.Invoke(scriptLine[l - 1], "IndexOf", new object[1] { "," }, typeof(MonoBehaviour));
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", markIndex, 0)))
				pause = 0.5f;
			// Line markers add only the pause, not typing time.
			if (RuntimeServices.EqualityOperator(scriptLine[l], "nnn"))
				scriptTime.Push(RuntimeServices.InvokeBinaryOperator("op_Addition", scriptTime[l - 1], pause * punctuationPause));
			else
				scriptTime.Push(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", scriptTime[l - 1], pause * punctuationPause), RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(scriptLine[l - 1], "Length"), speedOfType), oneCharDuration)));
		}
	}

	public virtual void FixedUpdate()
	{
		if (!awake)
		{
			return;
		}
		currentTime += Time.deltaTime;
		if (!finished)
		{
			// The typo appears one oneCharDuration before the word's time, and only once per word.
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", scriptTime[currentWord], currentTime + oneCharDuration)) && !typoDone)
			{
				if (RuntimeServices.EqualityOperator(scriptLine[currentWord], "nnn"))
				{
				}
				else
				{
					RuntimeServices.SetProperty(GetComponent(typeof(TextMesh)), "text", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(GetComponent(typeof(TextMesh)), "text"), scriptTypos[currentWord]));
				}
				typoDone = true;
			}
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", scriptTime[currentWord], currentTime)))
			{
				if (RuntimeServices.EqualityOperator(scriptLine[currentWord], "nnn"))
				{
					RuntimeServices.SetProperty(GetComponent(typeof(TextMesh)), "text", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(GetComponent(typeof(TextMesh)), "text"), "\n"));
				}
				else
				{
					// Cuts the typo off the end by its length, then appends the real word.
					RuntimeServices.SetProperty(GetComponent(typeof(TextMesh)), "text", UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(GetComponent(typeof(TextMesh)), "text"), "Remove", new object[2]
					{
						RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(GetComponent(typeof(TextMesh)), "text"), "length"), UnityRuntimeServices.GetProperty(scriptTypos[currentWord], "length")),
						UnityRuntimeServices.GetProperty(scriptTypos[currentWord], "length")
					}, typeof(MonoBehaviour)));
					RuntimeServices.SetProperty(GetComponent(typeof(TextMesh)), "text", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(GetComponent(typeof(TextMesh)), "text"), RuntimeServices.InvokeBinaryOperator("op_Addition", scriptLine[currentWord], " ")));
				}
				// On the last entry the typing stops, but the erase phase below can still run.
				if (currentWord < scriptLine.length - 1)
				{
					currentWord++;
					typoDone = false;
				}
				else
				{
					finished = true;
				}
			}
		}
		// Erasing needs killsSelf and currentTime past textDuration; finished is not required.
		if (!killsSelf || !(currentTime > textDuration))
		{
			return;
		}
		UnityEngine.Debug.Log(currentTime);
		// Rolls 0–6 characters. If the text has no more than the roll, the object is destroyed, so
		// empty text is destroyed at once.
		int eraseCount = UnityEngine.Random.Range(0, 7);
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", eraseCount, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(GetComponent(typeof(TextMesh)), "text"), "length"))))
		{
			if (!deleteFromTop)
				RuntimeServices.SetProperty(GetComponent(typeof(TextMesh)), "text", UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(GetComponent(typeof(TextMesh)), "text"), "Remove", new object[2]
				{
					RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(GetComponent(typeof(TextMesh)), "text"), "length"), eraseCount),
					eraseCount
				}, typeof(MonoBehaviour)));
			else
				RuntimeServices.SetProperty(GetComponent(typeof(TextMesh)), "text", UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(GetComponent(typeof(TextMesh)), "text"), "Remove", new object[2] { 0, eraseCount }, typeof(MonoBehaviour)));
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Called by textKill to start the erase phase.
	/// </summary>
	public virtual void killText()
	{
		killsSelf = true;
	}

	public virtual void spawnText()
	{
		awake = true;
	}

	public virtual void Main()
	{
	}
}

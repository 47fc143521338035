/*
 * Runs one level as a state machine stepped in FixedUpdate, with playerControl and the string
 * playState choosing the branch. "Start" records each character's spawn delay and scale and
 * shrinks it to nothing; "Starting" grows characters back as their delays pass and gives control
 * once the opening camera time is over; the gameplay branch routes input to one selected
 * character; "End" and "Ending" freeze the characters, play the win or death outcome, fade out and
 * load a level. Characters are looked up by name from charList on each use, and the
 * "standardGameCamera" object is retargeted as the selection changes. charsLocated and dying are
 * read here but never set in this class.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class gameController : MonoBehaviour
{
	public Material lineMaterial;
	public Material dottedLineMaterial;
	/// <summary>
	/// Names of the character objects, looked up with GameObject.Find. The first entry gets the
	/// opening camera and the first selection arrow, and an entry's position plus one is the number
	/// key that selects it.
	/// </summary>
	public string[] charList = new string[1];
	public float gravityStrength = 1f;
	public GameObject arrowPrefab;
	public GameObject lightSource;
	public float deathFade = 3f;
	public float winFade = 1f;
	public AudioSource winSound;
	public AudioSource inSlot;
	public string titleText = string.Empty;
	public string quoteText = string.Empty;
	public string quoteAuthor = string.Empty;
	public string helpText = string.Empty;
	public bool isCloudSteal;
	public GameObject cloudObject;
	public GameObject characterClouded;
	public float characterDeathDelay;
	public bool charactersDontHaveRigids;
	public GameObject inGamePauseMenu;
	public bool allowRestarts = true;
	private GameObject pauseMenu;
	/// <summary>
	/// Filled once in the "Start" state, in charList order, so index i of each of these three
	/// arrays belongs to charList[i].
	/// </summary>
	private UnityScript.Lang.Array charSpawnTimes = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array charScaleX = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array charScaleY = new UnityScript.Lang.Array();
	/// <summary>
	/// Sum of the camera's opening duration, delay and wait, truncated to whole seconds: 2.5 + 1 +
	/// 1.8 = 5.3 becomes 5.
	/// </summary>
	private int openingTime;
	/// <summary>
	/// Set to 1 after the "Change Character" axis switches character and cleared when the axis
	/// returns to 0, so holding it moves only one step.
	/// </summary>
	private int charSwitchReleased;
	/// <summary>
	/// One-based: the controlled character is charList[charCurrentNo - 1].
	/// </summary>
	internal int charCurrentNo = 1;
	private GameObject selectionArrow;
	internal bool playerControl;
	internal string playState = "Start";
	/// <summary>
	/// Seconds elapsed in the opening during "Starting", then reset to 0 in "End" to time the
	/// ending.
	/// </summary>
	private float openingCounter;
	internal int charsLocated;
	internal bool dying;
	/// <summary>
	/// Each flag is set to 1 on the step its number key selects a character and cleared on any step
	/// where GetKeyDown for that key is false.
	/// </summary>
	private int Switch1Released;
	private int Switch2Released;
	private int Switch3Released;
	private int Switch4Released;
	private int Switch5Released;
	private int Switch6Released;
	private int Switch7Released;
	private int Switch8Released;
	/// <summary>
	/// Set to 1 when a number key picked a character in this step, which moves the arrow and camera
	/// target.
	/// </summary>
	private int shortcutChange;
	private string skipText = "press SPACE to skip";
	/// <summary>
	/// These two flags keep the cloud kill and the GUI fade-out from running more than once per
	/// ending.
	/// </summary>
	private bool cloudHasKilled;
	private bool fadeStarted;
	
	public virtual void Awake ()
	{
		// Removes the menu backdrop, creates the pause menu, and aims the camera at the first
		// character raised by camVertOffset.
		GameObject menuBackground = GameObject.Find("MenuBackground");
		Destroy(menuBackground);
		GameObject firstCharacter = GameObject.Find(charList[0]);
		GameObject cameraObject = GameObject.Find("standardGameCamera");
		pauseMenu = (GameObject) Instantiate(inGamePauseMenu, new Vector3(0f, 0f, 0f), Quaternion.identity);
		pauseMenu.GetComponent<newMenu>().cameraObject = cameraObject;
		cameraObject.GetComponent<gameCamera>().currentTarget = new Vector2(firstCharacter.transform.position[0], firstCharacter.transform.position[1] + cameraObject.GetComponent<gameCamera>().camVertOffset);
		cameraObject.GetComponent<gameCamera>().currentTargetObject = firstCharacter;
		openingTime = (int)(cameraObject.GetComponent<gameCamera>().openingCamDuration + cameraObject.GetComponent<gameCamera>().openingCamDelay + cameraObject.GetComponent<gameCamera>().openingCamWait);
		// Without a quote Awake ends here. Otherwise the quote is measured with font 1 and centred
		// vertically on y = 400, and the author is placed just below it at the quote's width with
		// right alignment; a 40-unit-high quote goes at 380 and its author at 420.
		if (quoteText == string.Empty) return;
		GUIContent quoteContent = new GUIContent(quoteText);
		object quoteFont = gameObject.GetComponent<GuiController>().fonts[1];
		Vector2 quoteSize = (Vector2) UnityRuntimeServices.Invoke(quoteFont, "CalcSize", new object[]{quoteContent}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(gameObject.GetComponent<GuiController>(), "spawnText", new object[]{quoteText, 1, 0, 400 - quoteSize[1] / 2, 4, 12, false, 0, 0, "left"}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(gameObject.GetComponent<GuiController>(), "spawnText", new object[]{quoteAuthor, 3, quoteSize[0], 400 + quoteSize[1] / 2, 5, 11, false, 0, 0, "right"}, typeof(MonoBehaviour));
	}
	
	public virtual void Update ()
	{
	}
	
	/// <summary>
	/// Only one branch runs per step, so a state change takes effect on the next fixed step.
	/// </summary>
	public virtual void FixedUpdate ()
	{
		GameObject character;
		int index;
		GameObject cameraObject;
		int otherIndex;
		GameObject controllerObject;
		GameObject openingCamera;
		GUIContent helpContent;
		object helpFont;
		Vector2 helpSize;
		GameObject endCamera;
		GUIContent skipContent;
		object skipFont;
		Vector2 skipSize;
		float fadeTime;
		float dieVolume;
		object cloudedScript;
		object dieSound;
		object dieAudio;
		if (playerControl)
		{
			// Once every character is located, control is dropped and "End" is set, but the rest
			// of this branch still runs for this step.
			if (charsLocated == charList.Length)
			{
				playerControl = false;
				playState = "End";
			}
			// Every step re-grants control to the selected character and removes it from all
			// others, so changing charCurrentNo is enough to switch.
			character = GameObject.Find(charList[charCurrentNo - 1]);
			UnityRuntimeServices.Invoke(character.GetComponent<playerScript>(), "PlayerControl", new object[]{true}, typeof(MonoBehaviour));
			cameraObject = GameObject.Find("standardGameCamera");
			cameraObject.GetComponent<gameCamera>().currentTarget = new Vector2(character.transform.position[0], character.transform.position[1] + cameraObject.GetComponent<gameCamera>().camVertOffset);
			for (otherIndex = 0; otherIndex < charList.Length; ++otherIndex)
			{
				character = GameObject.Find(charList[otherIndex]);
				if (otherIndex == charCurrentNo - 1)
				{
					continue;
				}
				UnityRuntimeServices.Invoke(character.GetComponent<playerScript>(), "PlayerControl", new object[]{false}, typeof(MonoBehaviour));
			}
			shortcutChange = 0;
			// Number keys 1 to 8 select a character only if that number is at most
			// charList.Length; with 3 characters keys 4 to 8 do nothing. If several keys go down
			// in one step, the highest number wins.
			if (Input.GetKeyDown("1"))
			{
				if (Switch1Released == 0 && 1 < charList.Length + 1)
				{
					Switch1Released = 1;
					charCurrentNo = 1;
					shortcutChange = 1;
				}
			}
			else
			{
				Switch1Released = 0;
			}
			if (Input.GetKeyDown("2"))
			{
				if (Switch2Released == 0 && 2 < charList.Length + 1)
				{
					Switch2Released = 1;
					charCurrentNo = 2;
					shortcutChange = 1;
				}
			}
			else
			{
				Switch2Released = 0;
			}
			if (Input.GetKeyDown("3"))
			{
				if (Switch3Released == 0 && 3 < charList.Length + 1)
				{
					Switch3Released = 1;
					charCurrentNo = 3;
					shortcutChange = 1;
				}
			}
			else
			{
				Switch3Released = 0;
			}
			if (Input.GetKeyDown("4"))
			{
				if (Switch4Released == 0 && 4 < charList.Length + 1)
				{
					Switch4Released = 1;
					charCurrentNo = 4;
					shortcutChange = 1;
				}
			}
			else
			{
				Switch4Released = 0;
			}
			if (Input.GetKeyDown("5"))
			{
				if (Switch5Released == 0 && 5 < charList.Length + 1)
				{
					Switch5Released = 1;
					charCurrentNo = 5;
					shortcutChange = 1;
				}
			}
			else
			{
				Switch5Released = 0;
			}
			if (Input.GetKeyDown("6"))
			{
				if (Switch6Released == 0 && 6 < charList.Length + 1)
				{
					Switch6Released = 1;
					charCurrentNo = 6;
					shortcutChange = 1;
				}
			}
			else
			{
				Switch6Released = 0;
			}
			if (Input.GetKeyDown("7"))
			{
				if (Switch7Released == 0 && 7 < charList.Length + 1)
				{
					Switch7Released = 1;
					charCurrentNo = 7;
					shortcutChange = 1;
				}
			}
			else
			{
				Switch7Released = 0;
			}
			if (Input.GetKeyDown("8"))
			{
				if (Switch8Released == 0 && 8 < charList.Length + 1)
				{
					Switch8Released = 1;
					charCurrentNo = 8;
					shortcutChange = 1;
				}
			}
			else
			{
				Switch8Released = 0;
			}
			if (shortcutChange == 1)
			{
				character = GameObject.Find(charList[charCurrentNo - 1]);
				// Puts the arrow 0.5 units plus half the character's height above its rigidbody at
				// z = -15. It is parented to this controller to set a fixed scale, then moved
				// under the character's visibleMesh; Unity keeps the world scale on re-parenting,
				// so the previous character's scale does not carry over.
				selectionArrow.transform.position = new Vector3(character.rigidbody.position[0], character.rigidbody.position[1] + 0.5f + character.transform.localScale[1] / 2, -15f);
				selectionArrow.transform.parent = transform;
				selectionArrow.transform.localScale = new Vector3(0.5435109f, 0.5435109f, 0.2717555f);
				selectionArrow.transform.parent = (Transform) RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(character.GetComponent("playerScript"), "visibleMesh"), "transform"), typeof(Transform));
				cameraObject.GetComponent<gameCamera>().currentTargetObject = character;
			}
			if (Input.GetAxis("Change Character") != 0)
			{
				if (charSwitchReleased == 0)
				{
					// A positive axis moves to the next character and wraps the last to 1; a
					// negative one moves back and wraps 1 to the last. With 4 characters, 4 goes
					// to 1 and 1 goes to 4.
					if (!(Input.GetAxis("Change Character") <= 0))
					if (charCurrentNo == charList.Length)
					{
						charCurrentNo = 1;
					}
					else
					{
						charCurrentNo = charCurrentNo + 1;
					}
					else if (charCurrentNo == 1)
					{
						charCurrentNo = charList.Length;
					}
					else
					{
						charCurrentNo = charCurrentNo - 1;
					}
					character = GameObject.Find(charList[charCurrentNo - 1]);
					selectionArrow.transform.position = new Vector3(character.rigidbody.position[0], character.rigidbody.position[1] + 0.5f + character.transform.localScale[1] / 2, -15f);
					selectionArrow.transform.parent = transform;
					selectionArrow.transform.localScale = new Vector3(0.5435109f, 0.5435109f, 0.2717555f);
					// Here the arrow is parented to the character's own transform.
					selectionArrow.transform.parent = character.transform;
					cameraObject.GetComponent<gameCamera>().currentTargetObject = character;
					charSwitchReleased = 1;
				}
			}
			else
			{
				charSwitchReleased = 0;
			}
		}
		else if (playState == "Start")
		{
			// Runs for one step: spawnDelaySecs is parsed to a float and stored, and x and y scale
			// are set to 0 with z kept.
			for (index = 0; index < charList.Length; ++index)
			{
				character = GameObject.Find(charList[index]);
				charSpawnTimes.Push(RuntimeServices.Invoke(typeof(UnityBuiltins), "parseFloat", new object[]{character.GetComponent<playerScript>().spawnDelaySecs}));
				charScaleX.Push(character.transform.localScale[0]);
				charScaleY.Push(character.transform.localScale[1]);
				character.transform.localScale = new Vector3(0, 0, character.transform.localScale[2]);
			}
			playState = "Starting";
		}
		else if (playState == "Starting")
		{
			openingCounter = openingCounter + Time.deltaTime;
			// Holding "Menu Select" after the first second skips the opening: scales are restored,
			// the camera tween is stopped, the camera snaps to its target in "Game" state and text
			// is cleared. Setting the counter to 1e9 makes every spawn check and the openingTime
			// check pass in this same step.
			if (!(openingCounter <= 1) && Input.GetButton("Menu Select"))
			{
				for (index = 0; index < charList.Length; ++index)
				{
					character = GameObject.Find(charList[index]);
					character.transform.localScale = new Vector3(RuntimeServices.UnboxSingle(charScaleX[index]), RuntimeServices.UnboxSingle(charScaleY[index]), character.transform.localScale[2]);
					cameraObject = GameObject.Find("standardGameCamera");
					iTween.Stop(cameraObject);
					cameraObject.transform.position = new Vector3(RuntimeServices.UnboxSingle(cameraObject.GetComponent<gameCamera>().currentTarget[0]), RuntimeServices.UnboxSingle(cameraObject.GetComponent<gameCamera>().currentTarget[1]), cameraObject.transform.position[2]);
					cameraObject.GetComponent<gameCamera>().camState = "Game";
					controllerObject = GameObject.Find("Controller");
					UnityRuntimeServices.Invoke(controllerObject.GetComponent<GuiController>(), "clearText", new object[]{0}, typeof(MonoBehaviour));
				}
				openingCounter = 1000000000;
			}
			// Each step, every character whose spawn delay has passed is tweened back to its
			// stored scale over 0.5 s.
			for (index = 0; index < charList.Length; ++index)
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", openingCounter, charSpawnTimes[index])))
			{
				character = GameObject.Find(charList[index]);
				iTween.ScaleTo(character, new Hash{{"x", RuntimeServices.UnboxSingle(charScaleX[index])}, {"y", RuntimeServices.UnboxSingle(charScaleY[index])}, {"time", 0.5f}, {"delay", 0}, {"easeType", "easeInOutBounce"}});
			}
			openingCamera = GameObject.Find("standardGameCamera");
			// After openingTime seconds, play begins: help text is measured with font 2, and the
			// selection arrow is created above the first character and parented to it.
			if (!(openingCounter <= openingTime))
			{
				if (helpText == string.Empty)
				{
				}
				else
				{
					helpContent = new GUIContent(helpText);
					helpFont = RuntimeServices.GetSlice(gameObject.GetComponent<GuiController>(), "fonts", new object[]{2});
					helpSize = (Vector2) UnityRuntimeServices.Invoke(helpFont, "CalcSize", new object[]{helpContent}, typeof(MonoBehaviour));
				}
				playState = "Gameplay";
				playerControl = true;
				character = GameObject.Find(charList[0]);
				selectionArrow = (GameObject) Instantiate(arrowPrefab, new Vector3(character.transform.position[0], character.transform.position[1] + 0.5f + character.transform.localScale[1] / 2, -15f), Quaternion.identity);
				selectionArrow.transform.parent = character.transform;
			}
		}
		else if (playState == "End")
		{
			endCamera = GameObject.Find("standardGameCamera");
			// Stops all character movement unless charactersDontHaveRigids is set.
			for (index = 0; index < charList.Length; ++index)
			{
				character = GameObject.Find(charList[index]);
				if (!charactersDontHaveRigids)
				character.rigidbody.velocity = new Vector3(0f, 0f, 0f);
			}
			// On death a skip prompt is placed at y = 770 minus its height, and the camera's delay
			// + duration + wait minus 3 is passed as one of its arguments.
			if (dying)
			{
				skipContent = new GUIContent(skipText);
				skipFont = RuntimeServices.GetSlice(gameObject.GetComponent<GuiController>(), "fonts", new object[]{3});
				skipSize = (Vector2) UnityRuntimeServices.Invoke(skipFont, "CalcSize", new object[]{skipContent}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(gameObject.GetComponent<GuiController>(), "spawnText", new object[]{skipText, 3, 0, 770 - skipSize[1], 0, RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(endCamera.GetComponent<gameCamera>(), "openingCamDelay"), UnityRuntimeServices.GetProperty(endCamera.GetComponent<gameCamera>(), "openingCamDuration")), UnityRuntimeServices.GetProperty(endCamera.GetComponent<gameCamera>(), "openingCamWait")), 3), false, 0, 0, "left"}, typeof(MonoBehaviour));
			}
			else
			{
				// On a win with cloud steal, the camera turns to the clouded character and the
				// cloud's patroller is woken.
				if (isCloudSteal)
				{
					endCamera.GetComponent<gameCamera>().currentTarget = new Vector2(characterClouded.transform.position[0], characterClouded.transform.position[1]);
					cloudObject.GetComponent<patroller>().awake = true;
				}
				winSound.audio.volume = 0.5f;
				winSound.audio.Play();
				// Progress goes up one level, and NextLevel is raised to match if it is behind:
				// resumeLevel 4 becomes 5, and NextLevel 3 becomes 5.
				PlayerPrefs.SetInt("resumeLevel", PlayerPrefs.GetInt("resumeLevel") + 1);
				if (PlayerPrefs.GetInt("NextLevel") < PlayerPrefs.GetInt("resumeLevel"))
				PlayerPrefs.SetInt("NextLevel", PlayerPrefs.GetInt("resumeLevel"));
			}
			// "End" runs once: the arrow is removed and the counter restarts for the ending
			// timeline.
			Destroy(selectionArrow);
			openingCounter = 0;
			playState = "Ending";
		}
		else if (playState == "Ending")
		{
			fadeTime = 0;
			if (dying)
			fadeTime = deathFade;
			else
			fadeTime = winFade;
			// Holding "Menu Select" while dying jumps the counter to at least fadeTime - 0.3, so
			// the fade starts at once; with deathFade 3 the counter jumps to 2.7 plus one step.
			if (Input.GetButton("Menu Select") && dying)
			openingCounter = Mathf.Max(openingCounter, fadeTime - 0.3f) + Time.deltaTime;
			else
			openingCounter = openingCounter + Time.deltaTime;
			// In a cloud steal win, after characterDeathDelay the clouded character is shrunk
			// instantly and its die sound plays at volume 0.3. PropagateValueTypeChanges writes
			// the edited audio back through dieSound into the script.
			if (!(openingCounter <= characterDeathDelay) && isCloudSteal && !cloudHasKilled && !dying)
			{
				iTween.ScaleTo(characterClouded, new Hash{{"x", 0}, {"y", 0}, {"time", 0}, {"delay", 0}, {"easeType", "easeInOutBounce"}});
				dieVolume = 0.3f;
				cloudedScript = characterClouded.GetComponent<playerScript>();
				dieSound = UnityRuntimeServices.GetProperty(cloudedScript, "dieSound");
				dieAudio = UnityRuntimeServices.GetProperty(dieSound, "audio");
				RuntimeServices.SetProperty(dieAudio, "volume", dieVolume);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(dieSound, "audio", dieAudio), new UnityRuntimeServices.MemberValueTypeChange(cloudedScript, "dieSound", dieSound)});
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(characterClouded.GetComponent<playerScript>(), "dieSound"), "audio"), "Play", new object[0], typeof(MonoBehaviour));
				cloudHasKilled = true;
			}
			// In the last second before a win fade, every character shrinks to zero over 0.5 s.
			if (!(openingCounter <= fadeTime - 1) && !dying)
			{
				for (index = 0; index < charList.Length; ++index)
				{
					character = GameObject.Find(charList[index]);
					iTween.ScaleTo(character, new Hash{{"x", 0}, {"y", 0}, {"time", 0.5f}, {"delay", 0}, {"easeType", "easeInOutBounce"}});
				}
			}
			// The GUI fade-out is started once, 0.3 s before fadeTime.
			if (!(openingCounter <= (fadeTime - 0.3f)) && !fadeStarted)
			{
				UnityRuntimeServices.Invoke(gameObject.GetComponent<GuiController>(), "fadeOut", new object[0], typeof(MonoBehaviour));
				fadeStarted = true;
			}
			// Loads "level" plus resumeLevel; a win has already raised it, so the next level
			// loads, while a death reloads the same one.
			if (!(openingCounter <= fadeTime))
			Application.LoadLevel("level" + PlayerPrefs.GetInt("resumeLevel"));
		}
	}
	
	public virtual void Main ()
	{
		// For each character, the object named after it plus "Target" gets scaleSuccessBox with
		// the character's scale and gravityDirection, and the name "Match" when the character's
		// match flag is set, otherwise the character's own name.
		for (int index = 0; index < charList.Length; ++index)
		{
			GameObject character = GameObject.Find(charList[index]);
			GameObject target = GameObject.Find(charList[index] + "Target");
			string targetName;
			if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(character.GetComponent<playerScript>(), "match")))
			targetName = "Match";
			else
			targetName = charList[index];
			UnityRuntimeServices.Invoke(target.GetComponent<characterTarget>(), "scaleSuccessBox", new object[]{character.transform.localScale[0], character.transform.localScale[1], character.transform.localScale[2], UnityRuntimeServices.GetProperty(character.GetComponent<playerScript>(), "gravityDirection"), targetName}, typeof(MonoBehaviour));
		}
	}
}

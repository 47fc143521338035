/*
 * Runs a vertical menu of boxes as a string-keyed state machine in FixedUpdate. In "born" the
 * boxes rise into view and the focused entry's text appears. In "live" the scroll axis moves focus
 * and the select button acts. "ill" plays a one-shot exit animation, and any later value waits for
 * the chosen box to sink, then loads its scene. Main creates boxes named "item0", "item1" and so
 * on, which FixedUpdate looks up by name, so they must exist before it runs. The PlayerPrefs keys
 * NextLevel, currentChapterStart and currentChapterLength decide which chapter or level entries
 * are locked and how many boxes a level menu has.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class menuController : MonoBehaviour
{

	/// <summary>
	/// With the defaults, the focused box is scale 1 and the others are 0.5, spaced 0.25 apart;
	/// Main uses all three in its layout.
	/// </summary>
	public float menuBoxBig = 1.0f;
	public float menuBoxSmall = 0.5f;
	public float menuBoxGap = 0.25f;
	public GameObject menuBoxPrefab;
	public Color standardColor;
	public Color highlightColor;
	public AudioSource moveSound;
	public AudioSource selectSound;
	public string[] menuNames = new string[2];
	public string[] menuDescriptions = new string[2];
	public Material[] menuIcons = new Material[2];
	public string[] menuSceneToLoad = new string[2];
	/// <summary>
	/// For chapter entry i this array is read at index i-1 for the chapter's first level and at
	/// index i for the next chapter's start, so it needs one element beyond the last chapter used.
	/// </summary>
	public float[] ChapterFirstLevel = new float[2];
	public bool isChapterMenu = false;
	public bool isLevelMenu = false;
	public Material lockedIcon;
	/// <summary>
	/// Index of the focused box; it stays between 0 and menuScale-1.
	/// </summary>
	private int currentMenu = 0;
	private bool midMove = false;
	private float moveStart = 0;
	/// <summary>
	/// Moves through "born", "live", "ill" and then "dead"; any value other than the first three
	/// counts as "dead".
	/// </summary>
	private string menuStage = "born";
	private bool hasStarted = false;
	private bool textStarted = false;
	private int menuScale = 0;
	private GameObject item;

	public virtual void  Awake ()
	{
	    var menuTempNames = new Array();
	    var menuTempDescriptions = new Array();
	    var menuTempIcons = new Array();
	    var menuTempScenes = new Array();
	
	    // With no progress saved (NextLevel 0), a leading "resume" entry is dropped. Entries
	    // 1..n-1 shift down, and the new first entry is renamed "play"/"start game" but keeps the
	    // shifted scene name. The four arrays must be at least as long as menuNames.
	    if (menuNames[0]=="resume" && PlayerPrefs.GetInt("NextLevel")==0)
	    {
	        for (int i = 1; i < menuNames.Length; i++)
	        {
	            menuTempNames.Push(menuNames[i]);
	            menuTempDescriptions.Push(menuDescriptions[i]);
	            menuTempIcons.Push(menuIcons[i]);
	            menuTempScenes.Push(menuSceneToLoad[i]);            
	        }
	        menuTempNames[0] = "play";
	        menuTempDescriptions[0] = "start game";
	        menuNames = (string[])menuTempNames.ToBuiltin(typeof(string));
	        menuDescriptions = (string[])menuTempDescriptions.ToBuiltin(typeof(string));
	        menuIcons = (Material[])menuTempIcons.ToBuiltin(typeof(Material));
	        menuSceneToLoad = (string[])menuTempScenes.ToBuiltin(typeof(string));
	    }
	}
	
	public virtual void  FixedUpdate ()
	{
		if (isLevelMenu)
		{
		 	// Recomputed every tick: a level menu has one box per level in the chapter plus entry
		 	// 0.
		 	menuScale = PlayerPrefs.GetInt ("currentChapterLength") + 1;
		}
		else
		{
		 	menuScale = menuNames.Length;
		}
		int i = 0;
		if (menuStage == "born")
		{
			if (!hasStarted)
			{
				// This runs once. Each box was created at y -10, so adding 10 puts it at its final
				// height, and iTween then animates it in from the given point over 1 second.
				for (i = 0;i<menuScale;i++)
				{
					item = GameObject.Find ("item" + i);
					item.transform.position = new Vector3 (item.transform.position[0],(item.transform.position[1] + 10),item.transform.position[2]);
					iTween.MoveFrom(item,new Vector3 (0,-10,0),1);
				}
				hasStarted = true;
			}
			item = GameObject.Find ("item0");
			// The text appears while item0 is still arriving, once it passes -0.5.
			if (item.transform.position[1] > -0.5f && !textStarted)
			{
				GetComponent<GuiController>().spawnText(menuNames[currentMenu],0,535,385,0,2,true,0,0,"left");
				GetComponent<GuiController>().spawnText(menuDescriptions[currentMenu],1,535,434,0.2f,2,true,0,0,"left");
				textStarted = true;
			}
			// Exact equality: the menu only goes live when item0 sits exactly on its target height
			// of 0.
			if (item.transform.position[1] == 0)
			{
				menuStage = "live";
			}
		}
	
		else if (menuStage == "live")
		{
			float axisMove = Input.GetAxis ("Menu Scroll");
			if (!midMove)
			{
				// Select is handled before scrolling, and the return below skips scrolling and the
				// move finish for this tick.
				if (Input.GetButton ("Menu Select"))
				{
				    if (isLevelMenu)
				    {
				        if (currentMenu>0)
					    {
					        // Entry i maps to level i-1+currentChapterStart, so this is open when
					        // that level is at most NextLevel. Example: start 5 and entry 2 give
					        // level 6; 2+5-2=5 < NextLevel holds once NextLevel is 6 or more.
					        if (currentMenu + PlayerPrefs.GetInt("currentChapterStart") - 2 < PlayerPrefs.GetInt ("NextLevel"))
					        {
						        if (menuSceneToLoad[currentMenu] == "ChapterSelect")
						        {
						            menuStage = "ill";
							        PlayerPrefs.SetInt ("currentChapter",currentMenu-1);
						            PlayerPrefs.SetInt ("currentChapterStart",(int)ChapterFirstLevel[currentMenu-1]);
						            PlayerPrefs.SetInt ("currentChapterLength",(int)(ChapterFirstLevel[currentMenu] - ChapterFirstLevel[currentMenu-1]));
						   	    }
						        else
						        {
						            menuStage = "ill";
							        // The scene name must be "level" followed by an integer, for
							        // example "level6" stores 6; anything else makes int.Parse
							        // throw.
							        PlayerPrefs.SetInt ("resumeLevel",int.Parse(menuSceneToLoad[currentMenu].Replace("level",string.Empty)));
						        }
					        }
					    }
					    else if (menuSceneToLoad[currentMenu] == string.Empty)
					    {}
						else if (menuSceneToLoad[currentMenu] == "exit")
						{
							Application.Quit ();
						}
						else menuStage = "ill";
				    }
				
				    else if (isChapterMenu)
				    {
						if (currentMenu>0)
						{
							// Entry i is open when its chapter's first level is at most NextLevel.
							// Example: ChapterFirstLevel {0,5,12} at entry 2 needs NextLevel of at
							// least 5 and stores length 12-5=7.
							if (ChapterFirstLevel[currentMenu-1] - 1 < PlayerPrefs.GetInt ("NextLevel"))
							{
							    if (menuSceneToLoad[currentMenu] == string.Empty)
							    {}
							    else if (menuSceneToLoad[currentMenu] == "exit")
							    {
								    Application.Quit ();
							    }
							    else
							    {
							        menuStage = "ill";
								    PlayerPrefs.SetInt ("currentChapter",currentMenu-1);
							        PlayerPrefs.SetInt ("currentChapterStart",(int)ChapterFirstLevel[currentMenu-1]);
							        PlayerPrefs.SetInt ("currentChapterLength",(int)(ChapterFirstLevel[currentMenu] - ChapterFirstLevel[currentMenu-1]));
							    }
							}
						}
						else if (menuSceneToLoad[currentMenu] == string.Empty)
						 {}
						else if (menuSceneToLoad[currentMenu] == "exit")
						{
							Application.Quit ();
						}
						else menuStage = "ill";
				    }
					else
					{
						if (menuSceneToLoad[currentMenu] == string.Empty)
						{}
						else if (menuSceneToLoad[currentMenu] == "play")
						{
						    PlayerPrefs.SetInt ("resumeLevel",0); // if an old "resumelevel" is saved, it auto resumes a saved game on any playrequest.
							// The scene name is rewritten in place so that the load step later
							// receives a real scene name.
							menuSceneToLoad[currentMenu] = "level0";
							GetComponent<GuiController>().shouldShowLoadingTexture = true;
							GetComponent<GuiController>().fadeOut();
							menuStage = "ill";
						}
						else if (menuSceneToLoad[currentMenu] == "resume")
						{
							// Example: a resumeLevel of 6 makes the load step open "level6".
							menuSceneToLoad[currentMenu] = "level" + PlayerPrefs.GetInt("resumeLevel");
							GetComponent<GuiController>().shouldShowLoadingTexture = true;
							GetComponent<GuiController>().fadeOut();
							menuStage = "ill";
						}
						else if (menuSceneToLoad[currentMenu] == "exit")
						{
							Application.Quit ();
						}
						else menuStage = "ill";
					}
					return;
				}
				// A negative axis moves focus to the next higher index but never past the last
				// box. The old box, the new box and every other box each get a different menuItem
				// call, and the title text is cleared until the move settles.
				if (axisMove<0 && currentMenu != menuScale-1)
				{
					moveSound.audio.volume = 0.1f;
					moveSound.audio.pitch = 1;
					moveSound.audio.Play();
					for (i = 0;i<menuScale;i++)
					{
						item = GameObject.Find ("item" + i);
						if (i == currentMenu + 1)
						{
							item.GetComponent<menuItem>().IntoFocusUp();
							GetComponent<GuiController>().clearText(0);
						}
						else if (i == currentMenu)
						{
							item.GetComponent<menuItem>().OutOfFocusUp();
						}
						else
						{
							item.GetComponent<menuItem>().offFocusUp();
						}
						
					}
					// While midMove is set, input is ignored; the check below ends it 0.3 seconds
					// after moveStart.
					midMove = true;
					moveStart = Time.time;
					currentMenu = currentMenu + 1;
				}
	            if (axisMove>0 && currentMenu != 0)
				{
					moveSound.audio.volume = 0.1f;
					moveSound.audio.pitch = 2;
					moveSound.audio.Play();
	                for (i = 0;i<menuScale;i++)
		            {
			            item = GameObject.Find ("item" + i);
						if (i == currentMenu - 1)
						{
							item.GetComponent<menuItem>().IntoFocusDown();
							GetComponent<GuiController>().clearText(0);
						}
						else if (i == currentMenu)
						{
							item.GetComponent<menuItem>().OutOfFocusDown();
						}
						else
						{
							item.GetComponent<menuItem>().offFocusDown();
						}
					}
	                midMove = true;
					moveStart = Time.time;
					currentMenu = currentMenu - 1;
	            }
			}
			// Once a move settles, text for the newly focused entry is spawned, with locked
			// entries showing placeholder text instead.
			if (Time.time > moveStart + 0.3f && midMove)
			{
				midMove = false;
	            if (isLevelMenu)
	            {
	                if (currentMenu > 0)
	                {
						GetComponent<GuiController>().spawnText("segment " + currentMenu,0,535,385,0,2,true,0,0,"left");
	                    // This is the same unlock test used on select, so the label always matches
	                    // what selecting would do.
	                    if (currentMenu + PlayerPrefs.GetInt("currentChapterStart") - 2 < PlayerPrefs.GetInt ("NextLevel"))
	                    {
							GetComponent<GuiController>().spawnText("unlocked!",1,535,434,0.2f,2,true,0,0,"left");
						}
						else
						{
							GetComponent<GuiController>().spawnText("locked",1,535,434,0.2f,2,true,0,0,"left");
						}
					}
					else
					{
						GetComponent<GuiController>().spawnText(menuNames[currentMenu],0,535,385,0,2,true,0,0,"left");
						GetComponent<GuiController>().spawnText(menuDescriptions[currentMenu],1,535,434,0.2f,2,true,0,0,"left");
					}
				}
	            else
	            {
	                if (isChapterMenu)
	                {
                        if (currentMenu>0)
                        {
							if (ChapterFirstLevel[currentMenu-1] - 1 < PlayerPrefs.GetInt ("NextLevel"))
							{
								GetComponent<GuiController>().spawnText(menuNames[currentMenu],0,535,385,0,2,true,0,0,"left");
								GetComponent<GuiController>().spawnText(menuDescriptions[currentMenu],1,535,434,0.2f,2,true,0,0,"left");
							}
							else
							{
								GetComponent<GuiController>().spawnText("unknown",0,535,385,0,2,true,0,0,"left");
								GetComponent<GuiController>().spawnText("locked",1,535,434,0.2f,2,true,0,0,"left");
							}
                        }
                        else
                        {
							GetComponent<GuiController>().spawnText(menuNames[currentMenu],0,535,385,0,2,true,0,0,"left");
							GetComponent<GuiController>().spawnText(menuDescriptions[currentMenu],1,535,434,0.2f,2,true,0,0,"left");
                        }
				    }
				    else
				    {
						GetComponent<GuiController>().spawnText(menuNames[currentMenu],0,535,385,0,2,true,0,0,"left");
						GetComponent<GuiController>().spawnText(menuDescriptions[currentMenu],1,535,434,0.2f,2,true,0,0,"left");
				    }
				}
			}
		}
		
		else if (menuStage == "ill")
		{
			// This block runs once, because the stage becomes "dead" at its end.
			selectSound.audio.volume = 0.1f;
			selectSound.audio.pitch = 3;
			selectSound.audio.Play();
			if (isLevelMenu && currentMenu > 0)
 				GetComponent<GuiController>().fadeOut();
	  		GetComponent<GuiController>().clearText(0);
			// Boxes above the chosen one move up 10 and the rest, including the chosen one, move
			// down 10, over 2 seconds.
			for (i = 0;i<menuScale;i++)
			{
				item = GameObject.Find ("item" + i);
				if (i < currentMenu)
				{
					iTween.MoveBy(item,new Vector3 (0,10,0),2);
				}
				else
				{
					iTween.MoveBy(item,new Vector3 (0,-10,0),2);
				}
				
			}
			menuStage = "dead";
		}
		else
		{
			// The scene loads once the chosen box, moving down 10 from near 0 or below, passes y
			// -6.
			item = GameObject.Find ("item" + currentMenu);
			if (item.transform.position[1] < -6)
			{
				Application.LoadLevel(menuSceneToLoad[currentMenu]);
				if (isChapterMenu && currentMenu !=0)
					PlayerPrefs.SetInt ("currentChapter",currentMenu-1);
			}
		}
	}

	public virtual void  Main ()
	{
		// With the defaults, x = (0.5-1)/2 = -0.25 and y -10 starts the big first box below view;
		// the born stage lifts it to 0.
		item = (GameObject)Instantiate(menuBoxPrefab,
    		new Vector3((menuBoxSmall - menuBoxBig) / 2, -10, -0), Quaternion.identity);
		item.transform.localScale = new Vector3(menuBoxBig, menuBoxBig, menuBoxBig);
		item.name = "item0";
		item.renderer.material = menuIcons[0];
		item.renderer.material.color = highlightColor;
		if (isLevelMenu)
		{
			// Level menus build their boxes from PlayerPrefs rather than menuNames. They also
			// write each level's scene name into menuSceneToLoad, which must hold at least
			// currentChapterLength+1 entries.
			for (int i = 1; i < PlayerPrefs.GetInt ("currentChapterLength") + 1; i++)
		    {
		        menuSceneToLoad[i] = "level" + (i - 1 + PlayerPrefs.GetInt ("currentChapterStart"));
		        GameObject menuBox = null;
		        menuBox = (GameObject)Instantiate(menuBoxPrefab,
			        new Vector3(0, -10 - (menuBoxBig - menuBoxSmall)/2 - (menuBoxGap + menuBoxSmall)*i, -0), Quaternion.identity);
		        menuBox.transform.localScale = new Vector3(menuBoxSmall, menuBoxSmall, menuBoxSmall);
		        menuBox.renderer.material = menuIcons[1];
		        // A level past NextLevel gets lockedIcon, using the same test as selection.
		        if (i + PlayerPrefs.GetInt ("currentChapterStart")- 2 < PlayerPrefs.GetInt ("NextLevel"))   {   }
		        else menuBox.renderer.material = lockedIcon;
		        menuBox.renderer.material.color = standardColor;
		        menuBox.name = "item" + i;
	        }
	    }
	    else
	    {
		    for (int i = 1; i < menuNames.Length; i++)
		    {
			    GameObject menuBox = null;
			    menuBox = (GameObject)Instantiate(menuBoxPrefab,
				    new Vector3(0, -10 - (menuBoxBig - menuBoxSmall)/2 - (menuBoxGap + menuBoxSmall)*i, -0), Quaternion.identity);
			    menuBox.transform.localScale = new Vector3(menuBoxSmall, menuBoxSmall, menuBoxSmall);
			    menuBox.renderer.material = menuIcons[i];
			    if (isChapterMenu)
			    {
			        // Chapters whose first level is beyond NextLevel show lockedIcon, using the
			        // same rule as selection.
			        if (ChapterFirstLevel[i-1] - 1 < PlayerPrefs.GetInt ("NextLevel"))
			        {    }
			        else menuBox.renderer.material = lockedIcon;
			    }
			    menuBox.renderer.material.color = standardColor;
			    menuBox.name = "item" + i;
		    }
        }
    }
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class newMenu : MonoBehaviour{
	
	//if true activate pause menu script, else activate main menu script
	public bool isPause = true;
	
	//array of fonts that will be used for the menu (used to change the colour of certain items)
	public GUIStyle[] fonts = new GUIStyle[2];
	
	//background texture
	public Texture backgroundTexture;
	
	//texture used for the selection bar
	public Texture selectionBarTexture;
	
	//texture pointing up or down used to indicate that there are more menu items
	public Texture arrowTexture;
	
	//array of colours that are used randomly or by selection depending on pause or main menu
	public Color[] keyColorList = new Color[8];
	
	//w.i.p. percentage difference between two pause menus (i.e 0.25 -> previous menu item would be 50 pixels higher than current menu item); ranges from 0 to 1
	public float relativePan = 0.50f;
	
	//vertical spacing between menu items
	public float itemSpacing = 50f;
	
	//horizontal offset of text
	public float horizAlign = 1200;
	
	//vertical offset of text
	public float vertAlign = 300;
	
	//array of strings containing names of the menu items
	public string[] menuStrings = new string[2];
	
	//array of corresponding integers; each menu item has an id to determine their function
	public int[] menuIDs = new int[2];
	
	//game object that contains the camera that renders the pause menu
	public GameObject cameraObject;
	
	//game object that plays a tone every time the user scrolls up or down the menu
	public GameObject moveSound;
	
	//game object that plays a tone when the user selects the menu item
	public GameObject selectSound;
	
	//array of integers that tells the script how many levels there are in each chapter
	public int[] chapterLengths = new int[2];
	
	//texture that is used for the nodes in chapter level selection
	public Texture noiseTexture;
	
	//private variables used by the script
	private Color keyColor;
	private bool currentlyPaused;
	private bool popupShown;
	private int currentlySelected;
	private float inputDelay = 0.3f;
	private float lastInputTime;
	private float lastScrollTime;
	private float scrollDelay = 0.2f;
	private float barOffset;
	private float barOffsetX;
	private bool InputAllowed = true;
	private float currentSlider;
	private int currentLevelIcon = 9;
	private Color whiteTrans = Color.white;
	
	//boolean that is used to tell if the user has pressed escape or pause button to activate the pause menu
	private bool exitDown;
	
	//game object that contains the controller script to fade in and out when starting or returning to the game
	private GameObject controllerObject;
	
	
	//puts the menu in the correct position and colour
	public virtual void Awake() {
		// The Controller object's GuiController is used for the fade when resume or main menu is
		// chosen from the pause menu.
		controllerObject=GameObject.Find("Controller");
		
		//if pause menu is active choose the colour 8 in the array
		if (isPause)
			keyColor=keyColorList[7];
		else //else choose a random colour from the first seven in the list
			keyColor=keyColorList[Random.Range(0,7)];
		
		//animate the menu sliding in
		iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "to", 0f, "from", 1600-horizAlign+20, "time", 0.8f, "onupdate", "BarScrollPosition", "easetype", "easeInOutQuad"));
		
		//color all menu items except the highlighted item
		for (int j = 0; j < fonts.Length-2; j++)
			fonts[j].normal.textColor = keyColor;
			
		//make the highlighted text white
		fonts[1].normal.textColor = Color.white;
	}
	
	/// <summary>
	/// A new menuSelection coroutine is started every frame while input is allowed. Repeats are
	/// held back by exitDown and the lastInputTime and lastScrollTime delays, not by the coroutine
	/// itself.
	/// </summary>
	public virtual void Update() {
		//start reading for input
		if (InputAllowed)
		StartCoroutine(menuSelection());
	}
	
	//activates pause menu
	public virtual void launchPopUp() {
		
		//pause the game
		currentlyPaused=true;
		// Gameplay stops at timeScale 0. The menu tweens pass ignoretimescale and the delays use
		// realtimeSinceStartup, so the menu keeps working.
		Time.timeScale=0;
	}
	
	//de-activates the pause menu
	public virtual void exitPopUp() {
		
		//un-pause the game
		Time.timeScale=1;
		currentlyPaused=false;
	}
	
	//waits for user input to navigate the menu
	public virtual IEnumerator menuSelection() {
		
		//pressed the pause button or esc
		if (isPause && Input.GetButton("Pause")) {
			
			//store as exitDown so that the program does not register a hold as mulitiple button presses
			if (!exitDown) {
				
				//enter bool contains that a button has already been pressed
				exitDown=true;
				
				//if pause menu is activated and the pause menu has been shown 
				if (popupShown==true) {
					
					//un-pause the game
					AudioListener.pause=false;
					popupShown=false;
					
					//hide the pause menu
					exitPopUp();
				} else { //else pause the game and show the menu
					
					//pause the game
					AudioListener.pause=true;
					popupShown=true;
					
					//show the pause menu
					launchPopUp();
				}
			}
		} else //enable the pause menu to be activated again
			exitDown=false;
		
		//if this is the pause menu and it is currently paused or it is not a pause menu do the following
		if ((isPause && currentlyPaused) || !isPause) {
			
			//determines the direction that the menu is going to move
			int direction = 0;
			
			//determines the direction relative to the current level icon that the user can change when in leve reselection
			int lDirection = 0;
			
			//use the raw axis when the game is paused so that input can still be read
			if (Time.timeScale==0) {
				// GetAxis smoothing runs on scaled time and would stay frozen at timeScale 0, so
				// the raw axis is read while paused. The cast to int truncates partial axis values
				// to 0, so a scroll only registers at a full press.
				direction=(int)Input.GetAxisRaw("Menu Scroll");
				lDirection=(int)Input.GetAxisRaw("Movement");
			} else {//else accept input normally if the game is not paused
				direction=(int)Input.GetAxis("Menu Scroll");
				lDirection=(int)Input.GetAxis("Movement");
			}
			
			print(direction);
			
			//if up or w button is pressed and the input delay is expired
			if (direction<0 && (Time.realtimeSinceStartup>lastInputTime+inputDelay)) {
				
				//check if the item below the current item has any items, else don't do anything
				if (currentlySelected<menuStrings.Length-1) {
					
					//play a sound to indicate scroll down
					moveSound.audio.pitch=1;
					moveSound.audio.Play();
					
					//increment which menu item is currently selcted
					currentlySelected++;
					
					//change the offset of the bar to be higher and animate back down to its original place
					barOffset=-1;
					// The tween lasts inputDelay-0.1 (0.2s with the default 0.3s delay), so the
					// bar settles before the next scroll is accepted.
					iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "from", -1f, "to", 0f, "time", inputDelay-0.1f, "onupdate", "changeBarPosition", "easetype", "easeInOutQuad"));
					
					//tells the script when the input was last pressed
					lastInputTime=Time.realtimeSinceStartup;
					
					//if this is  a chapter level selection, set the current level node to the first and use for reselection
					if (menuIDs[currentlySelected]>9 && menuIDs[currentlySelected]<20)
						currentLevelIcon=chapterLengths[menuIDs[currentlySelected]-10]-1;
				}
			}
			
			//if down or s button is pressed and input delay is expired
			if (direction>0 && (Time.realtimeSinceStartup>lastInputTime+inputDelay)) {
				
				//check if the item above the current item has any items, else don't do anything
				if (currentlySelected>0) {
					
					//play a sound to indicate scroll up
					moveSound.audio.pitch=2;
					moveSound.audio.Play();
					
					//decrement which menu item is currently selcted
					currentlySelected--;
					
					//change the offset of the bar to be higher and animate back down to its original place
					barOffset=1;
					iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "from", 1f, "to", 0f, "time", inputDelay-0.1f, "onupdate", "changeBarPosition", "easetype", "easeInOutQuad"));
					
					//tells the script when the input was last pressed
					lastInputTime=Time.realtimeSinceStartup;
					
					//if this is a chapter level selection, set the current level node to the first and use for reselection
					if (menuIDs[currentlySelected]>9 && menuIDs[currentlySelected]<20)
						currentLevelIcon=chapterLengths[menuIDs[currentlySelected]-10]-1;
				}
			}
			
			//if a button on a chapter has been unlocked
			if (menuIDs[currentlySelected]>9 && menuIDs[currentlySelected]<20 && PlayerPrefs.GetInt("NextLevel")>=(menuIDs[currentlySelected]-10)*10) {
				
				//store the horizontal axis in lDirection2
				float lDirection2=Input.GetAxis("Movement");
				
				//if the axis is positive and the scroll delay is expired 
				if (lDirection2>0 && Time.realtimeSinceStartup>lastScrollTime+scrollDelay) {
					if (currentLevelIcon>0) {
						print(currentLevelIcon);
						// Level icons run in reverse: icon chapterLength-1 is the chapter's first
						// level, and decrementing moves to a later level. The move is allowed only
						// while the target stays unlocked, or when the whole chapter is passed.
						// Example: chapter start 10, NextLevel 13: the icon must be above 9-3=6,
						// so it can reach 6, which is level 10+9-6=13.
						if (currentLevelIcon > 9-(PlayerPrefs.GetInt("NextLevel") - (menuIDs[currentlySelected]-10)*10) || (menuIDs[currentlySelected]+1-10)*10 < PlayerPrefs.GetInt("NextLevel")) {
							
							moveSound.audio.pitch=0.5f;
							moveSound.audio.Play();
							currentLevelIcon--;
							lastScrollTime=Time.realtimeSinceStartup;
						}
					}
				}
				
				//if the axis is negative and the scroll delay is expired 
				if (lDirection2<0 && Time.realtimeSinceStartup>lastScrollTime+scrollDelay) {
					if (currentLevelIcon<chapterLengths[menuIDs[currentlySelected]-10]-1) {
						moveSound.audio.pitch=0.5f;
						moveSound.audio.Play();
						currentLevelIcon++;
						lastScrollTime=Time.realtimeSinceStartup;
					}	
				}
			}
			
			//if the selected menu icon is the volume, sfx volume or music volume control menu
			if (menuIDs[currentlySelected]==7 || menuIDs[currentlySelected]==8 || menuIDs[currentlySelected]==9) {
				
				//if the direction is left or a and the delay has expired
				if (lDirection<0 && Time.realtimeSinceStartup>lastScrollTime+scrollDelay) {
					
					//if the value is greater than 0
					if (currentSlider > 0) {
						
						//play a sound
						moveSound.audio.pitch=0.5f;
						moveSound.audio.Play();
						
						//update the value of the slider
						currentSlider -= 0.1f;
						
						//if changing volume, update the player preferences option
						if (menuIDs[currentlySelected]==7) {
							// currentSlider holds 1 minus the stored volume, so raising the
							// preference by 0.1 moves the slider down by 0.1. The slider is then
							// recomputed from the preference, so the subtraction above it does not
							// carry over.
							PlayerPrefs.SetFloat("VOVolume", PlayerPrefs.GetFloat("VOVolume") + 0.1f);
							currentSlider=1-PlayerPrefs.GetFloat("VOVolume");
						} else if (menuIDs[currentlySelected]==8) {
							PlayerPrefs.SetFloat("FXVolume", PlayerPrefs.GetFloat("FXVolume") + 0.1f);
							currentSlider=1-PlayerPrefs.GetFloat("FXVolume");
						} else if (menuIDs[currentlySelected]==9) {
							PlayerPrefs.SetFloat("MusicVolume", PlayerPrefs.GetFloat("MusicVolume") + 0.1f);
							currentSlider=1-PlayerPrefs.GetFloat("MusicVolume");
						}
						
						//update the last time the input was received to run the delay function
						lastScrollTime=Time.realtimeSinceStartup;
					}
				}
				
				//if the direction is right or d and the delay has expired
				if (lDirection>0 && Time.realtimeSinceStartup>lastScrollTime+scrollDelay) {
					
					//if the value is less than 1
					if (currentSlider < 1) {
						
						//play a sound
						moveSound.audio.pitch=0.5f;
						moveSound.audio.Play();
						
						//if editing volume, update the player preferences option
						if (menuIDs[currentlySelected]==7) {
							// Mirror of the left case: lowering the preference raises
							// currentSlider, which is again read back from the preference.
							PlayerPrefs.SetFloat("VOVolume", PlayerPrefs.GetFloat("VOVolume") - 0.1f);
							currentSlider=1-PlayerPrefs.GetFloat("VOVolume");
						} else if (menuIDs[currentlySelected]==8) {
							PlayerPrefs.SetFloat("FXVolume", PlayerPrefs.GetFloat("FXVolume") - 0.1f);
							currentSlider=1-PlayerPrefs.GetFloat("FXVolume");
						} else if (menuIDs[currentlySelected]==9) {
							PlayerPrefs.SetFloat("MusicVolume", PlayerPrefs.GetFloat("MusicVolume") - 0.1f);
							currentSlider=1-PlayerPrefs.GetFloat("MusicVolume");
						}
						
						//update the last time the input was received to run the delay function
						lastScrollTime=Time.realtimeSinceStartup;
					}
				}
			}
			//if enter or x button is pressed
			if (Input.GetButton("Menu Select")) {
				
				//play sound that enforces selection
				selectSound.audio.pitch=3;
				
				//if this is the resume button in the pause menu
				if (menuIDs[currentlySelected]==0) {
					selectSound.audio.Play();
					// Turning input off stops Update from starting further coroutines, so a held
					// select button cannot fire the same action again during the slide-out.
					InputAllowed=false;
					
					//animate the menu sliding out
					iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "from", 0f, "to", 1600-horizAlign+20, "time", 0.6f, "onupdate", "BarScrollPosition", "easetype", "easeInOutQuad"));
					// WaitForSeconds counts scaled time, so with timeScale at 0.00001 the 0.000006
					// wait below lasts about 0.6 real seconds (0.000006 / 0.00001). That matches
					// the slide-out tween, which ignores timescale. The timescale has to be set
					// before the yield for this to hold.
					Time.timeScale=0.00001f;
					
					//fade out
					if (isPause)
						controllerObject.GetComponent<GuiController>().fadeOut();
					
					//wait for sound to play and give it time to fade out
					yield return new WaitForSeconds(0.000006f);
					
					//unpause the game
					Time.timeScale=1;
					AudioListener.pause=false;
					
					//load the last loaded level (this insures that if the user enters a level from the specific level selection the correct level is re-loaded)
					Application.LoadLevel("level"+PlayerPrefs.GetInt("resumeLevel"));
				}
				
				//if this menu is the 'new game' button
				if (menuIDs[currentlySelected]==1) {
					selectSound.audio.Play();
					InputAllowed=false;
					
					//set the re-enter level to 0 in case a chapter had selected the re-enter level to prevent an error
					PlayerPrefs.SetInt("resumeLevel",0);
					
					//slide the menu out
					iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "from", 0f, "to", 1600-horizAlign+20, "time", 0.6f, "onupdate", "BarScrollPosition", "easetype", "easeInOutQuad"));
					// The wait matches the 0.6s slide-out so the scene changes after the menu has
					// left the screen.
					yield return new WaitForSeconds(0.6f);
					
					//load level 0
					Application.LoadLevel("level0");
				}
			
				//if this button is the 'level select' button
				if (menuIDs[currentlySelected]==2) {
					selectSound.audio.Play();
					InputAllowed=false;
					
					//slide menu out
					iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "from", 0f, "to", 1600-horizAlign+20, "time", 0.6f, "onupdate", "BarScrollPosition", "easetype", "easeInOutQuad"));
					yield return new WaitForSeconds(0.6f);
					
					//load level selection
					Application.LoadLevel("newMenuLevelSelect");
				}
				
				//if the button is the 'options' button
				if (menuIDs[currentlySelected]==3) {
					selectSound.audio.Play();
					InputAllowed=false;
					
					//slide menu out
					iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "from", 0f, "to", 1600-horizAlign+20, "time", 0.6f, "onupdate", "BarScrollPosition", "easetype", "easeInOutQuad"));
					yield return new WaitForSeconds(0.6f);
					
					//load options menu
					Application.LoadLevel("newMenuOptions");
				}
				
				//if the button is the 'credits' button
				if (menuIDs[currentlySelected]==4) {
					selectSound.audio.Play();
					InputAllowed=false;
					
					//slide the menu out
					iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "from", 0f, "to", 1600-horizAlign+20, "time", 0.6f, "onupdate", "BarScrollPosition", "easetype", "easeInOutQuad"));
					yield return new WaitForSeconds(0.6f);
					
					//load credits menu
					Application.LoadLevel("newMenuCredits");
				}
				
				//if the button is the 'exit' button
				if (menuIDs[currentlySelected]==5) {
					selectSound.audio.Play();
					InputAllowed=false;
					
					//slide the menu out
					iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "from", 0f, "to", 1600-horizAlign+20, "time", 0.6f, "onupdate", "BarScrollPosition", "easetype", "easeInOutQuad"));
					yield return new WaitForSeconds(0.6f);
					
					//exit the game
					Application.Quit();
				}
				
				//if the button is the 'main menu' button (pause menu only)
				if (menuIDs[currentlySelected]==6) {
					selectSound.audio.Play();
					InputAllowed=false;
					
					//animate the menu sliding out
					iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "from", 0f, "to", 1600-horizAlign+20, "time", 0.6f, "onupdate", "BarScrollPosition", "easetype", "easeInOutQuad"));
					Time.timeScale=0.00001f;
					
					//fade out
					if (isPause)
						controllerObject.GetComponent<GuiController>().fadeOut();	
					
					//wait for sound to play and give it time to fade out
					yield return new WaitForSeconds(0.000006f);
					
					//unpause the game
					Time.timeScale=1;
					AudioListener.pause=false;
					
					//load main menu
					Application.LoadLevel("newMenu");
				}
				
				//if this button is a chapter and is unlocked
				if (menuIDs[currentlySelected]>9 && menuIDs[currentlySelected]<20 && PlayerPrefs.GetInt("NextLevel")>=(menuIDs[currentlySelected]-10)*10) {
					selectSound.audio.Play();
					InputAllowed=false;
					
					//set the local value of the current selection to be able to reselect this level when entering the game
					PlayerPrefs.SetInt("resumeLevel",(int)((menuIDs[currentlySelected]-10)*10+(chapterLengths[menuIDs[currentlySelected]-10]-1-Mathf.Round(currentLevelIcon))));
					
					//animate the menu sliding out
					iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "from", 0f, "to", 1600-horizAlign+20, "time", 0.6f, "onupdate", "BarScrollPosition", "easetype", "easeInOutQuad"));
					yield return new WaitForSeconds(0.6f);
					
					//load the correct level.
					Application.LoadLevel("level"+((menuIDs[currentlySelected]-10)*10+(chapterLengths[menuIDs[currentlySelected]-10]-1-Mathf.Round(currentLevelIcon))));
				}
				
				//if the button is a back button for the pause menu
				if (menuIDs[currentlySelected]==20) {
					
					//un pause the game
					AudioListener.pause=false;
					// Clearing popupShown keeps the next Pause press opening the menu instead of
					// trying to close it.
					popupShown=false;
					exitPopUp();
				}
			}
		}
		//wait for a frame to prevent infinite loop
		yield return null;
	}
	
	//draws the items in the menus
	public virtual void OnGUI() {
	
		//if this the pause menu and the game is paused or this is the main menu
		if ((isPause && currentlyPaused) || !isPause) {
			
			//sets the matrix of the gui to fit diferent screen resolutions
			GUI.matrix = Matrix4x4.TRS(new Vector3(cameraObject.camera.rect.x*Screen.width, cameraObject.camera.rect.y*Screen.height, 0), Quaternion.identity, new Vector3(Screen.width*cameraObject.camera.rect.width / 1600f, Screen.height*cameraObject.camera.rect.height / 800f, 1));
			
			//if this is the pause menu draw a black transparent box beneath the menu text
			if (isPause) {
				Color guiColor = GUI.color;
				guiColor.a=0.85f;
				GUI.color = guiColor;
				GUI.depth=-2;
				GUI.DrawTexture(new Rect(790, 300, 810, 440), backgroundTexture, ScaleMode.StretchToFill, true);
			} else { //draw the main menu background
				GUI.depth=2;
				GUI.DrawTexture(new Rect(0, 0, 1600, 800), backgroundTexture, ScaleMode.StretchToFill, true);	
			}
			
			//makes sure the highlight bar is the correct colour
			GUI.color=keyColor;
			
			//draw the highlight bar with the offset and the position 
			GUI.DrawTexture(new Rect(horizAlign-20+barOffsetX,vertAlign-itemSpacing/2+(1-relativePan)*(currentlySelected*itemSpacing+barOffset*itemSpacing),1600+barOffsetX-(horizAlign-20),itemSpacing), selectionBarTexture, ScaleMode.StretchToFill, true);
			
			//if this menu item is a chapter and has been unlocked draw a shorter bar next to text with slightly higher opacity to show show how many levels are in each chapter
			if (menuIDs[currentlySelected]>9 && menuIDs[currentlySelected]<20 && PlayerPrefs.GetInt("NextLevel")>= (menuIDs[currentlySelected]-10)*10) {
				// fonts[3] is used for the level label and fonts[2] for the volume label, so fonts
				// needs at least four styles. Awake colours every style except the last two.
				GUI.DrawTexture(new Rect(horizAlign-20+barOffsetX-itemSpacing*chapterLengths[menuIDs[currentlySelected]-10],vertAlign-itemSpacing/2+(1-relativePan)*(currentlySelected*itemSpacing+barOffset*itemSpacing),itemSpacing*chapterLengths[menuIDs[currentlySelected]-10],itemSpacing), selectionBarTexture, ScaleMode.StretchToFill, true);
				//draw the level from the array of the current level of the highlighted chapter
				GUI.Label(new Rect(horizAlign-20+barOffsetX-itemSpacing*chapterLengths[menuIDs[currentlySelected]-10], vertAlign-120+(1-relativePan)*(currentlySelected*itemSpacing+barOffset*itemSpacing), 150, 100), ((menuIDs[currentlySelected]-10)+"."+(chapterLengths[menuIDs[currentlySelected]-10]-Mathf.Round(currentLevelIcon))), fonts[3]);	
			}
			
			//if the menu item is the volume, sfx volume or music volume controls
			if (menuIDs[currentlySelected]==7 ||  menuIDs[currentlySelected]==8 ||  menuIDs[currentlySelected]==9) {
				
				//draw a bar underneath the texts as a guide for the position of the slider
				GUI.DrawTexture(new Rect(horizAlign-20+barOffsetX-170,vertAlign-1+(1-relativePan)*(currentlySelected*itemSpacing+barOffset*itemSpacing),150,2), selectionBarTexture, ScaleMode.StretchToFill, true);
				//draw the slider that moves across the bar based on the current level of volume
				GUI.DrawTexture(new Rect(horizAlign-20+barOffsetX-170+currentSlider*130,vertAlign-10+(1-relativePan)*(currentlySelected*itemSpacing+barOffset*itemSpacing),20,20), selectionBarTexture, ScaleMode.StretchToFill, true);
				
				//set the current level of the slider using the player preferences
				if (menuIDs[currentlySelected]==7)
					currentSlider=1-PlayerPrefs.GetFloat("VOVolume");
				else if (menuIDs[currentlySelected]==8)
					currentSlider=1-PlayerPrefs.GetFloat("FXVolume");
				else if (menuIDs[currentlySelected]==9)
					currentSlider=1-PlayerPrefs.GetFloat("MusicVolume");
					
				//draw the current value of the slider accross from the highlight menu item
				GUI.Label(new Rect(horizAlign-20+barOffsetX-170, vertAlign-60+(1-relativePan)*(currentlySelected*itemSpacing+barOffset*itemSpacing), 150, 100), Mathf.Round(currentSlider*100)+"%", fonts[2]);
			}
			
			//if this is not the first menu item draw an up arrow icon to indicate the fact that there are more menu items
			if (currentlySelected>0)
				GUI.DrawTexture(new Rect(1500+barOffsetX,vertAlign-5-itemSpacing/2+(1-relativePan)*(currentlySelected*itemSpacing+barOffset*itemSpacing),20,-20), arrowTexture, ScaleMode.StretchToFill, true);
			//if this is not the last menu item draw a down arrow icon to indicate the fact that there are more menu items
			if (currentlySelected<menuStrings.Length-1)
				GUI.DrawTexture(new Rect(1500+barOffsetX,vertAlign+itemSpacing/2+5+(1-relativePan)*(currentlySelected*itemSpacing+barOffset*itemSpacing),20,20), arrowTexture, ScaleMode.StretchToFill, true);
			
			//make sure the fonts are white and can be changed
			GUI.color=Color.white;
			
			//draw all the menu items
			for (int j = 0; j < menuStrings.Length; j++) {
				
				//if menu item is a chapter that the user has not unlocked, show it as locked
				if (menuIDs[j]>9 && menuIDs[j]<20 && PlayerPrefs.GetInt("NextLevel")<(menuIDs[j]-10)*10) {
					//if this is the current item and the delay has finished display a larger whiter text
					if (j==currentlySelected && !(Time.realtimeSinceStartup <= lastInputTime+inputDelay/2))
						GUI.Label(new Rect(horizAlign+barOffsetX,vertAlign-100+j*itemSpacing-relativePan*(currentlySelected*itemSpacing-(-barOffset*itemSpacing)),1600,200), "--LOCKED--", fonts[1]);
					else //else display the larger darker text
						GUI.Label(new Rect(horizAlign+barOffsetX,vertAlign-100+j*itemSpacing-relativePan*(currentlySelected*itemSpacing-(-barOffset*itemSpacing)),1600,200), "--LOCKED--", fonts[0]);
				} else { //else display the text normally
					//if this is the current item and the delay has finished display a larger whiter text
					if (j==currentlySelected && !(Time.realtimeSinceStartup <= lastInputTime+inputDelay/2))
						GUI.Label(new Rect(horizAlign+barOffsetX,vertAlign-100+j*itemSpacing-relativePan*(currentlySelected*itemSpacing-(-barOffset*itemSpacing)),1600,200), menuStrings[j], fonts[1]);
					else //else display the larger darker text
						GUI.Label(new Rect(horizAlign+barOffsetX,vertAlign-100+j*itemSpacing-relativePan*(currentlySelected*itemSpacing-(-barOffset*itemSpacing)),1600,200), menuStrings[j], fonts[0]);
				}
			}
			
			//if this is a chapter; draw the level indicator
			if (menuIDs[currentlySelected]>9 && menuIDs[currentlySelected]<20) {
				for (int j2 = 0; j2 < chapterLengths[menuIDs[currentlySelected]-10]; j2++) {
					
					//if this level has been passed make the graphic brighter
					if ((j2>8-(PlayerPrefs.GetInt("NextLevel") - (menuIDs[currentlySelected]-10)*10)) || ((menuIDs[currentlySelected]+1-10)*10)<PlayerPrefs.GetInt("NextLevel"))
						GUI.color=Color.white;
					else //else make the new level less opaque
						GUI.color=whiteTrans;
						
					//if this is the current level, make the node thicker so that it stands out from the others
					if (j2==currentLevelIcon) {
						GUI.DrawTexture(new Rect(horizAlign-20+barOffsetX-itemSpacing*0.2f-itemSpacing*(j2+0.5f), vertAlign-itemSpacing/4+(1-relativePan)*(currentlySelected*itemSpacing+barOffset*itemSpacing), itemSpacing/2, itemSpacing/2), selectionBarTexture, ScaleMode.StretchToFill, true);
					} else //else draw the thinner node
						GUI.DrawTexture(new Rect(horizAlign-20+barOffsetX-itemSpacing*(j2+0.5f), vertAlign-itemSpacing/10+(1-relativePan)*(currentlySelected*itemSpacing+barOffset*itemSpacing), itemSpacing/5, itemSpacing/5), selectionBarTexture, ScaleMode.StretchToFill, true);
				}
			}
		}
	}
	
	//changes the offset of the menu items in either x or y
	public virtual void changeBarPosition(object i) {
		// iTween passes the tweened float boxed as an object, hence the cast.
		barOffset=(float)i;
	}
	
	//changes the offset of the menu for an animation in and out
	public virtual void BarScrollPosition(object i) {
		barOffsetX=(float)i;
	}
	
	//gui start
	public virtual void Main() {
		// Locked chapter nodes are drawn with this 0.3 alpha.
		whiteTrans.a=0.3f;
	}
}

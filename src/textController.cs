using UnityEngine;

public class textController : MonoBehaviour {
	// A standard textController.cs holds all the resources for displaying text in the game. The text is effectively stored here in a series of arrays,
	// this is so that all text display relevant variables are centralized in one big class and the programmer can easily feed it new material.
	// The declaration of all the variables also must happen here so no assumptions are necessary in the future as far as variable names and functions.
	public GUIStyle[] fonts = new GUIStyle[2]; // Fonts must be placed in the textController variables explorer as well as in the textController.js 
	// Extended Info: Unity currently does not support font variability within one textbox at the moment because the 'text' variable expects a string and not a GUIContent.
	// This makes color variations, bold, italics and other effects not possible for the time being.

	public float optimalSubtitleWidth = 600; // This variable describes what the subtitle boxes should target for their optimal width.
	public float optimalSubtitleTop = 100; // This variable describes targeted distance of subtitles to the top of the screen.
	public float minimumSubtitleWidth = 300; // This variable provides a minimum horizontal constraint on the subtitle boxes.
	public Texture whiteFill; // Simple white rendering for indications of remaining subtitle duration.

	private GameObject cameraObject; // standardGameCamera object.
	
	private float subtitleWidth = 600; // This is internatl data representing the currenlty measured size of the textbox based on input from the optimalSubtitleWidth variable but where the minimumSubtitleWidth cannot be exceeded.
	private float currentSubtitleTop = 100; // This is internal data representing the currently measured distance of the subtitle box from the top of the screen.

	private float levelNumberFade = 1; // Intro text fade.

	void Awake () {
		cameraObject = GameObject.Find("standardGameCamera");
	}

	void Update () {
		
	}
	
	void OnGUI () {
		// Note: OnGUI is called by Unity every frame. This function displays all text in the game.
		
		GUI.depth = 10;
		
		// Viewport point of the bottom-right corner of the active character, taken as position
		// plus half of localScale in x and minus half in y. charCurrentNo counts from 1, so it is
		// reduced by one to index charList.
		Vector3 viewPos = cameraObject.camera.WorldToViewportPoint( new Vector3( GameObject.Find( (string)GetComponent<gameController>().charList[GetComponent<gameController>().charCurrentNo - 1] ).transform.position.x + 0.5f * GameObject.Find( (string)GetComponent<gameController>().charList[GetComponent<gameController>().charCurrentNo - 1] ).transform.localScale.x, GameObject.Find( (string)GetComponent<gameController>().charList[GetComponent<gameController>().charCurrentNo - 1] ).transform.position.y - 0.5f * GameObject.Find( (string)GetComponent<gameController>().charList[GetComponent<gameController>().charCurrentNo - 1] ).transform.localScale.y, 0 ) );
		
		// Moves the GUI origin to that point in screen pixels, with y flipped because GUI counts
		// down from the top, and scales so the layout can be written in a 1600 by 800 space inside
		// the camera rect.
		GUI.matrix = Matrix4x4.TRS( new Vector3 ( cameraObject.camera.rect.x * Screen.width + Screen.width * cameraObject.camera.rect.width * viewPos[0], cameraObject.camera.rect.y * Screen.height + Screen.height * cameraObject.camera.rect.height * (1 - viewPos[1]), 0 ), Quaternion.identity, new Vector3( Screen.width * cameraObject.camera.rect.width / 1600, Screen.height * cameraObject.camera.rect.height / 800, 1 ) );
		
		// Turns the GUI with the camera's z rotation about the same origin, so the text stays
		// attached to the character while the camera tilts.
		GUIUtility.RotateAroundPivot( cameraObject.transform.eulerAngles.z, new Vector2( cameraObject.camera.rect.x * Screen.width + Screen.width * cameraObject.camera.rect.width * viewPos[0], cameraObject.camera.rect.y * Screen.height + Screen.height * cameraObject.camera.rect.height * (1 - viewPos[1]) ) );
		
		// Display main title screen if apposite.
		if( GetComponent<gameController>().playState == "Starting" ) {
			// Drawn with a zero-sized rect, so where the text lands depends on the alignment and
			// clipping of the style in fonts[0].
			GUI.Label (new Rect (0, 75, 0, 0), GetComponent<gameController>().titleText, fonts[0]);
		}
		else if( levelNumberFade > 0 ) {
			// The title fades out over about five seconds once play starts, and it never fades
			// back in.
			levelNumberFade -= Time.deltaTime / 5;
			
			Color fadeColor = GUI.color;
			fadeColor.a = levelNumberFade;
			GUI.color = fadeColor;
			GUI.Label (new Rect (0, 75, 0, 0), GetComponent<gameController>().titleText, fonts[0]);
		}
		
		// The alpha is reset here, otherwise the fading title alpha would carry over to the help
		// text and the subtitles.
		Color opaqueColor = GUI.color;
		opaqueColor.a = 1;
		GUI.color = opaqueColor;
		
		// Display help text if apposite.
		if( GetComponent<gameController>().helpText != string.Empty ) {
			string text = (string)( GetComponent<gameController>().helpText );
			GUIContent helpContent = new GUIContent( text );
			// fonts is created with only two entries, so index 2 exists only if the array is made
			// larger in the inspector.
			Vector2 helpSize = fonts[2].CalcSize( helpContent );
			GUI.Label( new Rect( 0, 40, helpSize.x, helpSize.y ), text, fonts[2] );
		}
		
		// Important note: Apparently GUI.Label does not return the size of the textbox, which makes it hard to draw objects around it.
		// What we will have to do is use the Label function to calculate the size of all text and store it in a variable and then to reuse that variable
		// when we need it to scale and position things.

		// Display subtitles.
		if( GetComponent<GuiController>().subtitleQueueList.length > 0 ) {
			// Determines how wide subtitle text boxes are.
			if( ( 1600 * viewPos[0] ) - 80 < optimalSubtitleWidth ) {
				// 1600 * viewPos[0] is the room to the left of the character in the 1600-wide
				// layout, less an 80 margin. At viewPos[0] = 0.25 that gives 320, which lies
				// between 300 and 600, so the width becomes 320.
				if ( (1600 * viewPos[0] ) - 80 < minimumSubtitleWidth ) {
					subtitleWidth = minimumSubtitleWidth;
				}
				else {
					subtitleWidth = ( 1600 * viewPos[0] ) - 80 ;
				}
			}
			else {
				subtitleWidth = optimalSubtitleWidth;
			}
			
			// Takes a measurement of the subtitle box height given the subtitle text and the subtitle box width.
			string subtitleText = (string)( GetComponent<GuiController>().subtitleQueueList[0] );
			GUIContent subtitleContent = new GUIContent( subtitleText );
			// Height is measured at the chosen width, so longer text wraps onto more lines inside
			// a narrower box.
			float subtitleHeight = fonts[1].CalcHeight( subtitleContent, subtitleWidth );
			
			// Determines how high the subtitle boxes should be placed.
			currentSubtitleTop = optimalSubtitleTop;
			
			// This checks whether the box, placed optimalSubtitleTop above the character, would
			// come closer to the top edge than half that distance.
			if ( ( 800 * viewPos[1] ) - currentSubtitleTop - subtitleHeight < optimalSubtitleTop / 2 ) {
				// Moves the box down by the shortfall. With viewPos[1] = 0.2 the room is 160; with
				// height 80 and top 100, 160 - 100 - 80 = -20, so the top becomes 50 - 20 = 30.
				currentSubtitleTop = (optimalSubtitleTop / 2) + ( ( 800 * viewPos[1] ) - currentSubtitleTop - subtitleHeight ) ; // Made the scale too big so that people couldn't see the text, we need minimum value so that the text panel does not vector off the screen
				// A lower limit of 20 keeps a very tall box from being pushed past that line.
				if ( currentSubtitleTop < 20 ) {
					currentSubtitleTop = 20;
				}
			}
			
			// Determines the transparency of the box based on the subtitle timer.
			Color subtitleColor = GUI.color;
			// The timer is used straight as alpha, so the box fades out during its last second.
			subtitleColor.a = GetComponent<GuiController>().subtitleTimer;
			GUI.color = subtitleColor;
			
			// During the first second, alpha is set from the time elapsed since the start, so the
			// box fades in.
			if( GetComponent<GuiController>().subtitleTimer > GetComponent<GuiController>().currentSubtitleDuration - 1 ){
				Color endingColor = GUI.color;
				endingColor.a = GetComponent<GuiController>().currentSubtitleDuration - GetComponent<GuiController>().subtitleTimer;
				GUI.color = endingColor;
			}
			else if ( GUI.color.a > 1 ) {
				// Between the fades the timer is more than 1, and alpha is held at 1 there.
				Color clampedColor = GUI.color;
				clampedColor.a = 1;
				GUI.color = clampedColor;
			}
			
			// Temporary texture-based subtitle height visualization.
			GUI.DrawTexture( new Rect( 0, currentSubtitleTop, 2, subtitleHeight ), whiteFill );
			// The label is drawn to the left of the origin and ends 10 units before the white bar.
			GUI.Label (new Rect (0 - subtitleWidth - 10, currentSubtitleTop, subtitleWidth, subtitleHeight), subtitleText, fonts[1]);
		}
	}
}

/*
 * Scrolls pairs of role and name labels upward across a 1600 by 800 virtual GUI space.
 */
using UnityEngine;

public class newCredits : MonoBehaviour {
	
	public float creditSpacing = 10;
	public int startingY = 700;
	public int centerLine=640;
	public int creditGutter=10;
	public int scrollSpeed=-20;
	public int creditLife=8;
	public int creditRoleFont=1;
	public int creditNameFont;
	
	public GameObject cameraObject;
	public GUIStyle[] fonts = new GUIStyle[2];
	public string[] creditRole = new string[2];
	public string[] creditName = new string[2];
	private float timeDelay;
	private int nextCredit;
	
	public virtual void Awake (){
		}
	
	public virtual void OnGUI (){
		timeDelay += Time.deltaTime;
		// Maps the virtual space onto the camera's viewport rectangle, so the layout numbers below
		// are in virtual units.
		GUI.matrix = Matrix4x4.TRS(new Vector3(cameraObject.camera.rect.x*Screen.width, cameraObject.camera.rect.y*Screen.height,0),Quaternion.identity, new Vector3(Screen.width*cameraObject.camera.rect.width/1600, Screen.height*cameraObject.camera.rect.height/800, 1));
		for(int i=0; i <creditRole.Length;i++){
			// A credit is drawn only while its y is strictly between -100 and startingY. With
			// startingY 700 and speed -20, credit 0 sits at 700 and is skipped at time 0, then
			// shows at 680 one second later.
			if((startingY+i*creditSpacing)+(timeDelay*scrollSpeed)<= -100 || (startingY+i*creditSpacing)+(timeDelay*scrollSpeed)>= startingY){
				continue;
			}
			GUI.Label(new Rect(0, (startingY+i*creditSpacing)+(timeDelay*scrollSpeed),centerLine-creditGutter/2, 200),creditRole[i],fonts[creditRoleFont]);
			// creditName is indexed with creditRole's index, so it needs at least as many entries.
			GUI.Label(new Rect(centerLine+creditGutter/2, (startingY+i*creditSpacing)+(timeDelay*scrollSpeed),1600-centerLine-creditGutter/2, 200),creditName[i],fonts[creditNameFont]);      
		}
		
	}
	
	public virtual void Main (){
	}
}

/*
 * Trigger volume that sets a Player-tagged collider's zoomSize to this zone's value on entry, and
 * back to the camera's defaultCamSize on exit; Awake finds that camera by name.
 */
using UnityEngine;

[System.Serializable]
public class cameraZone : MonoBehaviour {
	public int zoomSize = 4;
	private GameObject cam;
	public virtual void Update () {
	}
	
	public virtual void Awake () {
		cam = GameObject.Find("standardGameCamera");
		
	}

	public virtual void OnTriggerEnter(Collider other){

		if(other.CompareTag ("Player")){
			other.GetComponent<playerScript>().zoomSize = zoomSize;
		}
	}
	
	public virtual void OnTriggerExit(Collider other){
		
		if(other.CompareTag ("Player")){
			other.GetComponent<playerScript>().zoomSize = cam.GetComponent<gameCamera>().defaultCamSize;
		}
	}
}

/*
 * A switch that fires once when its target enters: it plays a sound, then flattens switchObject to
 * zero height and fades it to black over 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class switchTrigger : MonoBehaviour
{
	public GameObject switchObject;
	public string characterTarget = "All";
	public GameObject switchAudio;
	private bool dead;
	public void Awake ()
	{
		if (characterTarget == "All")
			return;
		var characterCheck = GameObject.Find (characterTarget);
		// A "Light" target keeps its material color; a named character tints the switch with its
		// characterColor.
		if (characterTarget == "Light")
			return;
		switchObject.renderer.material.color = characterCheck.GetComponent<playerScript>().characterColor;
	}
	public void OnTriggerEnter (Collider other)
	{
		if (dead == false) {
			if (!(other.CompareTag ("Player"))) {
				// Non-players pass only when the target is Light and the collider is a LightBox.
				if ((!((characterTarget == "Light") && (other.CompareTag ("LightBox"))))) {
					return;
				}
			}
			if (((other.name == characterTarget) || ((characterTarget == "All") || ((characterTarget == "Light") && (other.CompareTag ("LightBox")))))) {
				switchAudio.audio.Play ();
				iTween.ScaleTo (switchObject, new Vector3 (switchObject.transform.localScale [0], 0, switchObject.transform.localScale [2]), 0.3f);
				iTween.ColorTo (switchObject, new Hashtable {{"r", 0}, {"g", 0}, {"b", 0}, {"time", 0.3f}});
				dead = true;
			}
		}
	}
}

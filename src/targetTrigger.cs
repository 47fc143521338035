/*
 * Tracks whether the matching character stands on this target and keeps the controller's
 * charsLocated count in step. A player matches when its name equals charName, or when charName is
 * "Match" and its match flag is set. Entry during the Gameplay state counts it, inflates the
 * parent's characterTarget and lights the player up; exit reverses this, but only for counted
 * characters.
 */
using UnityEngine;

[System.Serializable]
public class targetTrigger : MonoBehaviour
{
	public string charName = string.Empty;
	private GameObject targetCharacter;
	/// <summary>
	/// Holds one entry per counted entry event; each exit removes one, so entries and exits pair
	/// up.
	/// </summary>
	private System.Collections.Generic.List<GameObject> countedCharacters = new System.Collections.Generic.List<GameObject>();
	public void OnTriggerEnter (Collider other)
	{
		if (!(other.CompareTag ("Player")))
			return;
		if (((other.name == charName) || ((charName == "Match") && (other.GetComponent<playerScript>().match == true)))) {
			var gameController = GameObject.Find ("Controller");
			// Counting happens only in the Gameplay state.
			if (gameController.GetComponent<gameController>().playState == "Gameplay") {
				var characterSocket = transform.parent;
				targetCharacter = other.gameObject;
				countedCharacters.Add(targetCharacter);
				characterSocket.GetComponent<characterTarget>().inflate();
				targetCharacter.GetComponent<playerScript>().lightUp();
				gameController.GetComponent<gameController>().charsLocated = (gameController.GetComponent<gameController>().charsLocated + 1);
			}
		}
	}
	public void OnTriggerStay (Collider other)
	{
		if (!(other.CompareTag ("Player")))
			return;
		// Relights the player on every physics step it stays, with no state check.
		if (((other.name == charName) || ((charName == "Match") && (other.GetComponent<playerScript>().match == true))))
			other.GetComponent<playerScript>().lightUp();
	}
	public void OnTriggerExit (Collider other)
	{
		if (!(other.CompareTag ("Player")))
			return;
		// Only a character counted on entry can uncount itself, so other players leaving do not
		// decrement.
		if ((countedCharacters.Remove(other.gameObject))) {
			if (((other.name == charName) || ((charName == "Match") && (other.GetComponent<playerScript>().match == true)))) {
				var gameController = GameObject.Find ("Controller");
				if (gameController.GetComponent<gameController>().playState == "Gameplay") {
					var characterSocket = transform.parent;
					targetCharacter = other.gameObject;
					characterSocket.GetComponent<characterTarget>().deflate();
					targetCharacter.GetComponent<playerScript>().darkDown();
					// This decrement mirrors the increment made on entry.
					gameController.GetComponent<gameController>().charsLocated = (gameController.GetComponent<gameController>().charsLocated - 1);
				}
			}
		}
	}
	public void Update ()
	{
	}
}

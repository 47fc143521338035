/*
 * Awake tints the renderer's material with the inspector-chosen colorSelection.
 */
using UnityEngine;

[System.Serializable]
public class scriptedColor : MonoBehaviour {

	public Color colorSelection;
	public virtual void Awake () {
		renderer.material.color=colorSelection;
	}
	
}

/*
 * Scrolls the main texture with elapsed time, vertically at scrollSpeed and horizontally at half
 * that, giving a diagonal drift.
 */
using UnityEngine;

[System.Serializable]
public class rainScript : MonoBehaviour {
	public float scrollSpeed=1;
public virtual void Update () {
		var offset = Time.time * scrollSpeed;
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(offset/2, offset));
	}
}

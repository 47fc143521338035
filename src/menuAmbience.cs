/*
 * Keeps this object across scene loads and unpauses audio; DestroyThis removes it.
 */
using UnityEngine;

[System.Serializable]
public class menuAmbience : MonoBehaviour
{
	public void DestroyThis ()
	{
		Object.Destroy(gameObject);
	}
	public void Update ()
	{
	}
	public void Main ()
	{
		DontDestroyOnLoad (transform.gameObject);
		AudioListener.pause = false;
	}
}

/*
 * On Awake, keeps this object across scene loads and loads splashLogos.
 */
using UnityEngine;

[System.Serializable]
public class menuBackground : MonoBehaviour
{
	public void Awake ()
	{
		DontDestroyOnLoad (transform.gameObject);
		loadNext ();
	}
	public void loadNext ()
	{
		Application.LoadLevel ("splashLogos");
	}
}

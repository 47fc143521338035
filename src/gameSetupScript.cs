/*
 * Writes default preferences: level count 100 and master volume 0.
 */
using UnityEngine;

[System.Serializable]
public class gameSetupScript : MonoBehaviour
{
	public void Update ()
	{
	}
	public void Main ()
	{
		PlayerPrefs.SetInt("levelCount",100);	
		PlayerPrefs.SetFloat("masterVolume", 0);	
	}
}

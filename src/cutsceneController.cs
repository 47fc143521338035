using UnityEngine;

// Handles loading the next level after a certain
// amount of time.

[System.Serializable]
public class cutsceneController : MonoBehaviour
{
	/// <summary>
	/// Scene name passed to Application.LoadLevel, so it must match a level included in the build.
	/// </summary>
	public string levelToLoad = "NewMenuCredits";
	public float cutsceneDuration = 15.0f;
	private float timeSinceStart = 0.0f;
	
	public virtual void Update()
	{
		timeSinceStart += Time.deltaTime;
		// Strict comparison, so the load happens on the first frame after the full duration has
		// passed.
		if(timeSinceStart > (cutsceneDuration))
		  Application.LoadLevel(levelToLoad);
	}
}

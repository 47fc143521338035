/*
 * Shows logo textures in turn, each fading in, holding and fading out, then loads the newMenu
 * scene. FixedUpdate advances the timing and the alpha in the shared color field, and OnGUI draws
 * the current logo with that color. logoDuration and logoSize are indexed like logos, so each
 * needs at least as many entries.
 */
using UnityEngine;

[System.Serializable]
public class LogoProgression : MonoBehaviour
{
	public Texture[] logos = new Texture[2];
	public float[] logoDuration = new float[2];
	public float[] logoSize = new float[2];
	public GameObject cameraObject;
	public float growSpeed = 10f;
	private int currentLogo;
	private Color color = Color.white;
	/// <summary>
	/// Starts negative so nothing shows for the first two seconds.
	/// </summary>
	private float timeDelay = -2f;
	private bool logoShowing;
	public void FixedUpdate ()
	{
		timeDelay = (timeDelay +Time.deltaTime);
		if (!(timeDelay <= 0) && currentLogo < logos.Length)
			logoShowing = true;
		if (logoShowing) {
			timeDelay = (timeDelay +Time.deltaTime);
			color.a = (color.a +(Time.deltaTime *2));
			if (!(color.a <= 1))
				color.a = 1;
			if (!(timeDelay <= logoDuration [currentLogo])) {
				// After the +2 per second above, the net change here is -2 per second, so fading
				// out from 1 takes about half a second.
				color.a = (color.a -(Time.deltaTime *4));
				if (!(color.a >= 0)) {
					color.a = 0;
					timeDelay = 0;
					currentLogo = (currentLogo +1);
					if (currentLogo >((logos.Length -1))) {
						Application.LoadLevel ("newMenu");
						logoShowing = false;
					}
				}
			}
		}
	}
	public void OnGUI ()
	{
		GUI.color = color;
		GUI.matrix = Matrix4x4.TRS ((new Vector3((cameraObject.camera.rect.x *(Screen.width *1)), (cameraObject.camera.rect.y *(Screen.height *1)), 0)), Quaternion.identity, (new Vector3((((Screen.width *1) *cameraObject.camera.rect.width) /1600), (((Screen.height *1) *cameraObject.camera.rect.height) /800), 1)));
		if (logoShowing)
			GUI.DrawTexture (new Rect((800 -(logoSize [currentLogo] /2)), (400 -(logoSize [currentLogo] /2)), logoSize [currentLogo], logoSize [currentLogo]), logos [currentLogo], ScaleMode.ScaleToFit, true, 0);
	}
	public void Main ()
	{
		color.a = 0;
		AudioListener.volume = (1 -  PlayerPrefs.GetFloat("masterVolume"));
	}
}

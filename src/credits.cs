/*
 * Spawns scrolling credit lines through GuiController, one role/name pair every creditSpawnRate
 * seconds until creditRole runs out; creditName must be at least as long.
 */
using UnityEngine;

[System.Serializable]
public class credits : MonoBehaviour
{
	public float creditSpawnRate = 10f;
	public int startingY = 700;
	public int centerLine = 640;
	public int creditGutter = 10;
	public int scrollSpeed = -20;
	public int creditLife = 8;
	public int creditRoleFont = 1;
	public int creditNameFont;
	public string[] creditRole = new string[2];
	public string[] creditName = new string[2];
	private float timeDelay;
	private int nextCredit;
	public void Awake ()
	{
	}
	public void Update ()
	{
		timeDelay = (timeDelay +Time.deltaTime);
		if (!(timeDelay <= creditSpawnRate)) {
			if (nextCredit < creditRole.Length) {
				if ((creditRole [nextCredit] == string.Empty)) {
				} else {
					// The role is right-aligned just left of centerLine and the name left-aligned
					// just right of it; with centerLine 640 and gutter 10 they sit at 635 and 645,
					// with the role 8 higher.
					GetComponent<GuiController>().spawnText (creditRole [nextCredit], creditRoleFont, (centerLine -(creditGutter /2)), (startingY -8), 0, creditLife, false, 0, scrollSpeed, "right");
				}
				if ((creditName [nextCredit] == string.Empty)) {
				} else {
					GetComponent<GuiController>().spawnText (creditName [nextCredit], creditNameFont, (centerLine +(creditGutter /2)), startingY, 0.2f, creditLife, false, 0, scrollSpeed, "left");
				}
				timeDelay = 0;
				nextCredit = (nextCredit +1);
			}
		}
	}
}

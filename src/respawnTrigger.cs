/*
 * Turns a trigger volume into a checkpoint. Main hides the volume's own renderer, covers it with
 * 4-unit tiles plus corner markers, and keeps the tiles in planeArray. When the Player enters, it
 * plays the shared "change" sound, stores the volume's XY as the player's respawn location and
 * makes every tile pop. Tiles exist only after Main has run, so the pop loop finds nothing before
 * then.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class respawnTrigger : MonoBehaviour
{
	public GameObject TriggerPlane;

	public GameObject TriggerCornerPlane;

	private object TriggerArt;

	private UnityScript.Lang.Array planeArray;

	private GameObject changeSound;

	public respawnTrigger()
	{
		planeArray = new UnityScript.Lang.Array();
	}

	public virtual void Awake()
	{
		changeSound = GameObject.Find("change");
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("Player"))
		{
			return;
		}
		changeSound.audio.Play();
		RuntimeServices.SetProperty(other.GetComponent(typeof(playerScript)), "respawnLocation", new Vector2(transform.position[0], transform.position[1]));
		int index = 0;
		while (index < planeArray.length)
		{
			UnityRuntimeServices.Invoke(typeof(iTween), "Stop", new object[1] { planeArray[index] }, typeof(MonoBehaviour));
			MonoBehaviour.print(RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(planeArray[index], "transform"), "localScale", new object[] { 0 }));
			GameObject plane = (GameObject)RuntimeServices.Coerce(planeArray[index], typeof(GameObject));
			Hashtable args = new Hashtable();
			// Tiles were made 4 units wide before parenting, so their local scale here is 1 /
			// (scale / 4); 1.5 times that pops them to 6 units. With a width of 8, local x goes
			// from 0.5 to 0.75 and back 0.25 s later.
			args.Add("x", 1.5f / (transform.localScale[0] / 4));
			args.Add("y", 1.5f / (transform.localScale[1] / 4));
			args.Add("time", 0.2f);
			args.Add("delay", 0);
			args.Add("easeType", "easeInOutQuad");
			iTween.ScaleTo(plane, args);
			Hashtable args2 = new Hashtable();
			args2.Add("x", 1 / (transform.localScale[0] / 4));
			args2.Add("y", 1 / (transform.localScale[1] / 4));
			args2.Add("time", 0.2f);
			args2.Add("delay", 0.25f);
			args2.Add("easeType", "easeInOutQuad");
			iTween.ScaleTo(plane, args2);
			index++;
		}
	}

	public virtual void Main()
	{
		renderer.enabled = false;
		int column = 0;
		// Columns and rows run while the index is below size / 4, so a width of 10 gives 2.5 and
		// three columns, the last overhanging the edge.
		while (column < transform.localScale[0] / 4)
		{
			int row = 0;
			while (row < transform.localScale[1] / 4)
			{
				for (int i = 0; i < 2; i++)
				{
					for (int j = 0; j < 2; j++)
					{
						// Four corner markers per cell, 2 units either side of its centre on each
						// axis, at z 9.
						GameObject corner = (GameObject)UnityEngine.Object.Instantiate(TriggerCornerPlane, new Vector3(transform.position[0] - (transform.localScale[0] / 2) + 2 + column * 4 + 2 * (i * 2 - 1), transform.position[1] - (transform.localScale[1] / 2) + 2 + row * 4 + 2 * (j * 2 - 1), 9f), Quaternion.identity);
						corner.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
						corner.transform.parent = transform;
					}
				}
				GameObject tile = (GameObject)UnityEngine.Object.Instantiate(TriggerPlane, new Vector3(transform.position[0] - (transform.localScale[0] / 2) + 2 + column * 4, transform.position[1] - (transform.localScale[1] / 2) + 2 + row * 4, 5.5f), Quaternion.identity);
				tile.transform.localScale = new Vector3(4f, 4f, 1f);
				tile.transform.parent = transform;
				planeArray.Push(tile);
				row++;
			}
			column++;
		}
	}
}

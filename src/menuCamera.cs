using UnityEngine;

[System.Serializable]
public class menuCamera : MonoBehaviour {

	// Update is called once per frame
	public virtual void Update () {
	
	}
}

using UnityEngine;

/// <summary>
/// The class name differs from the file name. Unity requires the two to match for a MonoBehaviour
/// to attach.
/// </summary>
[System.Serializable]
public class menuCamera : MonoBehaviour {

	// Update is called once per frame
	public virtual void Update () {
	
	}
}

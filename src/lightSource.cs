/*
 * Marker component holding one isDynamic flag; its gizmo hook draws nothing.
 */
using UnityEngine;

[System.Serializable]
public class lightSource : MonoBehaviour {
	
	public bool isDynamic;


public virtual void OnDrawGizmos () {
}


}

/*
 * warpToShape moves the mesh's first four vertices to the given corners and recalculates bounds;
 * each argument must hold a boxed Vector3 or the cast throws.
 */
using UnityEngine;

[System.Serializable]
public class shadow : MonoBehaviour {


public virtual void warpToShape(object corner1, object corner2, object corner3, object corner4) {
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = mesh.vertices;

		vertices[0] = (Vector3)corner1;
		vertices[1] = (Vector3)corner2;
		vertices[2] = (Vector3)corner3;
		vertices[3] = (Vector3)corner4;
	
		mesh.vertices = vertices;
		mesh.RecalculateBounds();
}
}

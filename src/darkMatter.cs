using UnityEngine;

public class darkMatter : MonoBehaviour {
	// This script destroys its gameObject as soon as the script starts.
	
	void Update () {
		
	}
	
	/// <summary>
	/// Main is a UnityScript entry point and is not a C# Unity message.
	/// </summary>
	void Main () {
		Destroy( gameObject );
	}
}

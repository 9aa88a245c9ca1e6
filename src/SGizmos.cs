using UnityEngine;

public class SGizmos : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Editor-only marker drawn at this object's position; it has no effect at runtime.
	/// </summary>
	void OnDrawGizmos() {
		Gizmos.DrawIcon (transform.position , "SkPic//Li_Dis.png");
	}
}

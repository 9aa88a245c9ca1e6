/*
 * Scrolls its object left at 60 units per second unless the "Role" SkaterControl is in PAUSE, and
 * destroys the object once it passes EndPos. SetEndPos must be called before the first Update.
 */
using UnityEngine;

public class Ride : MonoBehaviour {

	private GameObject EndPos;
	private SkaterControl SkaterScript;
	private float mVx = -60.0f;

	// Use this for initialization
	void Start () {
		GameObject temp = GameObject.Find ("Role");
		SkaterScript = (SkaterControl)temp.GetComponent (typeof(SkaterControl));
	}
	
	// Update is called once per frame
	void Update () {

		if (SkaterScript.getState () != SkaterControl.RoleState.PAUSE) {

			transform.Translate (Time.deltaTime * mVx, 0, 0);
				}

		if (transform.position.x < EndPos.transform.position.x) {
			DestroyObject (this.gameObject);
		}
	}

	public void SetEndPos(GameObject EPos)
	{
		EndPos = EPos;
	}
}

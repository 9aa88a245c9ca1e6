/*
 * When a collider whose name contains "Role" enters the trigger object named Trig1, a PreRide copy
 * is created under the ObMan object. Start finds ObMan and the main camera by name. DealCollider
 * filters on both names, and DealTrig1 then checks where the trigger stands on x.
 */
using System;
using UnityEngine;

public class Trigger : MonoBehaviour
{
	public GameObject PreRide;

	public GameObject StartPos;

	public GameObject EndPos;

	private GameObject camera;

	private GameObject mPreParent;

	private SkaterCamera CameraScript;

	private float coltime;

	private void Start()
	{
		this.mPreParent = GameObject.Find("ObMan");
		this.camera = GameObject.Find("Main Camera");
		this.CameraScript = (SkaterCamera)this.camera.GetComponent(typeof(SkaterCamera));
		this.coltime = Time.time;
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider obj)
	{
		this.DealCollider(obj, base.gameObject);
	}

	public void DealCollider(Collider obj, GameObject go)
	{
		if (obj.gameObject.name.IndexOf("Role") >= 0 && go.name == "Trig1")
		{
			this.DealTrig1(obj, go);
		}
	}

	private void DealTrig1(Collider obj, GameObject go)
	{
		// Both bounds are exclusive, so a trigger at exactly x 19500 or 39000 spawns nothing.
		if (go.transform.position.x > 19500f && go.transform.position.x < 39000f)
		{
			GameObject ride = UnityEngine.Object.Instantiate(this.PreRide) as GameObject;
			ride.transform.position = new Vector3(ride.transform.position.x, ride.transform.position.y, ride.transform.position.z);
			// Setting the parent keeps the clone's world position.
			ride.transform.parent = this.mPreParent.transform;
		}
	}
}

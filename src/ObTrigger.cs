/*
 * Spawns a PreRide copy at StartPos whenever an object whose name contains "Role" enters, gives
 * its Ride script EndPos, and parents it under ObMan.
 */
using UnityEngine;

public class ObTrigger : MonoBehaviour{
	public GameObject PreRide;
	public GameObject StartPos;
	public GameObject EndPos;
	private float     coltime=-1;
	void Start(){
		coltime = Time.time;
	}
	void Update(){
	
	}
	void OnTriggerEnter(Collider obj){		// 碰撞进入检测
		if(obj.gameObject.name.IndexOf("Role")>=0){
			// coltime is set in Start, so spawns wait one second after load and between triggers.
			if(Time.time - coltime > 1.0f){
				GameObject ride=Instantiate(PreRide) as GameObject;
				ride.transform.position= new Vector3(StartPos.transform.position.x,
					StartPos.transform.position.y,
					StartPos.transform.position.z);
				Ride RideScript=(Ride)ride.GetComponent(typeof(Ride));
				RideScript.SetEndPos(EndPos);
				GameObject _obMan=GameObject.Find("ObMan");
				ride.transform.parent = _obMan.transform;
				coltime = Time.time;
			}
		}
	}
}

/*
 * Stamps Time.time at Start or on SetCollTime so GetCollTime can read it; EatOver destroys the
 * object.
 */
using UnityEngine;

public class Coin : MonoBehaviour{
	private	GameObject	camera;  
	private	float		mZ;
	private	bool		bover=false;
	private float       coltime=-1;
	void Start(){
		coltime = Time.time;
	}
	void Update(){

	}
	public void SetCollTime(){
		coltime = Time.time;
	}
	public float GetCollTime(){
		return coltime;	
	}
	void EatOver(){
		Destroy (gameObject);	
	}
}

/*
 * Awake gives the WheelCollider on this object a fixed motor torque of 10000.
 */
using UnityEngine;

public class Wheel : MonoBehaviour
{
	public void Awake()
	{
		WheelCollider wheelCollider = (WheelCollider)base.GetComponent(typeof(WheelCollider));
		wheelCollider.motorTorque = 10000f;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}

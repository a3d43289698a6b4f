/*
 * Drives a computer car by giving its front wheels a fixed motor torque, with drag that grows with
 * speed, and destroys it on hitting a dead obstacle.
 */
using UnityEngine;

public class computerCars : MonoBehaviour {
	public WheelCollider FrontLeftWheel, FrontRightWheel;
	public float EngineTorque = 600.0f;
	public float MaxEngineRPM = 3000.0f;
	public float MinEngineRPM = 1000.0f;
	public float[] GearRatio;
	public int CurrentGear;
	private float EngineRPM;
	public float inputTorque = 1;

	private Vector3 thisCOM ;
	// Use this for initialization
	void Start () {
	thisCOM = rigidbody.centerOfMass;
	// Lowering the centre of mass to y = -1 makes the body harder to tip over.
	thisCOM.y = -1.0f;
	rigidbody.centerOfMass = thisCOM;	
	}
	
	// Update is called once per frame
	void Update () {
	rigidbody.drag =  rigidbody.velocity.magnitude / 250;
	FrontLeftWheel.motorTorque = 0.3f*inputTorque;
	FrontRightWheel.motorTorque = 0.3f*inputTorque;
	}
	
	void OnCollisionEnter(Collision obj){
	if(obj.gameObject.CompareTag("deadObj")){
	Destroy(gameObject);
	}
}
	
}

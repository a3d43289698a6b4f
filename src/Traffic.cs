/*
 * Moves a traffic vehicle forward each frame until it is hit, then reacts to the kind of hit.
 * Touching the player throws it up with force and torque. A missile hides it, spawns smoke, raises
 * saved counters and destroys it after three seconds. Fire hits are absorbed by a counter before
 * the same hiding happens.
 */
using UnityEngine;
using EasyRoads3D;

public class Traffic : MonoBehaviour {
	private Vector3 myPos;
	private float speed = 5.0f;
	private int currentLine;
	private bool changeLine = false;
	private float lineTimeOut = 10.0f;
	public GameObject smoke;
	private bool hitted = false;
	private int bonus = 10;
	private int bullet = 3;

	void Start () {
		// Speed is stored in z so Translate moves the vehicle forward in local space at speed
		// units per second.
		myPos.z = speed;
	}
	void LateUpdate () {
	if(!hitted){
	transform.Translate(myPos * Time.deltaTime);
	}
	}
	void OnCollisionEnter(Collision col){
	if(col.gameObject.CompareTag("Player")){
	rigidbody.useGravity = false;
	rigidbody.freezeRotation = false;
	rigidbody.AddForce(new Vector3(0,1000,5000));
	rigidbody.AddTorque(Vector3.right * 3000);
	Destroy(gameObject,3);
	// Once set, LateUpdate stops translating the vehicle, leaving its motion to the forces above.
	hitted = true;
	}
	}

	void OnTriggerEnter(Collider col){
	if(col.collider.tag == "missile")
	{
		Destroy(col.gameObject);
		if(gameObject.CompareTag("amb")){
			if(PlayerPrefs.GetInt("currentLevel") == 11){
				PlayerPrefs.SetInt("destroyAmb",PlayerPrefs.GetInt("destroyAmb")+1);
			}
		}
		audio.Play();
		GameObject dupSmoke = Instantiate(smoke,transform.position,Quaternion.identity) as GameObject;
		Destroy(dupSmoke,3);
		if(PlayerPrefs.GetInt("currentLevel")==4){
			PlayerPrefs.SetInt("destroyWithMissile",PlayerPrefs.GetInt("destroyWithMissile")+1);
		}
		PlayerPrefs.SetInt("destroySingleRace",PlayerPrefs.GetInt("destroySingleRace")+1);
		gameObject.collider.enabled = false;
		gameObject.renderer.enabled = false;
		gameObject.GetComponentInChildren<Renderer>().enabled = false;
		Destroy(gameObject,3);
	}
	if(col.collider.tag == "fire")
	{
	
		// bullet starts at 3: three fire hits take it to 0, and the fourth hides and destroys the
		// vehicle.
		if(bullet<1)
		{
			audio.Play();
			gameObject.collider.enabled = false;
			gameObject.renderer.enabled = false;
			gameObject.GetComponentInChildren<Renderer>().enabled = false;
			Destroy(gameObject,3);
			
		GameObject dupSmoke = Instantiate(smoke,transform.position,Quaternion.identity) as GameObject;
		Destroy(dupSmoke,3);
		}
		else{
			Destroy(col.gameObject);
			bullet --;
			}
	
	}
	}
}

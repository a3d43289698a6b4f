/*
 * Tracks the player car's damage and pickups and ends the run when the car dies. Trigger contacts
 * grant a shield, a lap, full health, a coin or a missile. Collisions with traffic, police or dead
 * obstacles start the minus coroutine, which either subtracts damage or, once carDead is set, runs
 * the death sequence. Damage and flags are static so other scripts can read them, and Start resets
 * them for each run.
 */
using UnityEngine;
using System.Collections;

public class carCollision : MonoBehaviour {
	
	public GameObject explosion;
	public AudioClip explosionSnd;
	public bool sleepVelocity ;
	private Vector3 thisPos;
	
	public static int mode;
	static public float carDamage = 30;
	public static bool shield;
	public static bool carDead;
	
	// Use this for initialization
	void Start () {
	thisPos = transform.position;
	mode = PlayerPrefs.GetInt("mode");
	sleepVelocity = false;
	// Damage starts at 140 and each minus call subtracts 28, so five hits reach 0; LateUpdate's
	// below-5 check then marks the car dead.
	carDamage = 140;
	carDead = false;
	gameManager.pause = false;
	Time.timeScale = 1;
	}
	
	void Update(){
	if(sleepVelocity){
	Player.dead = true;
	}
	}
void OnTriggerEnter(Collider obj){
	if(obj.collider.tag == "shield"){
	Player.shield = true;
	shield = true;
	Destroy(obj.gameObject);
	}
	if(obj.gameObject.name == "changeLap"){
		gameManager.lapNum++;
		}
	if(obj.gameObject.CompareTag("heart")){
		carDamage = 140;
		Destroy(obj.gameObject);
		
		}
	if(obj.gameObject.CompareTag("coin")){
	if(!AudioListener.pause)
		obj.gameObject.audio.Play();
		obj.gameObject.GetComponentInChildren<Renderer>().renderer.enabled = false;
		Destroy(obj.gameObject,2);
		gameManager.coins++;
		}
	if(obj.collider.tag == "missileBonus"){
	
		(GameObject.Find("misile").GetComponent("missile_fire") as missile_fire).gotMissile();
		Destroy(obj.gameObject);
		}
	}
	
	void LateUpdate(){
	// Only modes 0 and 2 kill the car through damage; in other modes only police contact sets
	// carDead.
	if(mode == 2 || mode == 0){
	if(carDamage < 5 && carDead == false){
	carDead = true;
	StartCoroutine("minus");
		}
		}
		
		
	}
	void OnCollisionEnter(Collision obj){
	if(obj.gameObject.tag == "traffics" || obj.gameObject.CompareTag("amb")){
	if(shield == false){
		if(mode == 0 || mode == 2)
			{
			StartCoroutine("minus");
			}
		}
	if(PlayerPrefs.GetInt("currentLevel")==2 && PlayerPrefs.GetInt("mode") != 1)
	{
		PlayerPrefs.SetInt("6thAch",PlayerPrefs.GetInt("6thAch") + 1);
	}	
		}
	if(obj.gameObject.CompareTag("police")){
	carDamage = 0;
	carDead = true;
	StartCoroutine("minus");
	}
	if(obj.gameObject.CompareTag("deadObj")){
	if(shield == false){
		StartCoroutine("minus");
		}
	// Nudges the car 0.3 units toward x = 0 after hitting a dead obstacle; at exactly x = 0 it
	// stays in place.
	if(transform.position.x>0){
	thisPos = transform.position;
	thisPos.x -= 0.3f;
	transform.position = thisPos;
	}else if(transform.position.x<0){
	thisPos = transform.position;
	thisPos.x += 0.3f;
	transform.position = thisPos;
	}
	}
	}
	/// <summary>
	/// Does not wait when carDead is false or the death sequence has begun, and only subtracts 28;
	/// else it plays the explosion, waits four seconds, saves the results and loads the end screen.
	/// </summary>
	IEnumerator minus() {
	if(carDead && !sleepVelocity){	
		audio.clip = explosionSnd;
		if(!audio.isPlaying && !AudioListener.pause)
		audio.Play();
		sleepVelocity = true;
		Instantiate(explosion,transform.position, Quaternion.identity);
		yield return new WaitForSeconds(4);
		PlayerPrefs.SetInt("timerM",gameManager.timerM);	
		PlayerPrefs.SetInt("timerS",gameManager.timerS);	
		PlayerPrefs.SetInt("score",gameManager.score);	
		// The bonus is five per full hundred points, e.g. a score of 250 gives 2 * 5 = 10.
		PlayerPrefs.SetInt("bonus",(gameManager.score/100)*5);	
		PlayerPrefs.SetInt("coins",gameManager.coins);	
		Application.LoadLevel("endGame");
		}
	carDamage -= 28;
	}

void OnGUI(){
}
}

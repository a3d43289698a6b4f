/*
 * Spawns missile prefabs while fire is set and shots remain, one per interval of more than 0.1 s.
 * Fire comes from the on-screen joystick on Android and from the M key elsewhere. totalMissile
 * holds the "missile" count read at the last refill, and the static shooted counts shots since
 * then. When shots run out, showWin pauses time and opens a window that buys 10 missiles for 100
 * coins or leaves for the offers.
 */
using UnityEngine;

public class missile_fire : MonoBehaviour
{
	public GameObject bullet;
	public GameObject b;
	public Transform smoke;
	public float speed;
	public bool fire;
	
	/// <summary>
	/// Found lazily in Update, because it is only looked up while still null.
	/// </summary>
	Transform spawn;
	public int destroyTime;
	public float timeToFire;
	public Joystick shootPad;
	
	public int totalMissile;
	
	public static int gottedMissiles;
	public static int shooted;
	
	public static bool showWin;
	
	Rect windowRect = new Rect (Screen.width / 2 - 200, Screen.height / 2 - 200, 400, 200);
	
	public GUIStyle closeStyle;
	public GUIStyle buyStyle;
	public GUIStyle winStyle;
	public string hd;
	
	public bool isEarning;
	public Texture server;
	
	void Start ()
	{
		totalMissile = PlayerPrefs.GetInt ("missile");
		PlayerPrefs.SetInt ("missileFire", 0);
		shooted = 0;
	}
	
	
	public void gotMissile ()
	{
		gottedMissiles = 1;
		PlayerPrefs.SetInt ("missile", PlayerPrefs.GetInt ("missile") + gottedMissiles);
		totalMissile = PlayerPrefs.GetInt ("missile");
		shooted = 0;
		audio.Play ();
	}
	
	void Update ()
	{
		if (spawn == null) {
			spawn = GameObject.Find ("spawnPos").transform;
		}
		
		// timeToFire grows only while firing with ammo left. With frames of 0.05 s, a shot comes
		// every third frame.
		if (fire && totalMissile > shooted) {
			if (timeToFire > .1f) {
				
				shooted++;
				
				b = Instantiate (bullet, spawn.position, Quaternion.identity)as GameObject;
				if (!audio.isPlaying) {
					audio.Play ();
				}
				// The "missileFire" tally counts only shots on level 5.
				if (PlayerPrefs.GetInt ("currentLevel") == 5) {
					PlayerPrefs.SetInt ("missileFire", PlayerPrefs.GetInt ("missileFire") + 1);
				}
				b.rigidbody.AddForce (Vector3.forward * speed);
				timeToFire = 0;
				
				PlayerPrefs.SetInt ("missile", PlayerPrefs.GetInt ("missile") - 1);
				
				Destroy (b, destroyTime);
			} else {
				timeToFire += Time.deltaTime;
			}
		}
		
		if (Application.platform == RuntimePlatform.Android) {
			if (shootPad.IsFingerDown ()) {
				
				
				if(shooted>=totalMissile)
				{
					showWin=true;	
				}else{
				fire = true;
				
				}
			}
			if (!shootPad.IsFingerDown ()) {
				fire = false;
			}
			
		}else{
			if(Input.GetKeyDown(KeyCode.M))
			{
				if(shooted>=totalMissile)
				{
					showWin=true;	
				}else{
				fire = true;	
				}
				
			}
			if(Input.GetKeyUp(KeyCode.M))
			{
			fire=false;	
				
			}
		}
		
		if (isEarning) {
			// This is true in the last 2 s of each 6 s cycle, so points are polled every frame
			// then. For example, Time.time 10 gives 10 % 6 = 4.
			if (Time.time % 6 >= 4) {
				TapjoyPlugin.GetTapPoints ();
				
			}
			
			// Earning clears in seconds 13 to 15 of each 15 s cycle, so it can last up to about 15
			// s.
			if (Time.time % 15 >= 13) {
				isEarning = false;
			}
		}
		
	}
	
	void OnGUI ()
	{
	
		if (isEarning) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), server);
		}
		
		
		if (showWin) {
			
			// The pause holds until a window button sets timeScale back to 1.
			Time.timeScale=0;
			// More than 99 means at least 100, which matches the price charged below.
			if (gameManager.coins > 99) {
				hd = "Buy 10 Missiles For 100 Coins";
			}else{
			hd="Get Free Coins To Buy Missiles";
			}

			windowRect = GUI.Window (0, windowRect, dataWindow, hd,winStyle);
		}
	
	}

		void dataWindow (int windowID)
		{
			
		// For the 400-wide window, buy starts at x = 0 and close at x = 200, so the two 200-wide
		// buttons sit side by side.
		if (GUI.Button (new Rect (windowRect.width/2-200, windowRect.height - 90, 200, 60), string.Empty, buyStyle)) {
					
			
				// The in-game coin total is written out first, so the check uses the current
				// value.
				PlayerPrefs.SetInt("coins",gameManager.coins);
				int curCoins= PlayerPrefs.GetInt("coins");
			
				if (curCoins >= 100) {
				PlayerPrefs.SetInt("coins",curCoins-100);
				// The count is set to 10, not added, and shooted is reset so the fire check passes
				// again.
				PlayerPrefs.SetInt("missile",10);
				totalMissile=PlayerPrefs.GetInt("missile");
				shooted=0;
				gameManager.coins = PlayerPrefs.GetInt ("coins");
				showWin=false;
				Time.timeScale=1;
				}else{
				
					// Without enough coins, the offers open, time resumes and the player select
					// scene loads.
					TapjoyPlugin.ShowOffers ();
					SDKControl.getFC = true;
					showWin=false;
					Time.timeScale=1;
					Application.LoadLevel("playerSelect");
					
			}
			
		}
		
		if (GUI.Button (new Rect (windowRect.width/2, windowRect.height - 90, 200, 60), string.Empty,closeStyle)) {
					
			showWin=false;
			Time.timeScale=1;
			
		}		
		}
		
}

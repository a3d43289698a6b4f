/*
 * Runs the main menu scene. On first launch Start writes default PlayerPrefs. Soon after launch it
 * starts the zenmeno coroutine, which fetches a remote config and stores four two-letter ad codes
 * under "MM", "GP", "GO" and "GE" for later screens. Later visits instead show an interstitial
 * picked by the stored "MM" code. OnGUI draws scene buttons sized from the screen size captured in
 * Start, and Escape toggles an exit window drawn by dataWindow.
 */
using UnityEngine;
using System.Collections;

public class mainMenu : MonoBehaviour
{
	
	public float sw;
	public float sh;
	public GUIStyle StartButton;
	public GUIStyle MissionButton;
	public GUIStyle MoreButton;
	public GUIStyle exitStyle;
	public GUIStyle helpStyle;
	public GUIStyle moreStyle;
	public GUIStyle rateStyle;
	public GUIStyle emptyStyle;
	public GUIStyle SettingButton;
	public Texture server;
	public Texture loading;
	
	private Rect windowRect;
	private bool loadingB;
	private bool exitGame;
	private bool	onceAds;
	
	private changeSoundWithScene audioPlayer;
	

	string chartboostZenmenoAK = "YOUR_CHARTBOOST_APP_ID";
	string chartboostZenmenoAS = "YOUR_CHARTBOOST_APP_SIGNATURE";

	string currentAK = string.Empty;
	string currentAS = string.Empty;
	
	void Start ()
	{
		sw = Screen.width;
		sh = Screen.height;
		
		// With sw = 1300 the x is 650 - 500 = 150, and y is always sh/4. The size stays fixed at
		// 350x200 whatever the screen.
		windowRect = new Rect(sw / 2f - (sw / 1.3f) / 2, sh / 2 - (sh / 2) / 2, 350, 200);
		audioPlayer = GameObject.Find ("audioPlayer").GetComponent<changeSoundWithScene> ();
		
		// -1 keeps the screen from dimming. The time scale is reset because a scene may leave it
		// at 0, as the missile purchase window does.
		Screen.sleepTimeout = -1;
		Time.timeScale = 1;
	
		// The absence of "score" marks a first run, so every default is written together only
		// then.
		if (!PlayerPrefs.HasKey ("score")) {
			PlayerPrefs.SetInt ("score", 0);
			PlayerPrefs.SetInt ("coins", 0);
			PlayerPrefs.SetInt ("mode", 0);
			PlayerPrefs.SetInt ("highScore", 0);
			PlayerPrefs.SetInt ("bonus", 0);
			PlayerPrefs.SetInt ("timerM", 0);
			PlayerPrefs.SetInt ("timerS", 0);
		
			PlayerPrefs.SetInt ("car1", 0);
			PlayerPrefs.SetInt ("car2", 1);
			PlayerPrefs.SetInt ("car3", 1);
			PlayerPrefs.SetInt ("car4", 1);
			PlayerPrefs.SetInt ("car5", 0);
			PlayerPrefs.SetInt ("car6", 1);
			PlayerPrefs.SetInt ("audioLis", 1);
			PlayerPrefs.SetInt ("missile", 10);
		
			PlayerPrefs.SetInt ("iconAds", 0);
			PlayerPrefs.SetFloat ("music", .9f);
		
			PlayerPrefs.SetString("playerSelect","PlayerCar1");
			PlayerPrefs.SetString("PlayerName","Enter Name");
		
		}
	
		// set up ads only shortly after launch
		if (timeSinceStart.SinceTime < 10) {
			StartCoroutine (zenmeno ());
		} else {
			// call only this Interstitial Ads
			if(PlayerPrefs.GetString("MM")=="AM")
			{
				AMInterstitial.ShowInterstitial();
			}
			
			if(PlayerPrefs.GetString("MM")=="CB")
			{
				ChartBoostAndroid.showInterstitial (null);
			}		
		}
	}
	
	IEnumerator zenmeno ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			
			ChartBoostAndroid.init (chartboostZenmenoAK, chartboostZenmenoAS);
			ChartBoostAndroid.onStart ();
			ChartBoostAndroid.cacheInterstitial ();

			AMInterstitial.StartSDK("YOUR_INTERSTITIAL_APP_ID", false);
		}

		WWW adsStatus = new WWW ("http://www.ads-config.example/games/advancecarracing/ads.txt");

		yield return adsStatus;
		// "\n"[0] is the newline char. The result is indexed from 1, so at least two lines are
		// needed.
		string[] txt=adsStatus.text.Split ( "\n"[0] );
		// Substring(9,2) needs at least 11 characters, which is why the length must be greater
		// than 10.
		if (string.IsNullOrEmpty (adsStatus.error) && txt.Length > 1 && txt[1].Length > 10) {
			
			// Line 1 of the config is read as four two-letter codes at columns 0, 3, 6 and 9, e.g.
			// "AM NA CB CB". A missing or shorter line takes the fallback below.
			PlayerPrefs.SetString("MM",txt[1].Substring(0,2));
			PlayerPrefs.SetString("GP",txt[1].Substring(3,2));
			PlayerPrefs.SetString("GO",txt[1].Substring(6,2));
			PlayerPrefs.SetString("GE",txt[1].Substring(9,2));

			if(Application.platform != RuntimePlatform.Android)
			{
				print ("Main Menu = " + PlayerPrefs.GetString("MM"));
				print ("Game Play = " + PlayerPrefs.GetString("GP"));
				print ("Game Over = " + PlayerPrefs.GetString("GO"));
				print ("Game Exit = " + PlayerPrefs.GetString("GE"));
			}
			
		} else {
			print ("No URL Found Or Internet Connectivity!");
			
			// The fallback applies only when no codes were ever saved, so codes from an earlier
			// successful fetch are kept.
			if(PlayerPrefs.GetString("MM") == string.Empty)
			{
				PlayerPrefs.SetString("MM","AM");
				PlayerPrefs.SetString("GP","NA");
				PlayerPrefs.SetString("GO","CB");
				PlayerPrefs.SetString("GE","CB");
			}
		}
	}
	
	/// <summary>
	/// The first Escape opens the exit window and shows an interstitial chosen by "GE". The next
	/// Escape only closes it.
	/// </summary>
	void exitGameF ()
	{
		if (!exitGame) {
			exitGame = true;
			
			if(PlayerPrefs.GetString("GE") == "AM")
			{	
				AMInterstitial.ShowInterstitial();
			}
			
			if(PlayerPrefs.GetString("GE") == "CB")
			{	
				ChartBoostAndroid.showInterstitial();
			}
		} else {
			exitGame = false;
		}
	}	


	void Update ()
	{
		//Exit Intenstitial Ads
		if (Input.GetKeyUp (KeyCode.Escape)) 
		{
			exitGameF();
			audioPlayer.playSound("button");
		}			
		
	}
	
	void OnGUI ()
	{
		// Each rect is a fraction of the screen. With sw = 1280 the start button sits at x ≈ 353.6
		// with a width of ≈ 595.3, so the layout scales with resolution.
		if (GUI.Button (new Rect (sw / 3.62f, sh / 1.74f, sw / 2.15f, sh / 3.53f), string.Empty, StartButton)) {
			audioPlayer.playSound ("button");
			Application.LoadLevel ("chooseRace");
			loadingB = true;
			
		}
		if (GUI.Button (new Rect (sw / 10.69f, sh / 1.19f, sw / 5.4f, sh / 8.4f), string.Empty, MissionButton)) {
			audioPlayer.playSound ("button");
			Application.LoadLevel ("achievements");
			loadingB = true;
		}
		if (GUI.Button (new Rect (sw / 2.5f, sh / 1.19f, sw / 5.4f, sh / 8.4f), string.Empty, SettingButton)) {
			audioPlayer.playSound ("button");
			Application.LoadLevel ("settings");
			loadingB = true;
		}
		if (GUI.Button (new Rect (sw / 1.47f, sh / 1.19f, sw / 5.4f, sh / 8.4f), string.Empty, helpStyle)) {
			PlayerPrefs.SetString ("commingFrom", "MM");
			Application.LoadLevel ("help");
			loadingB = true;
			GameObject.Find ("audioPlayer").GetComponent<changeSoundWithScene> ().playSound ("button");
		}
		if (exitGame) {
			// GUI.Window returns the possibly dragged rect. Storing it back keeps the window where
			// the user left it.
			windowRect = GUI.Window (0, windowRect, dataWindow, string.Empty);
		}		
		
		if (loadingB) {
			// Drawn every frame once any button sets loadingB, centred as a fixed 200x200 image.
			GUI.DrawTexture (new Rect (sw / 2 - 100, sh / 2 - 100, 200, 200), loading);
		}
		
		// The "isEarning" flag is shared through PlayerPrefs. While it is "true", the server
		// texture covers the whole menu.
		if(PlayerPrefs.GetString("isEarning") == "true")
		{
			GUI.Box(new Rect(0, 0, sw, sh),server);
		}
		
	}
	
	void dataWindow (int windowID)
	{
		
		// Coordinates are relative to the window. Rate and exit sit 10 px in from the left and
		// right edges, 55 px above the bottom.
		if (GUI.Button (new Rect (10, windowRect.height - 55, 150, 40), string.Empty, rateStyle)) {
			GameObject.Find ("audioPlayer").GetComponent<changeSoundWithScene> ().playSound ("button");
			Application.OpenURL ("market://details?id=advance.car.racing");
		}
		
		if (GUI.Button (new Rect (windowRect.width - 160, windowRect.height - 55, 150, 40), string.Empty, exitStyle)) {
			audioPlayer.playSound ("button");
			Application.Quit ();
		}
		if (GUI.Button (new Rect (windowRect.width / 2 - 100, 30, 200, 50), string.Empty, moreStyle)) {
			audioPlayer.playSound ("button");
			
			// The ad shows only if one is cached, and another is cached right away for the next
			// press.
			if(ChartBoostAndroid.hasCachedInterstitial())
			{
				ChartBoostAndroid.showInterstitial();
				ChartBoostAndroid.cacheInterstitial();
			}	
			
		}
		
	}
	
}

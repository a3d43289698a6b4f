/*
 * Runs the car selection screen. Swipes or arrow buttons step currentNum between 1 and 4, and
 * moveCar pans the car rig, saves the choice and shows a lock and price for a locked car. A locked
 * car can be bought with saved coins, which clears its lock key; a shortfall opens a window
 * offering free coins through Tapjoy offers. Once the car is usable, Select opens help on first
 * play or the race for the saved mode.
 */
using UnityEngine;

public class carSelect : MonoBehaviour {
	private string carName = "PlayerCar1";
	public GameObject[] cars = new GameObject[7];
	public GUISkin skin;
	public GUIStyle coinsStyle;
	public GUIStyle windowStyle;
	public GUIStyle cancelButton;
	public GUIStyle getButton;
	public GUIStyle headingStyle;
	public Texture nextBtn;
	public Texture prevBtn;
	public Texture selectBtn;
	public Texture backBtn;
	public Texture lockTexture;
	public Texture buyCarBtn;
	public Texture counterTex;
	public Texture server;
	public Texture loading;
	private string currentCar;
	/// <summary>
	/// Texture and price arrays are indexed directly by car number.
	/// </summary>
	public Texture[] details = new Texture[10];
	public Texture[] priceTex = new Texture[10];
	public int[] carPrices = new int[10];
	private int[] carLock = new int[10];
	private int currentNum = 1;
	private string activeCarName;
	private int carPrice;
	private int mode;
	private bool showLock;
	private Texture carDetails;
	private Texture carPriceTx;
	private bool showWindow;
	private Rect windowRect;
	private bool goRace = true;
	private bool loadingB;
	void Start () {
		mode = PlayerPrefs.GetInt("mode");
		PlayerPrefs.SetString("playerSelect","PlayerCar1");
		currentNum = 1;
		carDetails = details[currentNum];
		carPriceTx = priceTex[currentNum];
		currentCar = "car2";
		Time.timeScale = 1;
		UISwipeDetector swipeDetector = UISwipeDetector.create (
				new Rect (0.0f, 0.0f, Screen.width, Screen.height), 1
		);
			swipeDetector.onSwipe += this.detectedSwipe;
		}
		void detectedSwipe(UISwipeDetector sender,SwipeDirection direction)
	 {
		switch (direction) {
			// Left swipes call prev and right swipes call next; the swipe sound plays even when
			// the index is already at its limit.
			case SwipeDirection.left:
			prev();
			(GameObject.Find("audioPlayer").GetComponent("changeSoundWithScene") as changeSoundWithScene).playSound("swipe");
			break;
			case SwipeDirection.right:
			next();
			(GameObject.Find("audioPlayer").GetComponent("changeSoundWithScene") as changeSoundWithScene).playSound("swipe");
			break;
		}
	}
	void LateUpdate(){
		// Lock flags are re-read each frame so a purchase shows at once; 1 means locked, and
		// buying writes 0. Car 1 has no lock key, so carLock[1] stays 0.
		carLock[2] = PlayerPrefs.GetInt ("car2");
		carLock[3] = PlayerPrefs.GetInt ("car3");
		carLock[4] = PlayerPrefs.GetInt ("car4");
		carLock[5] = PlayerPrefs.GetInt ("car5");
		carLock[6] = PlayerPrefs.GetInt ("car6");
	}

	void Update () {
		activeCarName = PlayerPrefs.GetString("playerSelect");
		if(Input.GetKeyUp(KeyCode.Escape)){
			(GameObject.Find("audioPlayer").GetComponent("changeSoundWithScene") as changeSoundWithScene).playSound("button");
			Application.LoadLevel("chooseRace");
		}
	}

	void prev(){
	if(currentNum>1){
	currentNum--;
	
	moveCar(currentNum);
	}
	}
	void next(){
	if(currentNum<4){
	currentNum++;
	
	moveCar(currentNum);
	}
	}
	void moveCar(int num){
		// The selection is saved before the lock check, so a locked car is still stored as
		// playerSelect; goRace set to false is what blocks racing with it.
		PlayerPrefs.SetString("playerSelect","PlayerCar"+num.ToString());
		carDetails = details[num];
		iTween.MoveTo(GameObject.Find("cars"),GameObject.Find("car"+num.ToString()+"Pos").transform.position,2);
		cars[num].SetActiveRecursively(true);
		if(num != 1 || num != 5){
		// A locked car stores its price, price texture and key name for the buy button; an
		// unlocked one hides the lock and enables selection.
		if(carLock[num] == 1){
		showLock = true;
		goRace = false;
		carPrice = carPrices[num];
		carPriceTx = priceTex[num];
		currentCar = "car"+num.ToString();
		}else{
		showLock = false;
		goRace = true;
		}
		}
		}
		void Select(){
			if(goRace){
				// The FTS key marks that help has been shown; the first time, help opens with
				// commingFrom set to GP so the help screen then continues into the race.
				if(!PlayerPrefs.HasKey("FTS")){
					PlayerPrefs.SetString("commingFrom","GP");
					PlayerPrefs.SetString("FTS","true");
					Application.LoadLevel("help");
				}else{
				// Mode 0 loads the normal race, 1 the kid race and any other value the police
				// race.
				if(mode == 0)
				{
				Application.LoadLevel("motoRacing");
				}else if (mode == 1)
				{
				Application.LoadLevel("motoRacingKid");
				}else{
				Application.LoadLevel("policeMode");
				}
				}
			}
		}

	void OnGUI () {
		GUI.skin = skin;
		float x = Screen.width ; 
		float y = Screen.height ;
		if(showLock){
		GUI.DrawTexture(new Rect((x/2)-200,(y/2)-150,400,50),carPriceTx);
		if(GUI.Button(new Rect(x/1.81f,y/1.28f,x/2.9f,y/11.87f),buyCarBtn)){
			(GameObject.Find("audioPlayer").GetComponent("changeSoundWithScene") as changeSoundWithScene).playSound("button");
		int curCoins= PlayerPrefs.GetInt("coins");
		// Example: with 500 coins and a price of 300, 200 coins are saved, the car's key becomes 0
		// and selection is enabled; with 200 coins the not-enough window opens instead.
		if(curCoins>=carPrice){
		int newCoins= curCoins-carPrice;
		PlayerPrefs.SetInt("coins",newCoins);
		PlayerPrefs.SetInt(currentCar,0);
			showLock = false;
			goRace = true;
			}
		else{
		showWindow = true;
		}
		}
		GUI.DrawTexture(new Rect((x/2)-(lockTexture.width/2),(y/2)-(lockTexture.height/2),lockTexture.width,lockTexture.height),lockTexture);
		}else{
		showWindow = false;
		}

		if(GUI.Button(new Rect(Screen.width-(nextBtn.width) - 10,Screen.height/2,nextBtn.width,nextBtn.height),nextBtn)){
		next();
		(GameObject.Find("audioPlayer").GetComponent("changeSoundWithScene") as changeSoundWithScene).playSound("button");
		}if(GUI.Button(new Rect(10,Screen.height/2,prevBtn.width,prevBtn.height),prevBtn)){
		prev();
		(GameObject.Find("audioPlayer").GetComponent("changeSoundWithScene") as changeSoundWithScene).playSound("button");
		}if(goRace){if(GUI.Button(new Rect(x/1.81f,y/1.28f,x/2.9f,y/11.87f),selectBtn)){
		(GameObject.Find("audioPlayer").GetComponent("changeSoundWithScene") as changeSoundWithScene).playSound("button");
		Select();
		loadingB = true;
		}}
		if(GUI.Button(new Rect(x/14.42f,y/1.28f,x/2.9f,y/11.87f),backBtn))
		{
			(GameObject.Find("audioPlayer").GetComponent("changeSoundWithScene") as changeSoundWithScene).playSound("button");
		Application.LoadLevel("chooseRace");
		loadingB = true;
		}GUI.DrawTexture(new Rect(0,Screen.height-90,Screen.width,100),carDetails);
		GUI.skin = null;
		GUI.Box(new Rect(5,100,160,40),string.Empty);
		GUI.skin = skin;
		GUI.DrawTexture(new Rect(5,100,160,40),counterTex);
		GUI.Box(new Rect(5,100,160,40),string.Empty+PlayerPrefs.GetInt("coins"));
		if(GUI.Button(new Rect(x/3.46f,y/1.47f,x/2.39f,y/10.62f),string.Empty,coinsStyle)){
		if(Application.platform == RuntimePlatform.Android){
			TapjoyPlugin.ShowOffers();
			SDKControl.getFC	= true;
			PlayerPrefs.SetString("isEarning","true");
		}else{
			print("Please Use Android To Run This Function");
		}
		}
		if(PlayerPrefs.GetString("isEarning") == "true"){
			GUI.Box(new Rect(0,0,x,y),server);
		}
		if(showWindow){
		// The window rectangle is rebuilt from the screen size each frame, and window() sizes its
		// contents from that rectangle.
		windowRect = new Rect(x/8.94f,y/4.31f,x/1.3f,y/3.18f);
		windowRect = GUI.Window (0, windowRect, window, string.Empty,windowStyle);
		}
		if(loadingB){
		GUI.DrawTexture(new Rect(x/2f-100f,y/2f-100f,200f,200f),loading);
		}

	}
	void window(int winID){
		float x = windowRect.width ; 
		float y = windowRect.height ;
		GUI.Label(new Rect(x/14.43f,y/5.3f,x/1.17f,y/1.79f),"Coins Not Enough. \nGet Free Coins.?",headingStyle);
		if(GUI.Button(new Rect(x/23f,y/1.4f,x/2.67f,y/4.44f),string.Empty,getButton)){
		PlayerPrefs.SetString("isEarning","true");
		showWindow = false;
		TapjoyPlugin.ShowOffers();
		}
		if(GUI.Button(new Rect(x/1.75f,y/1.4f,x/2.67f,y/4.44f),string.Empty,cancelButton)){
		showWindow = false;
		}		
	}
	
	
}

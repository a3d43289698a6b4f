/*
 * Shows the race-type menu. Each mode button saves a mode number and opens car selection. A text
 * field with a save button stores the player's name, and Escape or the back button leave the
 * screen.
 */
using UnityEngine;
using System.Collections;

public class chooseRace : MonoBehaviour {
	public GUISkin skin;
	public GUISkin skin2;
	public GUIStyle backStyle;
	public GUIStyle saveNameStyle;
	public Texture norBtn;
	public Texture polBtn;
	public Texture kidBtn;
	public Texture raceTx;
	public Texture loading;
	private string playerName;
	public bool loadingB;
	private changeSoundWithScene audioPlayer;
	// Use this for initialization
	void Start () {
		playerName = PlayerPrefs.GetString("PlayerName");
		audioPlayer = (GameObject.Find("audioPlayer").GetComponent("changeSoundWithScene") as changeSoundWithScene);
	}
	
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel("mainMenu");
			audioPlayer.playSound("button");
		}
	}
	
	void OnGUI () {
		GUI.skin = skin2;
		float x = Screen.width ; 
		float y = Screen.height ;
		
		GUI.DrawTexture(new Rect(Screen.width/2-200,100,400,50),raceTx);
	if(GUI.Button(new Rect(Screen.width/2-150,160,300,70),norBtn)){
		// Car selection and the help screen read these numbers: 0 normal, 2 police, 1 kid.
		PlayerPrefs.SetInt("mode",0);
		Application.LoadLevel("playerSelect");
		audioPlayer.playSound("button");
		loadingB = true;
	}
	if(GUI.Button(new Rect(Screen.width/2-150,235,300,70),polBtn)){
		PlayerPrefs.SetInt("mode",2);
		Application.LoadLevel("playerSelect");
		audioPlayer.playSound("button");
		loadingB = true;
	}
	if(GUI.Button(new Rect(Screen.width/2-150,310,300,70),kidBtn)){
		PlayerPrefs.SetInt("mode",1);
		Application.LoadLevel("playerSelect");
		audioPlayer.playSound("button");
		loadingB = true;
	}
		// PingPong runs from 0 to 0.5 and back, so the text colour pulses between white and mid
		// grey and never reaches black.
		GUI.skin.textField.normal.textColor = Color.Lerp (Color.white, Color.black, Mathf.PingPong (Time.time*1.4f,0.5f));
		playerName = GUI.TextField(new Rect(Screen.width/2-125,Screen.height-110,250,40),playerName);
		GUI.skin = skin;
		
	if(GUI.Button(new Rect(Screen.width/2-150,Screen.height-60,300,50),string.Empty,saveNameStyle)){
		// An empty name or the placeholder is not saved; the field is reset to the placeholder.
		if(playerName == string.Empty || playerName == "Enter Name"){
			playerName = "Enter Name";
		}else{
		StartCoroutine("SavingName");
		}audioPlayer.playSound("button");
	}	

			if(GUI.Button(new Rect(Screen.width/2-175,385,350,80),string.Empty,backStyle))
	{
		Application.LoadLevel(0);
		audioPlayer.playSound("button");
		loadingB = true;
	}
		if(loadingB){
		GUI.DrawTexture(new Rect(x/2f-100f,y/2f-100f,200f,200f),loading);
		}
	}
	/// <summary>
	/// Saves the name first, then shows a growing wait message for about five seconds and calls
	/// Start to read the saved name back into the field.
	/// </summary>
	IEnumerator SavingName()
	{
		PlayerPrefs.SetString("PlayerName",playerName);
		playerName = "Please Wait.";
		yield return new WaitForSeconds(1);
		playerName = "Please Wait..";
		yield return new WaitForSeconds(1);
		playerName = "Please Wait...";
		yield return new WaitForSeconds(1);
		playerName = "Please Wait....";
		yield return new WaitForSeconds(2);
		Start();
	}
}

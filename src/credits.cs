/*
 * Handles the back action of the help and credits screens. Escape or the bottom-left button loads
 * levelName, except when help was reached from car selection on first play; then it continues into
 * the race for the saved mode.
 */
using UnityEngine;

public class credits : MonoBehaviour {
	public GUISkin skin;
	public string levelName;
	private string FTSL = string.Empty;
	private bool FTS;
	public Texture bg;
	// Use this for initialization
	void Start () {
		if(Application.loadedLevelName == "help"){
		if(PlayerPrefs.GetString("commingFrom") == "MM"){
			FTSL = "mainMenu";
		}else{
			// bool.Parse reads the FTS key that car selection sets to true; text other than true
			// or false would throw here.
			FTS = bool.Parse(PlayerPrefs.GetString("FTS"));
			if(FTS){
				int mode =PlayerPrefs.GetInt("mode");
				if(mode==0){
					FTSL="motoRacing";
				}else if(mode==1)
				{
					FTSL="motoRacingKid";
				}else if(mode==2)
				{
					FTSL="policeMode";
				}
			}
		}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			if(FTS){
			Application.LoadLevel(FTSL);
			}else{
			Application.LoadLevel(levelName);
			}
		}
	}
	void OnGUI () {
		GUI.skin = skin;
		if(Application.loadedLevelName == "help"){
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),bg);
		}
		if(GUI.Button(new Rect(30,Screen.height-60,250,60),string.Empty)){
			if(FTS){
			Application.LoadLevel(FTSL);
			}else{
			Application.LoadLevel(levelName);
			}
			GameObject.Find("audioPlayer").GetComponent<changeSoundWithScene>().playSound("button");
		}
		
	}
}

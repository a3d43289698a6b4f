/*
 * Returns to the main menu scene on Escape or when the bottom-left button is pressed.
 */
using UnityEngine;

public class ach : MonoBehaviour {
	public GUISkin skin;
	
	
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel("mainMenu");
		}
	}
	
	void OnGUI () {
		GUI.skin = skin;
		if(GUI.Button(new Rect(30,Screen.height-60,250,60),string.Empty)){
			Application.LoadLevel("mainMenu");
		}
	}


}

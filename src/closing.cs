/*
 * Hides the loading and text objects after eight seconds and only then shows a top-right quit
 * button that plays a click and quits.
 */
using UnityEngine;
using System.Collections;

public class closing : MonoBehaviour {
	public GUIStyle exitStyle;
	public GameObject loading;
	public GameObject txt;
	public bool exit;
	void Start () {
		StartCoroutine("showExitAfterWait");
	}
	
	void OnGUI () {
		if(exit){
		if(GUI.Button(new Rect(Screen.width-65,5,59,59),string.Empty,exitStyle)){
			GameObject.Find("soundObject").GetComponent<changeSoundWithScene>().playSound("button");
			Application.Quit();
		}
		}
	}
	
	IEnumerator showExitAfterWait(){
	yield return new WaitForSeconds(8);
	exit = true;
	loading.active = false;
	txt.active = false;
	}
}

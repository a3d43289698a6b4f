/*
 * Restores the saved mute setting on load and plays interface sounds for other screens.
 */
using UnityEngine;

public class changeSoundWithScene : MonoBehaviour {

	public GUIStyle emptyStyle;
	public Texture muteTexture;
	public Texture unmuteTexture;
	private Texture volTexture;
	public bool isMute;
	public int audioLis;
	public GameObject playerO;
	public AudioClip swipeSound;
	public AudioClip buttonSound;
	void Awake(){
		// audioLis 1 means sound on at the saved music volume; any other stored value mutes the
		// listener. With no key yet, music defaults to 0.7 and sound is on, but audioLis itself is
		// not written.
		if(PlayerPrefs.HasKey("audioLis")){
			audioLis = PlayerPrefs.GetInt("audioLis");
			if(audioLis == 1){
			volTexture =  unmuteTexture;
			AudioListener.pause = false;
			isMute = false;
			audio.volume = PlayerPrefs.GetFloat("music");
			}else{
			volTexture =  muteTexture;
			AudioListener.pause = true;
			audio.volume = 0;
			isMute = true;
			}
		}else{
		PlayerPrefs.SetFloat("music",.7f);
		volTexture = unmuteTexture;
		AudioListener.pause = false;
		isMute = false;
		audio.volume = PlayerPrefs.GetFloat("music");
		}


	}


	void OnGUI(){
		string earn = PlayerPrefs.GetString("isEarning");
		if(earn == "false" || earn == string.Empty){
		if(Application.loadedLevelName == "mainMenu"){
		}
		}
	}
	public void playSound(string sound){
	// Sounds play only when audioLis is exactly 1, so nothing plays while the key is absent;
	// unknown sound names are ignored.
	if(PlayerPrefs.GetInt("audioLis") == 1){
	AudioSource curPlayer = playerO.GetComponent <AudioSource>();
	switch(sound){
	case "swipe":
	curPlayer.audio.clip = swipeSound;
	curPlayer.audio.Play();
	break;
	case "button":
	curPlayer.audio.clip = buttonSound;
	curPlayer.audio.Play();
	break;
	}
	}
	}
}

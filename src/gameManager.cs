using UnityEngine;

/// <summary>
/// Race scene state: the lap, the race clock and score, and the coin wallet loaded at the start.
/// </summary>
public class gameManager : MonoBehaviour {
	public static bool pause;
	public static int lapNum;
	/// <summary>
	/// The whole wallet: carCollision and missile_fire write it back under "coins".
	/// </summary>
	public static int coins;
	public static int timerM;
	public static int timerS;
	public static int score;
	private float raceTime;

	void Start () {
		coins = PlayerPrefs.GetInt("coins");
		lapNum = 0;
		timerM = 0;
		timerS = 0;
		score = 0;
	}

	void Update () {
		if(!pause){
		raceTime += Time.deltaTime;
		timerM = (int)raceTime / 60;
		timerS = (int)raceTime % 60;
		// 10 points for each second raced.
		score = (int)(raceTime * 10);
		}
	}
}

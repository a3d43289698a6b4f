/*
 * Tests the race scenes: pickups, crashes and damage, the explosion and saved results, the race
 * clock, traffic, fire shots, missiles and the buy-missiles window, the computer car, and removal
 * of objects left behind. Race starts a fresh Play with a mode and 5 coins stored and loads that
 * mode's scene. The touch and hit commands name two objects that meet, and the tests read the
 * game's statics, PlayerPrefs and the engine's object list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Mode 1 loads motoRacingKid, 2 loads policeMode and any other value loads motoRacing. The
	/// coins are stored before the load, so the race starts with 5.
	/// </summary>
	static Play Race(int mode, bool android = false)
	{
		Play play = new Play(android);
		PlayerPrefs.SetInt("mode", mode);
		PlayerPrefs.SetInt("coins", 5);
		play.Do("load " + (mode == 1 ? "motoRacingKid" : mode == 2 ? "policeMode" : "motoRacing"));
		return play;
	}

	/// <summary>
	/// Counts the missile clones still present in the engine's object list.
	/// </summary>
	static int Missiles()
	{
		return Engine.objects.Count(o => o.name == "missile(Clone)");
	}

	[Fact]
	public void PickupsPayHealShieldCountLapsAndAddMissiles()
	{
		Play play = Race(0);
		Assert.Contains("sound: coin1", play.Do("touch Player coin1"));
		// The coin adds one, 5 to 6, and is hidden, then removed after two seconds.
		Assert.Equal(6, gameManager.coins);
		Assert.False(GameObject.Find("coin1").renderer.enabled);
		play.Do("wait 2");
		Assert.Null(GameObject.Find("coin1"));
		play.Do("hit Player traffic1", "touch Player heart");
		// 140 is the damage value a race starts with, so after this crash and the heart the car is
		// back at 140.
		Assert.Equal(140, carCollision.carDamage);
		play.Do("touch Player changeLap");
		Assert.Equal(1, gameManager.lapNum);
		Assert.Contains("sound: misile", play.Do("touch Player missileBonus"));
		// The bonus adds one missile to the default 10, giving 11.
		Assert.Equal(11, PlayerPrefs.GetInt("missile"));
		play.Do("touch Player shield");
		Assert.True(Player.shield && carCollision.shield);
	}

	[Fact]
	public void CrashesTakeDamageAndCountAtLevelTwo()
	{
		Play play = Race(0);
		PlayerPrefs.SetInt("currentLevel", 2);
		play.Do("hit Player traffic1", "hit Player ambulance", "hit Player deadObj");
		// At level 2 each of the three crashes takes 28: 140 − 84 = 56. 6thAch counts two of them.
		Assert.Equal(140 - 3 * 28, carCollision.carDamage);
		Assert.Equal(2, PlayerPrefs.GetInt("6thAch"));
		Assert.Equal(1.2f, GameObject.Find("Player").transform.position.x, 3);
	}

	[Fact]
	public void KidModeTakesNoCrashDamageTheShieldNoneAtAllAndThePoliceIsFatal()
	{
		Play play = Race(1);
		PlayerPrefs.SetInt("currentLevel", 2);
		// Kid mode takes no damage from traffic and counts no crash, but hitting the police
		// explodes the car.
		play.Do("hit Player traffic1");
		Assert.Equal(140, carCollision.carDamage);
		Assert.Equal(0, PlayerPrefs.GetInt("6thAch"));
		Assert.Contains("sound: explosionSnd", play.Do("hit Player police"));
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
		play = Race(2);
		PlayerPrefs.SetInt("currentLevel", 2);
		// With the shield, police mode takes no damage, and one crash still counts.
		play.Do("touch Player shield", "hit Player traffic1", "hit Player deadObj");
		Assert.Equal(140, carCollision.carDamage);
		Assert.Equal(1, PlayerPrefs.GetInt("6thAch"));
		Assert.Equal(1.2f, GameObject.Find("Player").transform.position.x, 3);
	}

	[Fact]
	public void BelowFiveTheCarExplodesAndFourSecondsLaterTheResultsAreSaved()
	{
		Play play = Race(2);
		// Four crashes after the coin do not explode the car; the fifth does.
		string printed = play.Do("wait 60", "touch Player coin1", "hit Player traffic1", "hit Player traffic2", "hit Player ambulance", "hit Player deadObj");
		Assert.DoesNotContain("explosionSnd", printed);
		Assert.Contains("sound: explosionSnd", play.Do("hit Player deadObj"));
		Assert.DoesNotContain("level endGame", play.Do("wait 3.9"));
		// endGame loads exactly four seconds after the explosion, not at 3.9.
		Assert.Contains("level endGame", play.Do("wait 0.1"));
		// Clock 1:04 is the 60-second wait plus those four seconds; coins are 5 + 1 from the coin.
		Assert.Equal("1 4 641 30 6", string.Join(" ", new[] { "timerM", "timerS", "score", "bonus", "coins" }.Select(PlayerPrefs.GetInt)));
	}

	[Fact]
	public void TheRaceClockAndScoreRunWhileNotPaused()
	{
		Play play = Race(0);
		Assert.Equal(5, gameManager.coins);
		play.Do("wait 61");
		// 61 seconds give 1 minute 1 second and a score of 610, ten points a second; while paused
		// the score stays put.
		Assert.Equal("1 1 610", gameManager.timerM + " " + gameManager.timerS + " " + gameManager.score);
		gameManager.pause = true;
		play.Do("wait 1");
		Assert.Equal(610, gameManager.score);
	}

	[Fact]
	public void TrafficDrivesIsThrownWhenRammedAndAMissileDestroysIt()
	{
		Play play = Race(0);
		PlayerPrefs.SetInt("currentLevel", 4);
		play.Do("wait 1");
		Assert.Equal(25.1f, GameObject.Find("traffic1").transform.position.z, 3);
		play.Do("hit Player traffic1");
		Assert.True(GameObject.Find("traffic1").rigidbody.velocity.y > 0);
		// The 0.2-second hold fires one missile, since the single hit leaves none.
		play.Do("down M", "wait 0.2", "up M");
		Assert.Contains("sound: traffic2", play.Do("touch missile(Clone) traffic2"));
		Assert.Equal(0, Missiles());
		Assert.NotNull(GameObject.Find("smoke(Clone)"));
		Assert.False(GameObject.Find("traffic2").renderer.enabled);
		Assert.Equal("1 1", PlayerPrefs.GetInt("destroySingleRace") + " " + PlayerPrefs.GetInt("destroyWithMissile"));
		play.Do("wait 3");
		Assert.Null(GameObject.Find("traffic1"));
		Assert.Null(GameObject.Find("traffic2"));
	}

	[Fact]
	public void ThreeFireShotsAreAbsorbedTheFourthDestroysAndAmbulancesCountAtLevelEleven()
	{
		Play play = Race(0);
		PlayerPrefs.SetInt("currentLevel", 11);
		play.Do("touch fire1 traffic1", "touch fire2 traffic1", "touch fire3 traffic1");
		Assert.Null(GameObject.Find("fire3"));
		Assert.True(GameObject.Find("traffic1").renderer.enabled);
		play.Do("touch fire4 traffic1");
		Assert.False(GameObject.Find("traffic1").renderer.enabled);
		play.Do("down M", "wait 0.2", "up M", "touch missile(Clone) ambulance");
		Assert.Equal(1, PlayerPrefs.GetInt("destroyAmb"));
		Assert.Equal(0, PlayerPrefs.GetInt("destroyWithMissile"));
	}

	[Fact]
	public void HoldingMOrTheShootPadFiresOneMissileAFrameAfterTheRate()
	{
		Play play = Race(0);
		PlayerPrefs.SetInt("currentLevel", 5);
		play.Do("down M", "wait 0.1");
		Assert.Equal(0, Missiles());
		play.Do("wait 0.9", "up M", "wait 0.5");
		// A 0.1-second hold fires nothing. Holding M for one second and then waiting fires 7, so
		// the stored count falls from 10 to 3 and missileFire counts 7.
		Assert.Equal(7, Missiles());
		Assert.Equal("3 7", PlayerPrefs.GetInt("missile") + " " + PlayerPrefs.GetInt("missileFire"));
		Assert.Equal(new Vector3(0, 0, 2).ToString(), GameObject.Find("missile(Clone)").transform.position.ToString());
		play = Race(0, true);
		// On Android, holding the screen at this point for one second fires the same 7.
		play.Do("press 1150 600", "wait 1", "release");
		Assert.Equal(7, Missiles());
	}

	[Fact]
	public void WithNoneLeftAndEnoughCoinsTenMissilesAreBought()
	{
		Play play = new Play();
		PlayerPrefs.SetInt("missile", 2);
		PlayerPrefs.SetInt("coins", 150);
		// Holding M fires the two stored missiles; pressing M with none left pauses the game and
		// offers the purchase.
		play.Do("load motoRacing", "down M", "wait 2", "up M", "key M");
		Assert.Equal(2, Missiles());
		Assert.Equal(0, Time.timeScale);
		Assert.Contains(GUI.drawn, d => d.text == "Buy 10 Missiles For 100 Coins");
		play.Do("click buyStyle");
		// Buying costs 100 of the 150 coins, stores 10 missiles and resumes the game.
		Assert.Equal("50 10 1", PlayerPrefs.GetInt("coins") + " " + PlayerPrefs.GetInt("missile") + " " + Time.timeScale);
		Assert.False(Play.Drawn("buyStyle"));
	}

	[Fact]
	public void WithTooFewCoinsTheWindowSendsToTheOfferWall()
	{
		Play play = Race(0);
		PlayerPrefs.SetInt("missile", 0);
		play.Do("load motoRacing", "key M");
		Assert.Contains(GUI.drawn, d => d.text == "Get Free Coins To Buy Missiles");
		play.Do("click closeStyle");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Drawn("buyStyle"));
		// With 5 coins the window offers free coins instead: Close resumes the game, and Buy opens
		// the offer wall and loads playerSelect.
		Assert.Contains("TapjoyPlugin.ShowOffers", play.Do("key M", "click buyStyle"));
		Assert.Equal("playerSelect", Application.loadedLevelName);
		Assert.True(SDKControl.getFC);
	}

	[Fact]
	public void TheComputerCarSitsLowDragsWithSpeedAndDiesOnDeadObj()
	{
		Play play = Race(0);
		GameObject computer = GameObject.Find("computerCar");
		Assert.Equal(-1, computer.rigidbody.centerOfMass.y);
		computer.rigidbody.velocity = new Vector3(0, 0, 50);
		play.Do("wait 0.02");
		Assert.Equal(0.2f, computer.rigidbody.drag, 3);
		Assert.Equal(0.3f, computer.GetComponent<computerCars>().FrontRightWheel.motorTorque, 3);
		play.Do("hit computerCar deadObj");
		Assert.Null(GameObject.Find("computerCar"));
	}

	[Fact]
	public void ObjectsFarBehindTheCameraAreRemoved()
	{
		Play play = Race(0);
		// The first move leaves traffic1 in place and the second removes it, so the cut-off lies
		// between those two placements.
		play.Do("move traffic1 0 0 -15.5");
		Assert.NotNull(GameObject.Find("traffic1"));
		play.Do("move traffic1 0 0 -17");
		Assert.Null(GameObject.Find("traffic1"));
	}
}

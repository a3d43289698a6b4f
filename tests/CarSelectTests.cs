/*
 * Drives the car selection scene: each test reaches it through ToCars on a fresh Play, then sends
 * clicks, swipes, keys and waits. It checks the stored PlayerPrefs, the GUI items drawn and the
 * lines Do returns. A car flag reads 1 while the car is locked and 0 once it is bought.
 */
using UnityEngine;
using Xunit;

public class CarSelectTests
{
	/// <summary>
	/// The second click is the mode button, but "android" is not a button name: it starts the game
	/// as Android and then clicks norBtn.
	/// </summary>
	static Play ToCars(string mode)
	{
		Play play = new Play(mode == "android");
		play.Do("click StartButton", "click " + (mode == "android" ? "norBtn" : mode));
		return play;
	}

	[Fact]
	public void ButtonsAndSwipesMoveBetweenCarsOneToFour()
	{
		Play play = ToCars("norBtn");
		// After Next the row of cars moves over game time, so the two-second wait lets it settle
		// at x = 10.
		play.Do("click nextBtn", "wait 2");
		Assert.Equal("PlayerCar2", PlayerPrefs.GetString("playerSelect"));
		Assert.Equal(10, GameObject.Find("cars").transform.position.x);
		Assert.True(Play.Drawn("priceTex[2]") && Play.Drawn("lockTexture") && Play.Drawn("buyCarBtn"));
		Assert.False(Play.Drawn("selectBtn"));
		// Two leftward swipes from car 2 end on car 1, and four rightward ones from there end on
		// car 4.
		Assert.Contains("sound: swipeSound", play.Do("swipe 600 300 300 300", "swipe 600 300 300 300"));
		Assert.Equal("PlayerCar1", PlayerPrefs.GetString("playerSelect"));
		for (int swipe = 0; swipe < 4; swipe++)
			play.Do("swipe 300 300 600 300");
		Assert.Equal("PlayerCar4", PlayerPrefs.GetString("playerSelect"));
	}

	[Fact]
	public void ACarIsBoughtWithEnoughCoinsElseTheFreeCoinsWindowOpens()
	{
		Play play = ToCars("norBtn");
		PlayerPrefs.SetInt("coins", 60);
		// Car 2 costs 50 here: 60 − 50 leaves 10, its flag drops to 0 and the select button shows.
		play.Do("click nextBtn", "click buyCarBtn");
		Assert.Equal(10, PlayerPrefs.GetInt("coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("car2"));
		Assert.True(Play.Drawn("selectBtn"));
		play.Do("click nextBtn", "click buyCarBtn");
		Assert.True(Play.Drawn("headingStyle"));
		play.Do("click cancelButton");
		Assert.False(Play.Drawn("headingStyle"));
		Assert.Contains("TapjoyPlugin.ShowOffers", play.Do("click buyCarBtn", "click getButton"));
		Assert.Equal("true", PlayerPrefs.GetString("isEarning"));
		Assert.Equal(1, PlayerPrefs.GetInt("car3"));
	}

	[Fact]
	public void FreeCoinsOpenTheOfferWallOnAndroidOnly()
	{
		Assert.Contains("Please Use Android To Run This Function", ToCars("norBtn").Do("click coinsStyle"));
		Assert.Contains("TapjoyPlugin.ShowOffers", ToCars("android").Do("click coinsStyle"));
		Assert.True(SDKControl.getFC);
		Assert.Equal("true", PlayerPrefs.GetString("isEarning"));
		Assert.True(Play.Drawn("server"));
	}

	[Fact]
	public void TheFirstRaceGoesThroughHelpThenSelectStartsTheModesRace()
	{
		Play play = ToCars("kidBtn");
		// The first select goes through the help scene and stores GP and FTS; after that, select
		// goes straight to the race of the mode, here the kid race.
		Assert.Contains("level help", play.Do("click selectBtn"));
		Assert.Equal("GP", PlayerPrefs.GetString("commingFrom"));
		Assert.Equal("true", PlayerPrefs.GetString("FTS"));
		Assert.Contains("level motoRacingKid", play.Do("load playerSelect", "click selectBtn"));
		play.Do("load playerSelect", "click nextBtn");
		Assert.False(Play.Drawn("selectBtn"));
		Assert.Contains("level chooseRace", play.Do("click backBtn"));
		Assert.Contains("level chooseRace", play.Do("click norBtn", "key Escape"));
	}

	[Fact]
	public void HelpGoesOnToTheRaceOrBackToTheMenu()
	{
		Play play = ToCars("polBtn");
		play.Do("click selectBtn");
		Assert.True(Play.Drawn("bg"));
		Assert.Contains("level policeMode", play.Do("key Escape"));
		play.Do("load mainMenu", "click helpStyle");
		Assert.Contains("sound: buttonSound\nlevel mainMenu", play.Do("click button"));
	}
}

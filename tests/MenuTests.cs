/*
 * Tests the menu scenes: first-launch defaults, the ad network codes taken from a server answer or
 * kept from PlayerPrefs, menu and exit dialog buttons, race mode choice, name entry, achievements,
 * the closing screen and sound settings. Each test starts from a fresh Play, so PlayerPrefs and
 * every static begin empty.
 */
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Gives the four stored network codes in the order MM, GP, GO, GE, which the printed config
	/// names Main Menu, Game Play, Game Over and Game Exit.
	/// </summary>
	static string Networks()
	{
		return string.Join(" ", new[] { "MM", "GP", "GO", "GE" }.Select(PlayerPrefs.GetString));
	}

	[Fact]
	public void FirstLaunchWritesTheDefaultsOnce()
	{
		Play play = new Play();
		string[] keys = { "score", "coins", "mode", "highScore", "bonus", "timerM", "timerS", "car1", "car2", "car3", "car4",
			"car5", "car6", "audioLis", "missile", "iconAds", "music", "playerSelect", "PlayerName" };
		// Keys and expected values pair up by position: car1 and car5 start at 0 and the other
		// cars at 1, missile starts at 10 and music at 0.9.
		Assert.Equal("0 0 0 0 0 0 0 0 1 1 1 0 1 1 10 0 0.9 PlayerCar1 Enter Name",
			string.Join(" ", keys.Select(k => Convert(PlayerPrefs.values[k]))));
		// Loading the menu again leaves the stored 3, so the defaults are not written over
		// existing values.
		PlayerPrefs.SetInt("missile", 3);
		play.Do("load mainMenu");
		Assert.Equal(3, PlayerPrefs.GetInt("missile"));
	}

	static string Convert(object value)
	{
		// The invariant culture prints 0.9 with a dot on any machine culture.
		return System.Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	[Fact]
	public void WithoutAnswerTheDefaultNetworksAreStoredAndLaterShown()
	{
		Play play = new Play();
		// With no answer the notice prints and the defaults AM, NA, CB, CB are stored; the menu
		// later shows the AM interstitial, the MM code.
		Assert.Contains("No URL Found Or Internet Connectivity!", play.Do());
		Assert.Equal("AM NA CB CB", Networks());
		Assert.Contains("AMInterstitial.ShowInterstitial", play.Do("wait 10", "load mainMenu"));
	}

	[Fact]
	public void TheConfigLineFromTheServerChoosesTheNetworks()
	{
		IWebProxy direct = HttpClient.DefaultProxy;
		// All HttpClient requests go through the local server, which answers one request with a
		// body whose second line holds the four codes. The finally block restores the proxy even
		// if Do throws.
		HttpClient.DefaultProxy = new WebProxy(Play.Serve("ads\nCB AM NA AM\n"));
		Play play = new Play();
		string printed;
		try
		{
			printed = play.Do();
		}
		finally
		{
			HttpClient.DefaultProxy = direct;
		}
		Assert.Contains("Main Menu = CB\nGame Play = AM\nGame Over = NA\nGame Exit = AM\n", printed);
		Assert.Contains("ChartBoostAndroid.showInterstitial", play.Do("wait 10", "load mainMenu"));
	}

	[Fact]
	public void OfflineAStoredConfigStaysAndAndroidStartsTheAdsFirst()
	{
		Play play = new Play(true);
		string printed = play.Do();
		// On Android the ad SDKs start before the config request fails.
		Assert.True(printed.IndexOf("AMInterstitial.StartSDK") < printed.IndexOf("No URL Found"));
		Assert.Contains("ChartBoostAndroid.init", printed);
		PlayerPrefs.SetString("MM", "CB");
		PlayerPrefs.SetString("GE", "AM");
		play.Do("load mainMenu");
		// Offline, the stored MM and GE codes stay, and GP and GO take their defaults.
		Assert.Equal("CB NA CB AM", Networks());
	}

	[Fact]
	public void MenuButtonsGoToTheirScenes()
	{
		Play play = new Play();
		play.Do();
		// Setting the click by hand and taking one Engine.Step shows the frame in which Start is
		// handled: the loading image is drawn and chooseRace is loaded.
		GUI.click = "StartButton";
		Engine.Step();
		Assert.True(Play.Drawn("loading"));
		Assert.Equal("chooseRace", Application.loadedLevelName);
		foreach (string[] route in new[] { new[] { "MissionButton", "achievements" }, new[] { "SettingButton", "settings" }, new[] { "helpStyle", "help" } })
			Assert.Contains("sound: buttonSound\nlevel " + route[1] + "\n", play.Do("load mainMenu", "click " + route[0]));
		Assert.Equal("MM", PlayerPrefs.GetString("commingFrom"));
	}

	[Fact]
	public void EscapeOpensTheExitDialog()
	{
		Play play = new Play(true);
		play.Do();
		PlayerPrefs.SetString("GE", "AM");
		Assert.Contains("AMInterstitial.ShowInterstitial", play.Do("key Escape"));
		Assert.True(Play.Drawn("exitStyle"));
		// In the exit dialog, More shows a ChartBoost interstitial and then caches the next one. A
		// second Escape closes the dialog.
		Assert.Contains("ChartBoostAndroid.showInterstitial\nChartBoostAndroid.cacheInterstitial", play.Do("click moreStyle"));
		play.Do("key Escape");
		Assert.False(Play.Drawn("exitStyle"));
		Assert.Contains("open URL: market://details?id=advance.car.racing", play.Do("key Escape", "click rateStyle"));
		Assert.EndsWith("quit\n", play.Do("click exitStyle"));
		Assert.True(Application.quit);
	}

	[Fact]
	public void RaceModeIsChosenAndBackGoesToTheMenu()
	{
		Play play = new Play();
		play.Do("click StartButton");
		foreach (string[] choice in new[] { new[] { "norBtn", "0" }, new[] { "polBtn", "2" }, new[] { "kidBtn", "1" } })
		{
			Assert.Contains("level playerSelect", play.Do("click " + choice[0]));
			Assert.Equal(choice[1], PlayerPrefs.GetInt("mode").ToString());
			play.Do("load chooseRace");
		}
		Assert.Contains("level mainMenu", play.Do("click backStyle"));
		play.Do("click StartButton");
		Assert.Contains("level mainMenu", play.Do("key Escape"));
	}

	static string NameField()
	{
		// Single also throws unless exactly one text field is drawn.
		return GUI.drawn.Single(d => d.kind == "TextField").text;
	}

	[Fact]
	public void ANameIsSavedAndAnEmptyOneIsNot()
	{
		Play play = new Play();
		play.Do("click StartButton", "type Bob", "click saveNameStyle");
		Assert.Equal("Bob", PlayerPrefs.GetString("PlayerName"));
		// Right after saving, the field shows one dot, after three seconds four dots, and after
		// five seconds the name again.
		Assert.Equal("Please Wait.", NameField());
		play.Do("wait 3");
		Assert.Equal("Please Wait....", NameField());
		play.Do("wait 2");
		Assert.Equal("Bob", NameField());
		// An empty name shows the prompt and keeps the saved name.
		play.Do("type ", "click saveNameStyle");
		Assert.Equal("Enter Name", NameField());
		Assert.Equal("Bob", PlayerPrefs.GetString("PlayerName"));
	}

	[Fact]
	public void AchievementsGoBackToTheMenu()
	{
		Play play = new Play();
		play.Do("click MissionButton");
		Assert.Contains("level mainMenu", play.Do("click button"));
		play.Do("click MissionButton");
		Assert.Contains("level mainMenu", play.Do("key Escape"));
	}

	[Fact]
	public void TheExitScreenShowsItsButtonAfterEightSeconds()
	{
		Play play = new Play();
		// At 7.9 seconds the text is still there without the exit button; by 8.1 seconds the text
		// and the loading object are gone.
		play.Do("load closing", "wait 7.9");
		Assert.NotNull(GameObject.Find("txt"));
		Assert.False(Play.Drawn("exitStyle"));
		play.Do("wait 0.2");
		Assert.Null(GameObject.Find("loading"));
		Assert.Null(GameObject.Find("txt"));
		Assert.EndsWith("sound: buttonSound\nquit\n", play.Do("click exitStyle"));
	}

	[Fact]
	public void SoundFollowsTheSavedSetting()
	{
		Play play = new Play();
		play.Do("load mainMenu");
		Assert.Equal(0.9f, GameObject.Find("audioPlayer").audio.volume);
		Assert.Contains("sound: buttonSound", play.Do("key Escape"));
		// With audioLis at 0 the listener pauses, the menu music is silent and the buttons play no
		// sound.
		PlayerPrefs.SetInt("audioLis", 0);
		play.Do("load mainMenu");
		Assert.True(AudioListener.pause);
		Assert.Equal(0, GameObject.Find("audioPlayer").audio.volume);
		Assert.DoesNotContain("sound:", play.Do("key Escape", "click StartButton"));
		// With audioLis missing, chooseRace stores music 0.7 and unpauses the listener.
		PlayerPrefs.values.Remove("audioLis");
		play.Do("load chooseRace");
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("music"));
		Assert.False(AudioListener.pause);
	}
}

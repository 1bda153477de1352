/*
 * Drives the menu, loading, score and store screens through taps, then checks what they show,
 * which scenes load and which PlayerPrefs keys are written. Each test builds on the clean state
 * the Play base class sets up and reaches screens only through Load and Tap, which run the engine
 * forward after each action so the screens can change.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Returns the name of the named object's main texture, which the car tray tests use to read a
	/// car's state, such as "car2 disabled".
	/// </summary>
	static string Texture(string name) { return Find(name).renderer.sharedMaterial.mainTexture.name; }

	[Fact]
	public void MainMenu_OpensScreensAndScoresAndAPaidRemoveAdsStaysDisabled()
	{
		// The short 0.1 s load matters: the first Help tap is expected to open nothing, and only
		// the second tap, 0.8 s later, brings up the help screen.
		Load("MenuScene", 0.1f);
		Tap("Help");
		Assert.Null(Find("HelpMenuItemManager(Clone)"));
		Tap("Help");
		Assert.NotNull(Find("HelpMenuItemManager(Clone)"));
		Tap("BackToHomeButton");
		Tap("SelectTrack");
		Assert.NotNull(Find("DifficultyMenuItemManager(Clone)"));
		Tap("Cancel");
		// Sounds are cleared here so that the next assertion sees only the single click from the
		// back tap.
		Engine.Sounds.Clear();
		Tap("BackToHomeButton");
		Assert.Equal(new[] { "click" }, Engine.Sounds);
		Assert.NotNull(Find("MainMenuItemManager(Clone)"));
		// A paid answer lets the RemoveAds purchase succeed and store 1 under RemovedAds.
		AppStore.mbAnswerPaid = true;
		Tap("RemoveAds");
		Assert.Equal(1, PlayerPrefs.GetInt("RemovedAds"));
		// Once ads are removed, taps before and after a scene reload must make no sound at all.
		Engine.Sounds.Clear();
		Tap("RemoveAds");
		Load("MenuScene");
		Tap("RemoveAds");
		Assert.Empty(Engine.Sounds);
		// The Scores tap runs for 1.5 s rather than the default 0.8 s before ScoreScene is
		// expected.
		Tap("Scores", 1.5f);
		Assert.Equal("ScoreScene", Engine.SceneName);
	}

	[Fact]
	public void Help_HidesTheTitleWhileOpen()
	{
		Load("MenuScene");
		Tap("Help");
		Assert.Null(Find("Title"));
		Assert.NotNull(Find("Blocks"));
		Tap("BackToHomeButton");
		Assert.NotNull(Find("Title"));
		Assert.NotNull(Find("MainMenuItemManager(Clone)"));
	}

	[Theory]
	[InlineData("Easy", 0)]
	[InlineData("Medium", 1)]
	[InlineData("Hard", 2)]
	[InlineData("Extreme", 3)]
	public void Difficulty_ShowsATipCancelsAndStoresTheLevelForTheGame(string button, int level)
	{
		Load("MenuScene");
		Tap("SelectTrack");
		// The tip may be any one of these four texts, so the assertion accepts the whole set.
		Assert.Contains(Text("Tip"), new[] { "All Points Are\nMultiplied By the\nSelected Difficulty", "Collect Yellow\nAvoid Red",
			"You can Select\nYour own tracks\nfrom the library", "The Game is\nInfluenced By\nMusic\nChoose Your Track\nWisely" });
		Assert.Null(Find("Title"));
		Assert.Null(Find("Blocks"));
		Assert.Null(Find("Speaker"));
		Tap("Cancel");
		Assert.NotNull(Find("Title"));
		Assert.NotNull(Find("Blocks"));
		Assert.NotNull(Find("Speaker"));
		Tap("SelectTrack");
		// The button sets the stored level, so Easy gives 0 and Extreme gives 3, and one second
		// later GameScene has loaded.
		Tap(button, 1);
		Assert.Equal(level, PlayerPrefs.GetInt("Difficulty"));
		Assert.Equal("GameScene", Engine.SceneName);
	}

	[Theory]
	[InlineData("playGame", "GameScene", 0)]
	[InlineData("loadHome", "MenuScene", 1)]
	[InlineData("loadStore", "StoreScene", 1)]
	[InlineData("loadScore", "ScoreScene", 0)]
	[InlineData("rePlay", "GameScene", 1)]
	public void Loading_LoadsWhatUserdataNamesAfterItsEntry(string userdata, string scene, float timeScale)
	{
		Load("MenuScene");
		ScreenManager screens = Get<ScreenManager>("ScreenManager");
		// A time scale of zero is set first, so the final check shows whether the load left it at
		// 0, as for playGame and loadScore, or set it to 1.
		Time.timeScale = 0;
		screens.userdata = userdata;
		screens.LoadScreen("LoadingItemManager");
		Engine.Run(0.5f);
		Assert.NotNull(Find("LoadingItemManager(Clone)"));
		Assert.Equal("MenuScene", Engine.SceneName);
		// After 0.5 s the loading screen is up and the scene is unchanged, and after 0.3 s more
		// the scene named by userdata has loaded.
		Engine.Run(0.3f);
		Assert.Equal(scene, Engine.SceneName);
		Assert.Equal(timeScale, Time.timeScale);
	}

	[Fact]
	public void OwnTrack_IsStoredAndPlayedAndThenSelectOwnSongIsDisabled()
	{
		// The library pick returns the 70 s test file, whose name is the 56-character Title.
		MusicPicker.LibraryFile = LongPath;
		Load("MenuScene");
		Tap("SelectTrack");
		Tap("SelectOwnSong", 1.5f);
		Assert.Equal("GameScene", Engine.SceneName);
		Assert.Equal(LongPath, PlayerPrefs.GetString("MusicURL"));
		Assert.Equal(Title, PlayerPrefs.GetString("MusicTitle"));
		Assert.Equal(70, PlayerPrefs.GetFloat("MusicDuration"), 2);
		AudioSource audio = Find("Equalizer").audio;
		Assert.True(audio.isPlaying);
		// The playing clip has the Title as its name but is a different object from the clip the
		// base class registers.
		Assert.NotSame(Long, audio.clip);
		Assert.Equal(Title, audio.clip.name);
		// The 56-character title is cut to its first 50 characters plus "...".
		Assert.Equal(Title.Substring(0, 50) + "...", Text("TrackTitle"));
		Load("MenuScene");
		Tap("SelectTrack");
		Tap("SelectOwnSong");
		Assert.NotNull(Find("DifficultyMenuItemManager(Clone)"));
	}

	[Fact]
	public void ScoreTable_ShowsTopTenCutAt30AndLinksGameCenterAndBack()
	{
		// Rank 1 gets a 40-character name and a score, rank 2 gets a name with no score, and the
		// other ranks stay empty.
		PlayerPrefs.SetString("HighScoreTrack_1", new string('x', 40));
		PlayerPrefs.SetInt("HighScoreValue_1", 900);
		PlayerPrefs.SetString("HighScoreTrack_2", "Short");
		Load("ScoreScene");
		// Names are cut to 30 characters: the 40 x's become 27 x's plus "...".
		Assert.Equal("1. " + new string('x', 27) + "...", Text("Name1"));
		Assert.Equal("900", Text("Score1"));
		Assert.Equal("2. Short", Text("Name2"));
		// A rank with no stored value shows an empty score, and an empty rank such as 10 shows
		// only its number.
		Assert.Equal("", Text("Score2"));
		Assert.Equal("10. ", Text("Name10"));
		int shown = Social.LeaderboardsShown;
		Tap("GameCenter");
		Assert.Equal(shown + 1, Social.LeaderboardsShown);
		Tap("BackButton");
		Assert.Equal("MenuScene", Engine.SceneName);
	}

	[Fact]
	public void CarTray_BuysAndSelectsCar2AndBackReturnsToTheMenu()
	{
		Load("StoreScene");
		Assert.Equal("car1 selected", Texture("car1"));
		Assert.Equal("car2 disabled", Texture("car2"));
		AppStore.mbAnswerPaid = true;
		Tap("car2");
		Assert.Equal(1, PlayerPrefs.GetInt("BoughtCar1"));
		Assert.Equal(1, PlayerPrefs.GetInt("CarSelected"));
		Assert.Equal("car2 selected", Texture("car2"));
		// With purchases now unpaid, the car2 taps still succeed, because car2 was already bought
		// under BoughtCar1.
		AppStore.mbAnswerPaid = false;
		Tap("car1");
		Assert.Equal(0, PlayerPrefs.GetInt("CarSelected"));
		Assert.Equal("car1 selected", Texture("car1"));
		Tap("car2");
		Assert.Equal(1, PlayerPrefs.GetInt("CarSelected"));
		Load("StoreScene");
		// The selection survives a reload of the store scene.
		Assert.Equal("car2 selected", Texture("car2"));
		Tap("BackButton");
		Assert.Equal("MenuScene", Engine.SceneName);
	}

	[Fact]
	public void Purchase_UnpaidLeavesNoKeyAndNothingChanged()
	{
		Load("MenuScene");
		// Without a paid answer, each tap only clicks and no RemovedAds key is written.
		Tap("RemoveAds");
		Tap("RemoveAds");
		Assert.Equal(new[] { "click", "click" }, Engine.Sounds);
		Assert.False(PlayerPrefs.HasKey("RemovedAds"));
		Load("StoreScene");
		Tap("car2");
		// The unpaid car2 tap writes no BoughtCar1 key and leaves car1 selected.
		Assert.False(PlayerPrefs.HasKey("BoughtCar1"));
		Assert.Equal(0, PlayerPrefs.GetInt("CarSelected"));
		Assert.Equal("car1 selected", Texture("car1"));
		Assert.Equal("car2 disabled", Texture("car2"));
	}
}

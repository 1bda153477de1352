/*
 * Tests the game scene's rules by setting state directly on its managers and then reading back
 * prefs, texts, statistics and object counts. The tests cover the top-ten table, the score bands
 * on the complete popup, invalid tracks, how difficulty changes spawns, how speed is set from
 * beats, steering limits, the shield blink, equalizer bars, the score floor and car model
 * animations.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	static string Table()
	{
		// Joins the ten ranks as name followed by value, so a full table reads like
		// "t1000,t900,…".
		return string.Join(",", Enumerable.Range(1, 10).Select(i => PlayerPrefs.GetString("HighScoreTrack_" + i) + PlayerPrefs.GetInt("HighScoreValue_" + i)));
	}

	static int Save(int score, string song)
	{
		Score._Score = score;
		Get<TextMesh>("TrackTitle").text = song;
		Score.saveScoreForTrack();
		// Returns the TotalScore statistic after the save, or 0 if it was never set.
		return Kongregate.Statistics.GetValueOrDefault("TotalScore");
	}

	[Fact]
	public void TopTen_InsertsAtTheFirstRankItBeatsOrTiesAndShiftsTheRestDown()
	{
		// Seeds ranks 1 to 10 with the scores 1000 down to 100, all under the name "t".
		for(int i = 1;i<=10;i++)
		{
			PlayerPrefs.SetString("HighScoreTrack_" + i, "t");
			PlayerPrefs.SetInt("HighScoreValue_" + i, 1100 - 100 * i);
		}
		Engine.LoadScene("GameScene");
		// A score of 650 goes in at rank 5, and the old rank 10 entry of 100 falls off the table.
		Assert.Equal(650, Save(650, "a"));
		Assert.Equal("t1000,t900,t800,t700,a650,t600,t500,t400,t300,t200", Table());
		// Scores of 150 and 0 are below the last rank of 200, so the table stays the same and
		// TotalScore stays 650.
		Assert.Equal(650, Save(150, "b"));
		Assert.Equal(650, Save(0, "c"));
		Assert.Equal("t1000,t900,t800,t700,a650,t600,t500,t400,t300,t200", Table());
		// A score of 1000 ties rank 1 and goes in ahead of it, moving every other entry down one
		// rank.
		Assert.Equal(1000, Save(1000, "d"));
		Assert.Equal("d1000,t1000,t900,t800,t700,a650,t600,t500,t400,t300", Table());
	}

	/// <summary>
	/// Each case sits at the bottom edge of a band: 20000 still gives "Amazing" and 20001 gives
	/// "Magnificent".
	/// </summary>
	[Theory]
	[InlineData(20001, "Magnificent. You Scored")]
	[InlineData(20000, "That was Amazing!!! You Scored")]
	[InlineData(10000, "That was Good. You Scored")]
	[InlineData(5000, "Almost There Try Again. You Scored")]
	[InlineData(1000, "Can Do Better Than That. You Scored")]
	[InlineData(0, "Wanna Try Again. You Scored")]
	public void CompletePopup_ReviewsTheScoreByBand(int score, string review)
	{
		Engine.LoadScene("GameScene");
		Score._Score = score;
		Get<ScreenManager>("ScreenManager").LoadScreen("CompletePopUpItemManager");
		Engine.Run(0.5f);
		Assert.Equal(review, Text("Review"));
		Assert.Equal(score.ToString(), Text("ScoreValue"));
	}

	[Theory]
	[InlineData("HomeButton", "MenuScene")]
	[InlineData("RetryButton", "GameScene")]
	public void CompletePopup_HomeAndRetryLoadThroughTheLoadingScreen(string button, string scene)
	{
		Engine.LoadScene("GameScene");
		Get<ScreenManager>("ScreenManager").LoadScreen("CompletePopUpItemManager");
		Engine.Run(0.5f);
		// The tap runs for 0.5 s, which is expected to show the loading screen, and the target
		// scene follows 0.5 s later.
		Tap(button, 0.5f);
		Assert.NotNull(Find("LoadingItemManager(Clone)"));
		Engine.Run(0.5f);
		Assert.Equal(scene, Engine.SceneName);
		Assert.Null(Find("CompletePopUpItemManager(Clone)"));
	}

	[Theory]
	[InlineData("/music/song.ogg", 70, "")]
	[InlineData("", 70, "")]
	[InlineData(null, 30, "0:00")]
	[InlineData(null, 0, "0:00")]
	public void Track_InvalidPathOrUnderAMinuteShowsTheInvalidPopup(string url, float duration, string time)
	{
		// A duration of 0 sets no prefs and registers the 30 s clip, while the other cases play
		// from the library with a bad path or a 30 s duration.
		if(duration == 0)
			Scenes.Register(Short);
		else
		{
			PlayerPrefs.SetInt("PlayFromLibrary", 1);
			PlayerPrefs.SetString("MusicURL", url ?? LongPath);
			PlayerPrefs.SetFloat("MusicDuration", duration);
		}
		Load("GameScene", 1);
		Assert.Equal("INVALID TRACK", Text("TrackTitle"));
		Assert.Equal(time, Text("TrackTime"));
		Assert.False(Find("Equalizer").audio.isPlaying);
		Assert.Null(Find("HudMenuItemManager(Clone)"));
		// Even after 8 s the obstacle manager is still waiting for its start signal, so the game
		// never starts.
		Engine.Run(8);
		Assert.True(Get<ObstacleManager>("ObstacleManager").mbWaitingForStartSignal);
		Tap("HomeButton", 1.5f);
		Assert.Equal("MenuScene", Engine.SceneName);
	}

	[Fact]
	public void Obstacles_BecomeBonusesAboveTheStoredDifficulty()
	{
		// Each run reseeds Random with 7 and starts spawning right away, so the easy and extreme
		// runs get the same sequence and can be compared.
		int[] spawn(int difficulty)
		{
			PlayerPrefs.SetInt("Difficulty", difficulty);
			Random.seed = 7;
			Engine.LoadScene("GameScene");
			Get<ObstacleManager>("ObstacleManager").mbWaitingForStartSignal = false;
			Engine.Run(6);
			return new[] { Count("Obstacle(Clone)"), Count("Bonus(Clone)") };
		}
		int[] easy = spawn(0), extreme = spawn(3);
		Assert.True(extreme[0] > 5);
		// Both runs spawn the same total number of objects, and extreme has at least 3 fewer
		// bonuses than easy.
		Assert.Equal(easy.Sum(), extreme.Sum());
		Assert.True(easy[1] - extreme[1] >= 3);
	}

	[Theory]
	[InlineData(1.1f, 3)]
	[InlineData(1.6f, 2.8f)]
	[InlineData(3, 2)]
	[InlineData(1, 2)]
	public void ValuesFromBeats_SeedsThenPacesByTheMeanVolumeChange(float volume, float speed)
	{
		Engine.LoadScene("GameScene");
		ObstacleManager obstacles = Get<ObstacleManager>("ObstacleManager");
		obstacles._CameraScr.mfTargetSpeed = 0;
		// The first call, with two values, must leave the target speed at 0, and only the next
		// single value sets it.
		obstacles.ValuesFromBeats(new[] { 1.5f, 0.5f });
		Assert.Equal(0, obstacles._CameraScr.mfTargetSpeed);
		obstacles.ValuesFromBeats(new[] { volume });
		// For example, a volume of 1.1 gives a speed of 3 and a volume of 3 gives a speed of 2,
		// both to 4 decimals.
		Assert.Equal(speed, obstacles._CameraScr.mfTargetSpeed, 4);
	}

	[Fact]
	public void Steering_StaysWithinTheRoadWhileAKeyIsHeld()
	{
		Load("GameScene", Engine.FrameTime);
		Get<CameraScr>("Main Camera").BeginCameraMove();
		foreach(string key in new[] { "right", "left" })
		{
			var xs = new List<float>();
			Input.SetKey(key, true);
			// The right key is held first and the left key second, so the left run starts from
			// wherever the right run ended.
			for(int i = 0;i<100;i++)
			{
				Engine.Step();
				xs.Add(Find("Main Camera").transform.position.x);
			}
			Input.SetKey(key, false);
			Assert.InRange(xs.Max(), -4.5f, 4.5001f);
			Assert.InRange(xs.Min(), -4.5001f, 4.5f);
			// After 100 frames the camera rests on the edge of the held key's side, at +4.5 or
			// −4.5.
			Assert.Equal(key == "right" ? 4.5f : -4.5f, xs.Last(), 3);
		}
	}

	[Fact]
	public void Shield_SecondPressBlinksEverFasterThenDrops()
	{
		Load("GameScene");
		Hold("space");
		Hold("space");
		Renderer car = Find("Car").renderer;
		var changes = new List<int>();
		string material = car.sharedMaterial.name;
		// Records every frame on which the car's material name changes, and checks that the car is
		// invisible while a shield object exists.
		for(int frame = 0;frame<200;frame++)
		{
			if(Find("Shield(Clone)") != null)
				Assert.True(Get<CarScript>("Car").Invisible);
			Engine.Step();
			if(car.sharedMaterial.name != material)
			{
				material = car.sharedMaterial.name;
				changes.Add(frame);
			}
		}
		// Exactly 9 material changes are expected, with gaps that never grow, and the car ends on
		// the "Car" material.
		Assert.Equal(9, changes.Count);
		for(int i = 2;i<changes.Count;i++)
			Assert.True(changes[i] - changes[i - 1] <= changes[i - 1] - changes[i - 2]);
		Assert.Equal("Car", material);
		Assert.Null(Find("Shield(Clone)"));
		Assert.False(Get<CarScript>("Car").Invisible);
	}

	[Theory]
	[InlineData(-1, 10)]
	[InlineData(0.55f, 5)]
	[InlineData(2, 1)]
	public void EqualizerBar_LightsUnitsCountingDownFromFullVolume(float level, int lit)
	{
		Engine.LoadScene("GameScene");
		EqualizerBar bar = Get<EqualizerBar>("EqualizerBar0");
		// A level of −1 lights all 10 units, 0.55 lights 5 and 2 lights 1.
		bar.setVolumeLevel(level);
		Assert.Equal(lit, bar._EqualizerUnits.Count(u => u.activeSelf));
	}

	[Theory]
	[InlineData(100, -500, 0)]
	[InlineData(300, -200, 100)]
	public void Score_NeverDropsBelowZero(int score, int change, int expected)
	{
		Engine.LoadScene("GameScene");
		Score._Score = score;
		// A change that would take the score below zero stops at 0, for example 100 − 500 gives 0,
		// while 300 − 200 gives 100.
		Score.addScore(change);
		Assert.Equal(expected, Score._Score);
		Assert.Equal(expected.ToString(), Text("Score"));
	}

	[Theory]
	[InlineData(0, 7, 0)]
	[InlineData(1, 11.1f, -0.7f)]
	public void Car_SelectedModelOpensThenHovers(int car, float hover, float z)
	{
		PlayerPrefs.SetInt("CarSelected", car);
		Load("GameScene", 0.3f);
		Assert.Null(Find("CarModel" + (1 - car) + "(Clone)"));
		GameObject model = Find("CarModel" + car + "(Clone)");
		Assert.Equal(z, model.transform.localPosition.z, 4);
		AnimationState[] states = model.GetComponent<Animation>().Cast<AnimationState>().ToArray();
		Assert.True(states[0].time > 0);
		// With the 0.3 s load, the first check falls at hover − 0.3 s and the second at hover +
		// 0.3 s, so for car 0 these are 6.7 s and 7.3 s, on either side of the 7 s hover start.
		Engine.Run(hover - 0.6f);
		Assert.Equal(0, states[1].time);
		Engine.Run(0.6f);
		Assert.True(states[1].time > 0);
		Assert.Equal(0, states[0].time);
	}
}

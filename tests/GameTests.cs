using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	static Transform Camera { get { return Find("Main Camera").transform; } }

	[Fact]
	public void Track_ShowsTitleCountdownAndProgressThenStartsObstaclesAndCameraAfter7s()
	{
		Load("GameScene", 4.5f);
		Equalizer equalizer = Get<Equalizer>("Equalizer");
		Assert.True(equalizer.audio.isPlaying);
		Assert.Same(Long, equalizer.audio.clip);
		Assert.Equal(Title.Substring(0, 50) + "...", Text("TrackTitle"));
		Assert.Equal("1:05", Text("TrackTime"));
		Assert.Equal(4.5f / 70, equalizer._AudioBar._Completion, 3);
		Assert.Equal(-20 * (1 - equalizer._AudioBar._Completion), equalizer._AudioBar.transform.position.x, 3);
		Assert.True(equalizer._ObstacleManager.mbWaitingForStartSignal);
		Engine.Run(2);
		Assert.True(equalizer._ObstacleManager.mbWaitingForStartSignal);
		Assert.Equal(0, Camera.position.z);
		Engine.Run(1);
		Assert.False(equalizer._ObstacleManager.mbWaitingForStartSignal);
		Assert.True(Camera.position.z > 0);
	}

	[Fact]
	public void Spectrum_GivesSixBandValuesToTheBarsEveryHalfSecond()
	{
		Load("GameScene", 0.6f);
		EqualizerBar[] bars = Get<Equalizer>("Equalizer")._EqualizerBars;
		float[] first = bars.Select(b => b._VolumeLevel).ToArray();
		Assert.All(first, v => Assert.True(v != 0 && float.IsFinite(v)));
		Assert.Equal(2 * first[1] - 0.5f, first[4], 4);
		Assert.Equal(2 * first[2] - 0.5f, first[5], 4);
		Assert.Contains(bars, b => b._EqualizerUnits.Count(u => u.activeSelf) < 10);
		Engine.Run(0.5f);
		Assert.NotEqual(first, bars.Select(b => b._VolumeLevel).ToArray());

		// A silent start gives finite values, and the pacing follows the music after it.
		Scenes.Register(Clip(Path.Combine(Path.GetTempPath(), "drive-tests", "quiet.wav"), 70, 2));
		Load("GameScene", 0.6f);
		bars = Get<Equalizer>("Equalizer")._EqualizerBars;
		Assert.All(bars, b => Assert.True(float.IsFinite(b._VolumeLevel)));
		Engine.Run(12);
		Assert.NotEqual(2, Get<CameraScr>("Main Camera").mfTargetSpeed);
	}

	[Fact]
	public void RoadCurve_EasesOnceObstaclesBeginAndShaderAndHorizonFollow()
	{
		Load("GameScene", 6.5f);
		CurvedControls curve = Get<CurvedControls>("Equalizer");
		Assert.Equal(0, curve.Offset.x);
		Assert.Equal(0, curve.Offset.y);
		Engine.Run(4);
		Vector2 offset = curve.Offset;
		Assert.InRange(System.Math.Abs(offset.x), 1, 10);
		Assert.InRange(System.Math.Abs(offset.y), 1, 10);
		foreach(Material material in new[] { curve.Mats[0], Find("Horizon").renderer.sharedMaterial })
		{
			Assert.Equal(offset.x, material.GetVector("_QOffset").x);
			Assert.Equal(offset.y, material.GetVector("_QOffset").y);
		}
		Assert.Equal(offset.x * 0.5f, Find("Horizon").transform.position.x, 4);
		Assert.Equal(offset.y * 0.5f + 3, Find("Horizon").transform.position.y, 4);
	}

	[Fact]
	public void Obstacles_SpawnInLanes300AheadInARingOf30()
	{
		Load("GameScene", 7);
		GameObject first = null;
		Until(() => (first = Engine.objects().FirstOrDefault(g => g.name == "Obstacle(Clone)" || g.name == "Bonus(Clone)")) != null);
		Assert.Contains(System.Math.Round(first.transform.position.z - Camera.position.z), new double[] { 260, 280, 300, 320, 340 });
		Assert.Contains(first.transform.position.x, new[] { -3.5f, 0, 3.5f });
		Assert.Equal(0.6f, first.transform.position.y, 4);
		Engine.Run(30);
		Assert.Equal(30, Count("Obstacle(Clone)") + Count("Bonus(Clone)"));
	}

	[Fact]
	public void Road_KeepsThreeSectionsAndReplacesTheOneBehindAtEachBoundary()
	{
		Engine.LoadScene("GameScene");
		Material road = new Material("Test");
		Get<PathManager>("PathManager")._SharedMaterial = road;
		Engine.Run(0.04f);
		System.Func<string> sections = () => string.Join(",", Engine.objects(true).Where(g => g.name.StartsWith("RoadSection")).Select(g => g.transform.position.z).OrderBy(z => z));
		Assert.Equal("0,434,868", sections());
		Assert.All(Engine.objects(true).Where(g => g.name == "RoadSurface"), g => Assert.Same(road, g.renderer.sharedMaterial));
		Until(() => Camera.position.z >= 434);
		Assert.Equal("434,868,1302", sections());
		Until(() => Camera.position.z >= 868);
		Assert.Equal("868,1302,1736", sections());
	}

	[Fact]
	public void Driving_MovesForwardAndKeysAndEdgeTouchesSteerAndRoll()
	{
		Load("GameScene", 7.5f);
		float z = Camera.position.z;
		Hold("right", 0.2f);
		Assert.Equal(3, Camera.position.x, 3);
		Assert.Equal(-6, Camera.eulerAngles.z, 3);
		Assert.Equal(-3, Find("Car").transform.localEulerAngles.z, 3);
		Hold("left", 0.1f);
		Assert.Equal(1.5f, Camera.position.x, 3);
		Input.touches = new[] { new Touch { position = new Vector2(50, 320) } };
		Engine.Run(0.1f);
		Assert.Equal(0, Camera.position.x, 3);
		Assert.NotNull(Find("LeftButton"));
		Input.touches = new Touch[0];
		Engine.Step();
		Assert.Null(Find("LeftButton"));
		Input.touches = new[] { new Touch { position = new Vector2(480, 320) } };
		Engine.Run(0.1f);
		Assert.Equal(0, Camera.position.x, 3);
		Input.touches = new[] { new Touch { position = new Vector2(910, 320) } };
		Engine.Run(0.1f);
		Assert.Equal(1.5f, Camera.position.x, 3);
		Assert.NotNull(Find("RightButton"));
		Assert.True(Camera.position.z > z);
	}

	[Fact]
	public void Car_HitCostsAndShakesAndSoundsAndShowsTextAndBonusPays()
	{
		int penalty = 400, bonus = 100;
		PlayerPrefs.SetInt("Difficulty", 1);
		Load("GameScene");
		Score._Score = 1000;
		Drop(true);
		Assert.Equal(1000 - penalty, Score._Score);
		Assert.Equal(new[] { "hit" }, Engine.Sounds);
		Assert.Equal("-" + penalty + " pts", Text("ScoreIndicator(Clone)"));
		Transform indicator = Find("ScoreIndicator(Clone)").transform;
		Material text = indicator.renderer.material;
		float y = indicator.localPosition.y, alpha = text.color.a;
		Engine.Step();
		Assert.NotEqual(0, Camera.eulerAngles.x);
		Engine.Run(0.25f);
		Assert.InRange(indicator.localPosition.y - y, 0.8f, 1.2f);
		Assert.InRange(text.color.a, alpha * 0.7f, alpha * 0.8f);
		Engine.Run(0.35f);
		Assert.Equal(y + 2, indicator.localPosition.y, 3);
		Assert.InRange(text.color.a, alpha * 0.35f, alpha * 0.45f);
		Assert.NotNull(Find("ScoreIndicator(Clone)"));
		Engine.Run(0.5f);
		Assert.Null(Find("ScoreIndicator(Clone)"));
		Drop(false);
		Assert.Equal(1000 - penalty + bonus, Score._Score);
		Assert.False(Find("Bonus(Clone)").renderer.enabled);
		Assert.Equal("+" + bonus + " pts", Text("ScoreIndicator(Clone)"));
	}

	[Fact]
	public void Shield_RaisedFromPauseIgnoresHitsAndSpaceDropsIt()
	{
		Load("GameScene");
		Tap("PauseButton");
		Tap("Shield");
		Tap("PlayButton");
		Renderer car = Find("Car").renderer;
		Assert.Equal("CarInvisible", car.sharedMaterial.name);
		Assert.NotNull(Find("Shield(Clone)"));
		Score._Score = 1000;
		Drop(true);
		Assert.Equal(1000, Score._Score);
		Assert.DoesNotContain("hit", Engine.Sounds);
		Hold("space");
		Engine.Run(3.5f);
		Assert.Equal("Car", car.sharedMaterial.name);
		Assert.Null(Find("Shield(Clone)"));
		Drop(true);
		Assert.Equal(800, Score._Score);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0.5f)]
	public void Jump_LiftsTheCarAlongOneSinePeriod(float frameTimeScale)
	{
		Load("GameScene");
		Time.timeScale = frameTimeScale;
		Transform car = Find("Car").transform;
		float y = car.localPosition.y;
		Hold("space");
		Engine.Run(3.1f / frameTimeScale);
		Assert.InRange(car.localPosition.y - y, 0.95f, 1.05f);
		Engine.Run(3 / frameTimeScale);
		float end = car.localPosition.y;
		Assert.InRange(end - y, 0, 0.05f);
		Engine.Run(0.5f);
		Assert.Equal(end, car.localPosition.y);
	}

	[Fact]
	public void Score_Adds10Every2sThenCompletePopupShowsSavesAndSubmitsIt()
	{
		Load("GameScene", Engine.FrameTime);
		Get<ObstacleManager>("ObstacleManager")._Debug = true;
		Engine.Run(7);
		Assert.Equal(0, Score._Score);
		Engine.Run(10);
		Assert.InRange(Score._Score, 40, 50);
		Engine.Run(54);
		int score = Score._Score;
		string song = Text("TrackTitle");
		Assert.InRange(score, 280, 320);
		Assert.False(Find("Equalizer").audio.isPlaying);
		Assert.True(Get<ObstacleManager>("ObstacleManager").mbWaitingForStartSignal);
		Assert.Equal("Can Do Better Than That. You Scored", Text("Review"));
		Assert.Equal(score.ToString(), Text("ScoreValue"));
		Assert.Equal(song, Text("SongName"));
		Assert.Equal(score, PlayerPrefs.GetInt("HighScoreValue_1"));
		Assert.Equal(song, PlayerPrefs.GetString("HighScoreTrack_1"));
		Assert.Equal(score, Kongregate.Statistics["TotalScore"]);
		Tap("StoreButton");
		Assert.Equal("StoreScene", Engine.SceneName);
	}

	[Fact]
	public void Pause_StopsAudioCarAndTimeThenPlayRetryAndHomeWork()
	{
		Load("GameScene", 6.5f);
		AudioSource audio = Find("Equalizer").audio;
		Animation car = Get<Animation>("CarModel0(Clone)");
		Assert.False(car.isPlaying);
		Tap("PauseButton");
		Assert.Equal(0, Time.timeScale);
		Assert.False(audio.isPlaying);
		Assert.All(car.Cast<AnimationState>(), s => Assert.Equal(0, s.speed));
		float z = Camera.position.z, played = audio.time;
		string time = Text("TrackTime");
		Engine.Run(1);
		Assert.Equal(z, Camera.position.z);
		Assert.Equal(time, Text("TrackTime"));
		Assert.False(car.isPlaying);
		Tap("PlayButton");
		Assert.True(car.isPlaying);
		Assert.Equal(1, Time.timeScale);
		Assert.True(audio.isPlaying);
		Assert.InRange(audio.time, played, played + 1);
		Assert.All(car.Cast<AnimationState>(), s => Assert.Equal(1, s.speed));
		Assert.True(Camera.position.z > z);
		Tap("PauseButton");
		Tap("RetryButton", 1.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.InRange(Find("Equalizer").audio.time, 0, 1);
		Tap("PauseButton");
		Tap("HomeButton", 1);
		Assert.Equal("MenuScene", Engine.SceneName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Effects_RunInTheMenuAndTheGame()
	{
		Load("MenuScene", Engine.FrameTime);
		GameObject title = Find("Title");
		Assert.Equal(3.8f, Find("Speaker").transform.position.x, 2);
		Assert.Equal(0.8f, title.renderer.sharedMaterial.color.g);
		Engine.Run(0.5f);
		Vector3 wobble = title.transform.localEulerAngles;
		Assert.NotEqual(0, wobble.x);
		Assert.InRange(wobble.x, -5, 5);
		Engine.Run(0.6f);
		Assert.NotEqual(wobble, title.transform.localEulerAngles);
		Assert.Equal(0, Find("Curtain").renderer.sharedMaterial.color.a);
		Assert.Equal(18.88f, Find("Blocks").transform.position.z, 2);
		Load("GameScene", 0.5f);
		Color fog = RenderSettings.fogColor;
		Assert.NotEqual(0, fog.a);
		Assert.Equal(fog, Get<Light>("Light").color);
		Assert.Equal(fog, Get<ChangeFogColor>("ChangeFogColor")._RoadMaterial.color);
		Engine.Run(0.5f);
		Assert.NotEqual(fog, RenderSettings.fogColor);
		Drop(false);
		Engine.Step();
		Assert.Equal(6, Find("Bonus(Clone)").transform.eulerAngles.y);
	}
}

/*
 * Gives every test a fresh engine state and a set of helpers that act on scenes and then run the
 * engine for a set time. The constructor clears prefs, sounds, errors, statistics, input and
 * purchase answers, reseeds Random, and registers the 70 s clip, while Dispose fails the test if
 * any script errors were logged.
 */
using System.IO;
using System.Linq;
using NAudio.Wave;
using UnityEngine;
using Xunit;

// Each test starts from a clean engine and ends with no script errors.
public abstract class Play : System.IDisposable
{
	protected const string Title = "Driving down the long music road on a quiet summer night";
	protected static readonly string LongPath = Path.Combine(Path.GetTempPath(), "drive-tests", Title + ".wav");
	/// <summary>
	/// Both test clips are written once per run into a temp folder: Long lasts 70 s and Short lasts
	/// 30 s.
	/// </summary>
	protected static readonly AudioClip Long = Clip(LongPath, 70), Short = Clip(Path.Combine(Path.GetTempPath(), "drive-tests", "short.wav"), 30);

	protected static AudioClip Clip(string path, int seconds, int silent = 0)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		// The noise generator is seeded with the length, so a given length always gives the same
		// file, for example 70 s gives 560000 samples at 8 kHz, 16-bit, mono.
		var noise = new System.Random(seconds);
		// Samples inside the first silent seconds are zero, and the rest are a sine stepping 0.35
		// rad per sample with a little noise added.
		using(var w = new WaveFileWriter(path, new WaveFormat(8000, 16, 1)))
			for(int i = 0;i<seconds * 8000;i++)
				w.WriteSample(i < silent * 8000 ? 0 : 0.4f * (float)System.Math.Sin(i * 0.35) + 0.1f * (float)noise.NextDouble());
		return new WWW(path).GetAudioClip(false, false);
	}

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Engine.Sounds.Clear();
		Engine.Errors.Clear();
		Kongregate.Statistics.Clear();
		AppStore.mbAnswerPaid = false;
		MusicPicker.LibraryFile = null;
		foreach(string key in new[] { "space", "left", "right" })
			Input.SetKey(key, false);
		Input.touches = new Touch[0];
		Random.seed = 7;
		Scenes.Register(Long);
	}

	/// <summary>
	/// Any script error logged during the test makes it fail here, at teardown.
	/// </summary>
	public void Dispose() { Assert.Empty(Engine.Errors); }

	protected static void Load(string scene, float seconds = 0.6f)
	{
		Engine.LoadScene(scene);
		Engine.Run(seconds);
	}

	protected static void Tap(string name, float seconds = 0.8f)
	{
		// A tap on a missing or untappable object fails at once, with the object's name as the
		// message.
		Assert.True(Engine.Tap(name), name);
		Engine.Run(seconds);
	}

	protected static void Hold(string key, float seconds = Engine.FrameTime)
	{
		Input.SetKey(key, true);
		Engine.Run(seconds);
		Input.SetKey(key, false);
	}

	/// <summary>Steps until done, at most the frames given.</summary>
	protected static void Until(System.Func<bool> done, int frames = 1000)
	{
		// The condition is checked before each step, so the loop stops as soon as it holds and
		// runs at most the given number of frames.
		for(int i = 0;i<frames && !done();i++)
			Engine.Step();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	protected static int Count(string name) { return Engine.objects(true).Count(g => g.name == name); }
	protected static ScoreManager Score { get { return Get<ScoreManager>("ScoreManager"); } }

	protected static string Text(string name)
	{
		TextMesh mesh = Get<TextMesh>(name);
		// The text comes from a TextMesh when there is one, and otherwise from a GUIText.
		return mesh != null ? mesh.text : Get<GUIText>(name).text;
	}

	/// <summary>An obstacle or a bonus dropped on the car, and one frame.</summary>
	protected static void Drop(bool obstacle)
	{
		ObstacleManager manager = Get<ObstacleManager>("ObstacleManager");
		// The prefab appears right at the car's position, so the following step can register the
		// contact.
		Object.Instantiate(obstacle ? manager._ObstaclePrefab : manager._BousPrefab, Find("Car").transform.position, Quaternion.identity);
		Engine.Step();
	}
}

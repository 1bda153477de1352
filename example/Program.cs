/*
 * Drives the game from standard input. The arguments give a track, and optionally a library file.
 * The scenes are built with that track and MenuScene is loaded. Each typed command then feeds
 * input through Input or Engine.Tap and advances game time with Engine.Run. After every command,
 * the sounds gathered in Engine.Sounds are printed and cleared, so each sound is reported once,
 * under the command that caused it.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: registers the scenes, loads MenuScene and runs frames at 50 a second of game time
/// as the typed commands ask.
/// </summary>
public static class Program
{
	const string Usage = "commands: tap NAME | key NAME | hold NAME SECONDS | touch X SECONDS | wait SECONDS | show [NAME] | quit";

	public static int Main(string[] args)
	{
		string track = null;
		// Arguments are read in pairs. An odd last argument has no value and is ignored, and
		// unknown flags are skipped.
		for(int i = 0;i + 1<args.Length;i += 2)
		{
			if(args[i] == "--track") track = args[i + 1];
			else if(args[i] == "--library") MusicPicker.LibraryFile = args[i + 1];
		}
		if(track == null)
		{
			Console.WriteLine("usage: dotnet run --project example -- --track FILE [--library FILE]");
			return 2;
		}
		// A file that cannot be decoded still yields a clip, but that clip never becomes ready to
		// play.
		Scenes.Register(new WWW(track).GetAudioClip(false, false));
		Engine.LoadScene("MenuScene");
		// Half a second outlasts the first screen's 0.3 second slide-in, so the screen is settled
		// and takes taps by the time the prompt appears.
		Engine.Run(0.5f);
		show();
		Console.WriteLine(Usage);
		for(string line; (line = Console.ReadLine()) != null; )
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) continue;
			if(words[0] == "quit") break;
			if(!run(words)) Console.WriteLine(Usage);
			foreach(string sound in Engine.Sounds) Console.WriteLine("sound: " + sound);
			Engine.Sounds.Clear();
		}
		return 0;
	}

	static bool run(string[] words)
	{
		// A name to tap or show may hold spaces: it is the rest of the line.
		string name = string.Join(" ", words, 1, words.Length - 1);
		// A bare show prints the whole scene. Show with a name prints only that object.
		if(words[0] == "show" && words.Length == 1) show();
		else if(words[0] == "show") showObject(name);
		else if(words[0] == "tap" && words.Length > 1)
		{
			if(Engine.Tap(name)) Engine.Step();
			else Console.WriteLine("no active object " + name);
		}
		else if(words[0] == "key" && words.Length == 2) holdKey(words[1], Engine.FrameTime);
		else if(words[0] == "wait" && words.Length == 2 && number(words[1], out float seconds)) Engine.Run(seconds);
		else if(words[0] == "hold" && words.Length == 3 && number(words[2], out seconds)) holdKey(words[1], seconds);
		else if(words[0] == "touch" && words.Length == 3 && number(words[1], out float x) && number(words[2], out seconds))
		{
			// X is a fraction of the screen width and the touch sits at half height. For example,
			// touch 0.25 2 holds a touch at a quarter of the width for two seconds, then the touch
			// list is emptied.
			Input.touches = new Touch[] { new Touch { position = new Vector2(x * Screen.width, Screen.height / 2) } };
			Engine.Run(seconds);
			Input.touches = new Touch[0];
		}
		else return false;
		return true;
	}

	static bool number(string pText, out float pValue)
	{
		// The invariant culture makes "0.5" parse the same way under any system locale.
		return float.TryParse(pText, NumberStyles.Float, CultureInfo.InvariantCulture, out pValue);
	}

	static void holdKey(string pKey, float pSeconds)
	{
		// The key stays down for the whole span and is released afterwards. The key command holds
		// it for a single Engine.FrameTime.
		Input.SetKey(pKey, true);
		Engine.Run(pSeconds);
		Input.SetKey(pKey, false);
	}

	/// <summary>The scene, the shown screens and their items, the texts and the camera.</summary>
	static void show()
	{
		Console.WriteLine("scene: " + Engine.SceneName);
		foreach(GameObject g in Engine.objects())
		{
			GUIItemsManager screen = g.GetComponent<GUIItemsManager>();
			if(screen != null)
			{
				string items = "";
				// Only active children carrying a GUIItem are listed, in child order.
				for(int i = 0;i<g.transform.childCount;i++)
					if(g.transform.GetChild(i).GetComponent<GUIItem>() != null && g.transform.GetChild(i).gameObject.activeSelf)
						items += (items.Length > 0 ? ", " : "") + g.transform.GetChild(i).name;
				Console.WriteLine("screen: " + screen.GetType().Name + " [" + items + "]");
			}
			TextMesh mesh = g.GetComponent<TextMesh>();
			GUIText text = g.GetComponent<GUIText>();
			if(mesh != null || text != null)
				Console.WriteLine("text " + g.name + ": " + (mesh != null ? mesh.text : text.text).Replace("\n", " "));
		}
		if(Camera.mainCamera != null)
			Console.WriteLine("camera: " + Camera.mainCamera.transform.position);
	}

	static void showObject(string pName)
	{
		// The name must match exactly, and the first match wins.
		GameObject g = Engine.objects(true).Find(o => o.name == pName);
		if(g == null)
		{
			Console.WriteLine("no object " + pName);
			return;
		}
		Console.WriteLine(pName + ": position " + g.transform.position + " rotation " + g.transform.eulerAngles + " active " + g.activeSelf);
		Renderer r = g.renderer;
		if(r != null && r.sharedMaterial != null)
			Console.WriteLine("material " + r.sharedMaterial.name + " " + r.sharedMaterial.color + (r.sharedMaterial.mainTexture != null ? " texture " + r.sharedMaterial.mainTexture.name : ""));
	}
}

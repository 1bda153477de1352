// Stand-in for the device's music library picker. It answers with the file that LibraryFile names
// (the example's --library), its title from the file name and its duration from the decoded file;
// with no file set, nothing is picked.
using System.IO;
using UnityEngine;

public static class MusicPicker
{
	public delegate void PickedCallBack(string path, string title, float duration);
	/// <summary>The setting: the file the picker answers with.</summary>
	public static string LibraryFile;

	public static void Show(PickedCallBack callBack)
	{
		if (string.IsNullOrEmpty(LibraryFile))
		{
			Debug.Log("Music picker: nothing picked");
			return;
		}
		AudioClip clip = new WWW(LibraryFile).GetAudioClip(false, false);
		callBack(LibraryFile, Path.GetFileNameWithoutExtension(LibraryFile), clip.length);
	}
}

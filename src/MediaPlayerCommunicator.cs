using UnityEngine;

/// <summary>
/// Opens the device's music picker; the picked track's path, title and duration in seconds are
/// stored for the Equalizer, and GameScene is loaded.
/// </summary>
public class MediaPlayerCommunicator : MonoBehaviour
{
	public void loadAudioFile()
	{
		MusicPicker.Show(onMediaPicked);
	}
	
	private void onMediaPicked(string pPath, string pTitle, float pDuration)
	{
		PlayerPrefs.SetString("MusicURL", pPath);
		PlayerPrefs.SetString("MusicTitle", pTitle);
		PlayerPrefs.SetFloat("MusicDuration", pDuration);
		Application.LoadLevel("GameScene");
	}
}

using UnityEngine;

/// <summary>
/// Plays one of its clips one-shot on the object's AudioSource.
/// </summary>
public class SoundEffects : MonoBehaviour
{
	public AudioClip[] _AudioClips;
	
	public void playAudioClip(int pIndex)
	{
		audio.PlayOneShot(_AudioClips[pIndex]);
	}
}

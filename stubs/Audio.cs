// Stand-in for the Unity engine's audio (AudioClip, AudioSource, WWW's clip loading, FFTWindow).
// Nothing is played aloud: a source's play position advances with game time. Files are decoded
// with NAudio.Core (WAV) and NLayer (MP3); the spectrum is NAudio's FFT.
using System;
using System.Collections.Generic;
using System.IO;
using NAudio.Dsp;
using NAudio.Wave;
using NLayer;

namespace UnityEngine
{
	public enum FFTWindow
	{
		BlackmanHarris
	}

	public class AudioClip : Object
	{
		/// <summary>Interleaved samples, null until loaded.</summary>
		internal float[] mData;
		public int frequency, channels, samples;
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0; } }
		public bool isReadyToPlay { get { return mData != null; } }
	}

	/// <summary>Loads from a local path or a file:// URL, at once.</summary>
	public class WWW
	{
		string mPath;

		public WWW(string url) { mPath = url.StartsWith("file://") ? url.Substring(7) : url; }

		/// <summary>A clip that never gets ready when the file cannot be decoded.</summary>
		public AudioClip GetAudioClip(bool threeD, bool stream)
		{
			var clip = new AudioClip { name = Path.GetFileNameWithoutExtension(mPath) };
			try
			{
				if (mPath.EndsWith("mp3", StringComparison.OrdinalIgnoreCase))
				{
					using (var file = new MpegFile(mPath))
					{
						clip.frequency = file.SampleRate;
						clip.channels = file.Channels;
						clip.mData = readAll((b, o, n) => file.ReadSamples(b, o, n));
					}
				}
				else
				{
					using (var file = new WaveFileReader(mPath))
					{
						clip.frequency = file.WaveFormat.SampleRate;
						clip.channels = file.WaveFormat.Channels;
						ISampleProvider samples = file.ToSampleProvider();
						clip.mData = readAll((b, o, n) => samples.Read(new Span<float>(b, o, n)));
					}
				}
				clip.samples = clip.mData.Length / clip.channels;
			}
			catch (Exception e)
			{
				Debug.Log("WWW: cannot load " + mPath + ": " + e.Message);
			}
			return clip;
		}

		static float[] readAll(Func<float[], int, int, int> read)
		{
			var all = new List<float>();
			var buffer = new float[65536];
			for (int n; (n = read(buffer, 0, buffer.Length)) > 0; )
				all.AddRange(new ArraySegment<float>(buffer, 0, n));
			return all.ToArray();
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		/// <summary>The play position in seconds.</summary>
		public float time;
		bool mbPlaying, mbPaused;

		public bool isPlaying { get { return mbPlaying; } }

		/// <summary>Resumes after Pause, else plays from the start.</summary>
		public void Play()
		{
			if (!mbPaused) time = 0;
			mbPaused = false;
			mbPlaying = clip != null;
		}

		public void Pause()
		{
			mbPaused = mbPlaying;
			mbPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot) { Engine.Sounds.Add(oneShot == null ? "(none)" : oneShot.name); }

		internal override void tick(float deltaTime)
		{
			if (!mbPlaying) return;
			time += deltaTime;
			if (time < clip.length) return;
			if (loop) time -= clip.length;
			else
			{
				mbPlaying = false;
				time = 0;
			}
		}

		/// <summary>
		/// Magnitudes of the FFT of the 2n samples of the channel from the play position, under the
		/// window; zeros when nothing plays. n must be a power of two.
		/// </summary>
		public float[] GetSpectrumData(int numSamples, int channel, FFTWindow window)
		{
			var spectrum = new float[numSamples];
			if (!mbPlaying || !clip.isReadyToPlay) return spectrum;
			int size = 2 * numSamples, start = (int)(time * clip.frequency);
			var data = new Complex[size];
			for (int i = 0; i < size; i++)
			{
				int sample = start + i;
				float value = sample < clip.samples ? clip.mData[sample * clip.channels + channel] : 0;
				data[i].X = value * (float)FastFourierTransform.BlackmanHarrisWindow(i, size);
			}
			FastFourierTransform.FFT(true, (int)Math.Log2(size), data);
			for (int i = 0; i < numSamples; i++)
				spectrum[i] = (float)Math.Sqrt(data[i].X * data[i].X + data[i].Y * data[i].Y);
			return spectrum;
		}
	}
}

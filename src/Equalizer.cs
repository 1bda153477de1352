/*
 * Runs a music-driven level. It picks a track from player prefs or a default clip, waits until
 * that clip can play, then plays it and counts its length down each frame. Spectrum callbacks send
 * band volumes to the bar displays and the ObstacleManager, award score, and pick curve targets
 * that Update eases the road curve toward. Obstacles and camera movement start once more than 7
 * seconds of the track have gone by. When the countdown reaches zero, the completion screen loads
 * and obstacle spawning is gated off again.
 */
using UnityEngine;

[ RequireComponent( typeof( AudioSource ) ) ]
public class Equalizer : MonoBehaviour
{
	public EqualizerBar[] _EqualizerBars;
	public CurvedControls _CurveControl;
	public ObstacleManager _ObstacleManager;
	public CameraScr _CameraScr;
	public AudioBar _AudioBar;
	
	public GameObject _TextObject;
	public GameObject _TextObject2;
	
	public ScoreManager _ScoreManager;
	public ScreenManager _ScreenManager;
	
	public Material _SharedMaterial;
	
	/// <summary>
	/// Seconds between score awards and curve-target changes; count grows only after obstacles have
	/// begun.
	/// </summary>
	private float countChangeCount = 2;
	/// <summary>
	/// Each curveValue is eased toward its req target every frame; the targets only ever take the
	/// values -10 or 10.
	/// </summary>
	private float curveValue = 0f, reqCurveValue =0f;
	private float curveValue2 = 0f, reqCurveValue2 = 0f;
	private float count;
	private float trackLength;
	/// <summary>
	/// Replaced by the full track length when playback starts; trackLength then counts down from
	/// it.
	/// </summary>
	private float trackLengthStart = 1;
	
	public bool _PlayFromLibrary;
	public AudioClip _DefaultAudioClip;
	
	private bool mbObstaclesBegin;
	
	private string mediaFilePath = string.Empty;
	
	private bool mbGameOver;
	
	/// <summary>
	/// True while a clip is assigned and waiting to start; cleared when playback starts or the
	/// track is rejected, which stops Update polling checkIfMusicStarted.
	/// </summary>
	private bool mbFinishedLoadingTrack;
	
	/// <summary>
	/// Set once playback begins; until then Update only polls for the clip being ready.
	/// </summary>
	private bool mbTrackPlayMode = false;
	
	// Use this for initialization
	void Start ()
	{
		// Routes every spectrum result to spectrumReturned.
		gameObject.GetComponent<SpectrumAnalyzer>().delegateFunction = spectrumReturned;
		
		// Library play is chosen only when the stored int is exactly 1; a missing key reads as 0
		// and picks the default clip.
		_PlayFromLibrary = PlayerPrefs.GetInt("PlayFromLibrary")==1;
		
		if(_PlayFromLibrary)
		{
			mediaFilePath = PlayerPrefs.GetString("MusicURL");
			playSelectedMusic();
		}
		else
		{
			audio.clip = _DefaultAudioClip;
			mbFinishedLoadingTrack = true;
		}
	}
	
	private void playSelectedMusic()
	{
		bool bValid = true;
		// A path passes only if it is non-empty and ends in mp3 or wav; otherwise no clip is
		// assigned and the invalid-track popup is loaded.
		if(mediaFilePath.Length==0)bValid = false;
		else if(!mediaFilePath.EndsWith("mp3") && !mediaFilePath.EndsWith("wav"))bValid = false;
		if(!bValid)
		{
			if(_TextObject != null)
				_TextObject.GetComponent<TextMesh>().text = "INVALID TRACK";
			mbFinishedLoadingTrack = false;
			_ScreenManager.LoadScreen("InvalidPopUpItemManager");
		}
		else
		{
			// The clip is requested through a file URL and may not be ready yet, which is why
			// checkIfMusicStarted polls isReadyToPlay.
			audio.clip = new WWW("file://" + mediaFilePath).GetAudioClip(false, false);
			mbFinishedLoadingTrack = true;
		}
	}
	
	#region SPECTRUM CALLBACK
	private void spectrumReturned(float[] volumeArray)
	{
		// Band i drives bar i, so _EqualizerBars needs at least as many entries as volumeArray.
		for(int i=0;i<volumeArray.Length;i++)
		{
			_EqualizerBars[i].setVolumeLevel(volumeArray[i]);
		}
		
		if(count>=countChangeCount)
		{
			count=0;
			if(_ScoreManager!=null && trackLength>0)_ScoreManager.addScore(10);
			// Compares the previous target with band 0 scaled by 20, e.g. target 10 and band 0.3
			// gives 6, so the target flips to -10; from -10 any band above -0.5 sends it back to
			// 10.
			if(reqCurveValue > (volumeArray[0] * 20f))
			{
				reqCurveValue = -10;
			}
			else
			{
				reqCurveValue = 10;
			}
			
			if(reqCurveValue2 > (volumeArray[1] * 20f))
			{
				reqCurveValue2 = -10;
			}
			else
			{
				reqCurveValue2 = 10;
			}
		}
	
		if(_ObstacleManager != null)
		{
			_ObstacleManager.ValuesFromBeats(volumeArray);
		}
	}
	#endregion
	
	#region UNITY CALLBACKS
	void Update ()
	{
		if(mbFinishedLoadingTrack)
			checkIfMusicStarted();
		
		if(!mbTrackPlayMode)return;
		
		if(!mbObstaclesBegin)
		{
			// Obstacles and the camera start only after more than 7 seconds of playback have
			// elapsed.
			if(trackLengthStart - trackLength > 7)
			{
				mbObstaclesBegin = true;
				_ObstacleManager.mbWaitingForStartSignal = false;
				if(_CameraScr!=null)_CameraScr.BeginCameraMove();
			}
		}
		
		if(trackLength>0)
		{
			trackLength -= Time.deltaTime;
			
			if(_AudioBar!=null)
			{
				if(trackLength!=0 && (trackLength / trackLengthStart)<1)
				{
					// Completion fraction, e.g. start 200 s and 150 s left gives 0.25.
					_AudioBar._Completion = 1- (trackLength / trackLengthStart);
				}
				if(_TextObject2!=null)
				{
					string suffixString = string.Empty;
					// Pads the seconds, e.g. 125.4 s left shows 2:05.
					if((trackLength % 60) < 10)suffixString = "0";
					_TextObject2.GetComponent<TextMesh>().text = ((int)(trackLength/60)) + ":" + suffixString + ((int)(trackLength%60));
				}
			}
		}
		else
		{
			// The flag ensures the completion screen loads only once when time runs out.
			if(!mbGameOver)
			{
				mbGameOver = true;
				_ScreenManager.LoadScreen("CompletePopUpItemManager");
				_ObstacleManager.mbWaitingForStartSignal = true;
			}
		}
		
		if(mbObstaclesBegin)
		{
			count += Time.deltaTime;
		
			// Each frame closes a deltaTime fraction of the gap, so at 60 fps the first step from
			// 0 toward 10 is about 0.17.
			curveValue += (reqCurveValue-curveValue) * Time.deltaTime;
			_CurveControl.Offset.y = curveValue;
		
			curveValue2 += (reqCurveValue2-curveValue2) * Time.deltaTime;
			_CurveControl.Offset.x = curveValue2;
		}
	}
	#endregion
	
	/// <summary>
	/// Pauses or resumes the audio and forwards the state to the CarScript on an object named Car,
	/// if one is found.
	/// </summary>
	public void PauseGame( bool pBoolState )
	{
		if(pBoolState)
		{
			GetComponent<AudioSource>().Pause();
		}
		else 
		{
			GetComponent<AudioSource>().Play();
		}
		
		GameObject goCar = GameObject.Find("Car");
		if(goCar)goCar.GetComponent< CarScript>().onPause( pBoolState );
	}
	
	/// <summary>
	/// Returns the displayed title, which may be cut to 50 characters plus an ellipsis or read
	/// INVALID TRACK.
	/// </summary>
	public string GetSongName()
	{
		return _TextObject.GetComponent<TextMesh>().text;
	}

	void checkIfMusicStarted()
	{
		if(!this.audio.isPlaying)
		{
			if(this.audio.clip.isReadyToPlay)
			{
				// Length comes from the clip itself, or from the stored MusicDuration for library
				// tracks.
				if(!_PlayFromLibrary)trackLength = audio.clip.length;
				else trackLength = PlayerPrefs.GetFloat("MusicDuration");
				
				// Tracks under 60 seconds are rejected, e.g. 45 s gives 0.75.
				if((trackLength/60) < 1)
				{
					Debug.Log("File size too small");
					if(_TextObject!=null)
						_TextObject.GetComponent<TextMesh>().text = "INVALID TRACK";
					if(_TextObject2!=null)
					{
						_TextObject2.GetComponent<TextMesh>().text = "0:00";
						_TextObject2.GetComponent<TextMesh>().font.material.color = new Color(1,1,1,1);
					}
					mbFinishedLoadingTrack = false;
					_ScreenManager.LoadScreen("InvalidPopUpItemManager");
				}
				else
				{
					if(_TextObject2!=null)
					{
						string suffixString = string.Empty;
						if((trackLength % 60) < 10)suffixString = "0";
						_TextObject2.GetComponent<TextMesh>().text = ((int)(trackLength/60)) + ":" + suffixString + ((int)(trackLength%60));
						_TextObject2.GetComponent<TextMesh>().font.material.color = new Color(1,1,1,1);
					}
					if(_TextObject!=null)
					{
						if(!_PlayFromLibrary)_TextObject.GetComponent<TextMesh>().text = audio.clip.name;
						else _TextObject.GetComponent<TextMesh>().text = PlayerPrefs.GetString( "MusicTitle" );
					}
					if( _TextObject.GetComponent<TextMesh>().text.Length > 50 )
						_TextObject.GetComponent<TextMesh>().text = _TextObject.GetComponent<TextMesh>().text.Substring(0,50)+"...";
					
					// Recording the start length and clearing the loading flag stop this method
					// from running again; mbTrackPlayMode then turns on the gameplay part of
					// Update.
					trackLengthStart = trackLength;
					mbFinishedLoadingTrack = false;
					audio.volume = 1;
					audio.loop = false;
					audio.Play();
					mbTrackPlayMode = true;
				}
			}
		}
	}
}

/*
 * Keeps the running score and the saved top-10 table. addScore adjusts the score and refreshes its
 * text. doAnimatedText spawns a score indicator in front of the camera. saveScoreForTrack inserts
 * the final score and song name into PlayerPrefs slots 1 to 10.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
	public GameObject _TextObject;
	public int _Score = 0;
	public Camera _MainCamera;
	public GameObject _ScoreIndicatorPrefab;
	public Equalizer _Equalizer;
	public Material _SharedMaterial;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void addScore( int pScore )
	{
		// The score never drops below 0, e.g. 5 plus -20 gives 0.
		if(_Score+pScore<0)
		{
			_Score = 0;
		}
		else
		{
			_Score += pScore;
		}
		
		if(_TextObject != null)
			_TextObject.GetComponent<TextMesh>().text = string.Empty+_Score;
	}
	
	public void doAnimatedText(string pPoints, Color pTextColor, Vector3 pos)
	{
		if(_MainCamera != null)
		{
			GameObject scoreIndic = Instantiate(_ScoreIndicatorPrefab, _MainCamera.transform.position+pos,Quaternion.identity) as GameObject;
			// Parenting to the camera makes the indicator move with the view; pos is an offset
			// from the camera position.
			scoreIndic.transform.parent = _MainCamera.transform;
			scoreIndic.GetComponent<TextMesh>().text = pPoints;
			scoreIndic.GetComponent<TextMesh>().renderer.material.color = pTextColor;
		}
	}
	
	public void saveScoreForTrack()
	{
		int finalScore = _Score;

		if(finalScore == 0)return;
		
		string songName = _Equalizer.GetSongName();
		
		int iScoreRank = 11;
		bool bStartCheck = false;
		
		// Rank is the first slot whose stored value is at most the score; a missing key reads as
		// 0, so empty slots accept any positive score.
		for(int i=1;i<11;i++)
		{
			int iScoreVal = PlayerPrefs.GetInt("HighScoreValue_"+i);
			if(finalScore >= iScoreVal)
			{
				if(!bStartCheck)
				{
					bStartCheck = true;
					iScoreRank = i;
					break;
				}
			}
		}
		
		if(bStartCheck && iScoreRank <= 10)
		{
			// Moves slots rank..9 down by one, dropping the old 10th, e.g. rank 3 copies 9 to 10
			// through 3 to 4 before writing slot 3.
			for(int i=10;i>iScoreRank;i--)
			{
				string sTrackName = PlayerPrefs.GetString("HighScoreTrack_" + (i-1));
				int iScore = PlayerPrefs.GetInt("HighScoreValue_" + (i-1));
				
				PlayerPrefs.SetString("HighScoreTrack_"+i, sTrackName);
				PlayerPrefs.SetInt("HighScoreValue_"+i, iScore);
			}
			
			PlayerPrefs.SetString("HighScoreTrack_"+iScoreRank, songName);
			PlayerPrefs.SetInt("HighScoreValue_"+iScoreRank, finalScore);
			
			// The statistic is submitted and prefs are saved only when a table entry was written.
			Kongregate.SubmitStatistic("TotalScore", _Score);
			
			PlayerPrefs.Save();
		}
	}
}

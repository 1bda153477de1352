using UnityEngine;

/// <summary>
/// Score table that fills one row per entry in _TrackNames from the keys "HighScoreTrack_n" and
/// "HighScoreValue_n", counted from 1. _TrackScore must be at least as long as _TrackNames, and the
/// back button returns to the menu scene.
/// </summary>
public class ScoreMenuItemManager : GUIItemsManager {
	
	public  GUIText[] _TrackNames;
	public  GUIText[] _TrackScore;
	
	private bool respondToInput = true;
	// Use this for initialization
	void Start () {
		Init ();
		
		int numberOfCharacters = 30;
		for(int i = 0; i < _TrackNames.Length; i++)
		{
			// A missing key yields an empty name and a score of 0, so the row shows just its
			// number and no score.
			string trackName = PlayerPrefs.GetString("HighScoreTrack_" + (i+1));
			trackName = "" + (i+1)  + ". " + trackName;
			
			int trackHighScore = PlayerPrefs.GetInt("HighScoreValue_" + (i+1));
			int textLength = trackName.Length;
			// Names over 30 characters, counting the "n. " prefix, are cut to 30 and given "...",
			// so a 35-character name becomes 33 characters.
			if(textLength > numberOfCharacters)
			{
					
					trackName = trackName.Substring(0, numberOfCharacters) + "...";
			}
			_TrackNames[i].text = trackName;
			
			if(trackHighScore > 0)
			{
				_TrackScore[i].text = "" + trackHighScore;
			} else
			{
				_TrackScore[i].text = "";
			}
			
		}
	}
	
	override public void OnSelectedEvent(GUIItem item)
	{
		
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && respondToInput)
		{
                if(item.name == "BackButton")
                {
                    Application.LoadLevel("MenuScene");
                }
            else if (item.name == "GameCenter")
            {
                Social.ShowLeaderboardUI();
            }

		}
	}
}

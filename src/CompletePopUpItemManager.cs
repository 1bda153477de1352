/*
 * End-of-round popup that shows a message graded by the final score, the score itself and the
 * current track title. It also routes the home, retry and store buttons through the loading
 * screen. The labels are filled in Start and again when the entry animation finishes, and the
 * track's score is saved only at that second point.
 */
using UnityEngine;

public class CompletePopUpItemManager : GUIItemsManager {
	
	public GUIText _ReviewText;
	public GUIText _ScoreValue;
	public GUIText _SongName;
	// Use this for initialization
	void Start () {
		Init();
		
		// Both the ScoreManager and the Equalizer are found by object name, so those objects must
		// exist in the scene.
		int score = GameObject.Find("ScoreManager").GetComponent<ScoreManager>()._Score;

        string reviewText = "Magnificent. You Scored";
		// Bands are checked from the top down. For example, 7500 gives "That was Good", 1000 gives
		// "Can Do Better Than That", and any score of 0 or less falls to "Wanna Try Again".
		if(score > 20000){
			reviewText = "Magnificent. You Scored";
		} else if (score > 10000 && score <= 20000){
			reviewText = "That was Amazing!!! You Scored";
		} else if (score > 5000 && score <= 10000){
			reviewText = "That was Good. You Scored";
		} else if (score > 1000 && score <= 5000){
			reviewText = "Almost There Try Again. You Scored";
		}
		else if (score > 0 && score <= 1000){
			reviewText = "Can Do Better Than That. You Scored";
		} else {
			reviewText = "Wanna Try Again. You Scored";
		}
		
		
		
		_ReviewText.text = reviewText;
		_ScoreValue.text = "" + score;
		_SongName.text = GameObject.Find("Equalizer").GetComponent<Equalizer>()._TextObject.GetComponent<TextMesh>().text;	
		
		
	}
	
	override public void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "HomeButton")
			{
				audio.PlayOneShot(audio.clip);
				// userdata tells LoadingItemManager which scene to load once its entry animation
				// completes.
				_screenManager.userdata = "loadHome";
				_screenManager.LoadScreen("LoadingItemManager");
			} 
			else if(item.name == "RetryButton")
			{
				audio.PlayOneShot(audio.clip);
             	_screenManager.userdata = "rePlay";
                _screenManager.LoadScreen("LoadingItemManager"); 
			} 
			
			if(item.name == "StoreButton")
			{
				audio.PlayOneShot(audio.clip);
				_screenManager.userdata = "loadStore";
				_screenManager.LoadScreen("LoadingItemManager");
			}
		}
	}
	
	public override void OnEntryAnimationCompleted()
	{
		int score = GameObject.Find("ScoreManager").GetComponent<ScoreManager>()._Score;
		
		string reviewText = "Magnificent. You Scored";
		if(score > 20000){
			reviewText = "Magnificent. You Scored";
		} else if (score > 10000 && score <= 20000){
			reviewText = "That was Amazing!!! You Scored";
		} else if (score > 5000 && score <= 10000){
			reviewText = "That was Good. You Scored";
		} else if (score > 1000 && score <= 5000){
			reviewText = "Almost There Try Again. You Scored";
		}
		else if (score > 0 && score <= 1000){
			reviewText = "Can Do Better Than That. You Scored";
		} else {
			reviewText = "Wanna Try Again. You Scored";
		}
		
		
		
		_ReviewText.text = reviewText;
		_ScoreValue.text = "" + score;
		_SongName.text = GameObject.Find("Equalizer").GetComponent<Equalizer>()._TextObject.GetComponent<TextMesh>().text;
		// Saving here, after the labels are refreshed, stores the score once per showing of the
		// popup.
		GameObject.Find("ScoreManager").GetComponent<ScoreManager>().saveScoreForTrack();
	}
}

/*
 * Difficulty selection screen. It shows a random tip, and the chosen level is saved to PlayerPrefs
 * before the game loads through the loading screen. While it is open it hides the scene objects
 * through the Hider, and it shows them again on exit only if the player cancelled. The own-song
 * option is disabled once library play is on, and choosing it turns library play on.
 */
using UnityEngine;

public class DifficultyMenuItemManager : GUIItemsManager {
	
	private GameObject mHider;
    /// <summary>
    /// Starts true; each choice other than Cancel clears it, so the Hider leaves objects hidden for
    /// the loading screen.
    /// </summary>
    private bool mbCancelled = true;
	public GUIText _TextObject;
	public GUIItemButton _SelectSongs;

	// Use this for initialization
	void Start () {
		// The int overload excludes the upper bound, so this picks one of the four tips in cases 1
		// to 4.
		int inputChoice = Random.Range(1, 5);
		switch(inputChoice)
		{
			case 1:
				_TextObject.text = "All Points Are\nMultiplied By the\nSelected Difficulty";
				break;
			
			case 2:
				_TextObject.text = "Collect Yellow\nAvoid Red";
				break;

			case 3:
				_TextObject.text = "You can Select\nYour own tracks\nfrom the library";
				break;
			
			case 4:
				_TextObject.text = "The Game is\nInfluenced By\nMusic\nChoose Your Track\nWisely";
				break;
			
			default:
				_TextObject.text = "All Points Are\nMultiplied By the\nSelected Difficulty";
				break;		
		}

		// Any non-zero "PlayFromLibrary" value disables the song button.
		if(PlayerPrefs.GetInt("PlayFromLibrary") != 0)
		{
			_SelectSongs.setDisabled(true);
		}
		// The tip and button state are set before Init.
		Init ();
		mHider = GameObject.Find("Hider");
		
		if(mHider != null)
		{
			mHider.GetComponent<Hider>().HideObjects(true);
		}
	}
	
	override public void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "Cancel")
			{
				audio.PlayOneShot(audio.clip);
				mbCancelled = true;
				_screenManager.LoadScreen("MainMenuItemManager");
			} 
			else if (item.name == "Easy") 
			{
				mbCancelled = false;
				audio.PlayOneShot(audio.clip);
				// Values 0 to 3 are read by CarScript as the score multiplier minus one.
				PlayerPrefs.SetInt("Difficulty", 0);
                _screenManager.userdata = "playGame";
                _screenManager.LoadScreen("LoadingItemManager"); 
			} 
			else if (item.name == "Medium") 
			{
				mbCancelled = false;
				audio.PlayOneShot(audio.clip);
				PlayerPrefs.SetInt("Difficulty", 1);
                _screenManager.userdata = "playGame";
                _screenManager.LoadScreen("LoadingItemManager"); 
			} 
			else if (item.name == "Hard") 
			{
				mbCancelled = false;
				audio.PlayOneShot(audio.clip);
				PlayerPrefs.SetInt("Difficulty", 2);
                _screenManager.userdata = "playGame";
                _screenManager.LoadScreen("LoadingItemManager"); 
			} 
			else if (item.name == "Extreme") 
			{
				mbCancelled = false;
				audio.PlayOneShot(audio.clip);
				PlayerPrefs.SetInt("Difficulty", 3);
                _screenManager.userdata = "playGame";
                _screenManager.LoadScreen("LoadingItemManager"); 
			}
			else if (item.name == "SelectOwnSong") 
			{
				mbCancelled = false;
				audio.PlayOneShot(audio.clip);
			
				// The flag is stored before the loading screen asks MediaPlayerCommunicator to
				// load an audio file.
				PlayerPrefs.SetInt("PlayFromLibrary", 1);
                _screenManager.userdata = "loadMusic";
                _screenManager.LoadScreen("LoadingItemManager"); 
			}
		}
	}

	public override void OnExitAnimationCompleted()
	{
		// Objects are shown again only after the exit animation, and only on Cancel.
		if(mHider != null && mbCancelled)
		{
			mHider.GetComponent<Hider>().HideObjects(false);
		}
		
	}
}

using UnityEngine;

/// <summary>
/// Pause popup: it resumes play by returning to the HUD, unpausing the Equalizer and restoring
/// time. It can also send the player home or replay through the loading screen, or trigger the
/// shield power on the main camera.
/// </summary>
public class PausePopUpItemManager : GUIItemsManager {
	
	// Use this for initialization
	void Start () {
		Init ();
	}
	
	override public void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if (item.name == "PauseButton")
			{
				audio.PlayOneShot(audio.clip);
				_screenManager.LoadScreen("PausePopUpItemManager");
							
				GameObject equalizer = GameObject.Find("Equalizer");
				equalizer.GetComponent<Equalizer>().PauseGame(true);
				Time.timeScale = 0;
			} 
			else if(item.name == "PlayButton")
			{
				audio.PlayOneShot(audio.clip);
				_screenManager.LoadScreen("HudMenuItemManager");

                GameObject equalizer = GameObject.Find("Equalizer");
                equalizer.GetComponent<Equalizer>().PauseGame(false);
				// Restores the time scale that the HUD set to 0 when pausing.
				Time.timeScale = 1f;
			}
			
			// A separate if chain, but the button names differ, so each press takes at most one
			// branch.
			if(item.name == "HomeButton")
			{
				audio.PlayOneShot(audio.clip);
				_screenManager.userdata = "loadHome";
				_screenManager.LoadScreen("LoadingItemManager");
			} 
			else if(item.name == "RetryButton")
			{
				audio.PlayOneShot(audio.clip);
             	_screenManager.userdata = "rePlay";
                _screenManager.LoadScreen("LoadingItemManager"); 
			} 
         	else if (item.name == "Shield")
			{
                audio.PlayOneShot(audio.clip);

                Camera.mainCamera.GetComponent<PlayerPower>().onPowerButton();
			}
		}
	}
}

/*
 * In-game HUD whose pause button, or the onPause method, opens the pause popup, pauses the
 * Equalizer and freezes game time.
 */
using UnityEngine;

public class HudMenuItemManager : GUIItemsManager {
	
	// Use this for initialization
	void Start () {
		Init();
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
				// A timeScale of 0 stops time-scaled updates; the pause popup's play button and
				// the loading screen set it back to 1.
				Time.timeScale = 0;
			}
		}
	}
	
	void onPause()
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			audio.PlayOneShot(audio.clip);
			_screenManager.LoadScreen("PausePopUpItemManager");
						
			GameObject equalizer = GameObject.Find("Equalizer");
			equalizer.GetComponent<Equalizer>().PauseGame(true);
			Time.timeScale = 0;
		}
	}
		
}

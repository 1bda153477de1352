using UnityEngine;

/// <summary>
/// Shown for a rejected track; HomeButton goes home through the loading screen.
/// </summary>
public class InvalidPopUpItemManager : GUIItemsManager {
	
	// Use this for initialization
	void Start () {
		Init();
	}
	
	override public void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "HomeButton")
			{
				audio.PlayOneShot(audio.clip);
				_screenManager.userdata = "loadHome";
				_screenManager.LoadScreen("LoadingItemManager");
			}
		}
	}
}

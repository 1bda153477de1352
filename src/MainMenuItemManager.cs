using UnityEngine;

/// <summary>
/// Main menu that sends each button to its screen, or to the loading screen for scores. It also
/// runs the "RemoveAds" purchase, and the result is stored in PlayerPrefs and disables that button.
/// </summary>
public class MainMenuItemManager : GUIItemsManager {
    private bool respondToInput = true;
    public GUIItemButton _RemoveAds;
	// Use this for initialization
	void Start () {
		Init();
		

    // Only the key's presence is checked, so any stored value counts as purchased.
    if (PlayerPrefs.HasKey("RemovedAds") && _RemoveAds != null)
    {
        _RemoveAds.setDisabled(true);
    }
		
		
	}	

	override public void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && respondToInput)
		{
			if(item.name == "Help")
			{
				audio.PlayOneShot(audio.clip);
				_screenManager.LoadScreen("HelpMenuItemManager");
			} 
            else if(item.name == "SelectTrack")
			{
				audio.PlayOneShot(audio.clip);
				_screenManager.LoadScreen("DifficultyMenuItemManager");
			}
            else if (item.name == "Scores")
            {
                audio.PlayOneShot(audio.clip);
                _screenManager.userdata = "loadScore";
                _screenManager.LoadScreen("LoadingItemManager");
            }
            else if (item.name == "BackToHomeButton")
            {
                audio.PlayOneShot(audio.clip);
                _screenManager.LoadScreen("MainMenuItemManager");
                
            }
            else if (item.name == "BackButton")
            {
                audio.PlayOneShot(audio.clip);
                Application.LoadLevel("MenuScene");
                
            }
            else if (item.name == "RemoveAds")
            {
                audio.PlayOneShot(audio.clip);
                OnPurchase();
                
            }
            
		}
	}
    void OnPurchase ()
    {
        // The result arrives later through onPurchaseResult.
        AppStore.Purchase("RemoveAds", onPurchaseResult);
    }

    void onPurchaseResult (bool pPaid)
    {
        if (pPaid)
        {
            // Persisting the flag keeps the button disabled on later launches through the check in
            // Start.
            PlayerPrefs.SetInt("RemovedAds", 1);
            if (_RemoveAds != null)
                _RemoveAds.setDisabled(true);
        }
    }
}

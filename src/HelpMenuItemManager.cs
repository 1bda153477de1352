/*
 * Help screen that partly hides the scene through the Hider while shown, restores it after its
 * exit animation, and returns to the main menu from its back button.
 */
using UnityEngine;

public class HelpMenuItemManager : GUIItemsManager {
	
	private GameObject mHider;
	// Use this for initialization
	void Start () {
		Init();
		mHider = GameObject.Find("Hider");
		
		if(mHider != null)
		{
			mHider.GetComponent<Hider>().HidePartialObjects(true);
		}
	}
	
	override public void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "BackToHomeButton")
			{
				_screenManager.LoadScreen("MainMenuItemManager");
			}
		}
	}
	
	public override void OnExitAnimationCompleted()
	{
		if(mHider != null)
		{
			mHider.GetComponent<Hider>().HidePartialObjects(false);
		}
		
	}
	
}

using UnityEngine;

/// <summary>
/// A tray of selectable child items; a tap on one calls CallBack with that child's name.
/// </summary>
public class TrayMenu : GUIItemsManager
{
	public delegate void objectSelectedCallBack(string pObjectName);
	public objectSelectedCallBack CallBack;
	
	// Use this for initialization
	void Start ()
	{
		Init();
	}
	
	override public void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && CallBack != null)
		{
			CallBack(item.name);
		}
	}
}

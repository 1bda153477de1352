using UnityEngine;

/// <summary>
/// A part of a screen that can be tapped; a tap is reported to the screen's manager.
/// </summary>
public class GUIItem : MonoBehaviour
{
	public GUIItemsManager _itemsManager;
	
	protected virtual void OnMouseUpAsButton()
	{
		if(_itemsManager != null)
		{
			_itemsManager.OnSelectedEvent(this);
		}
	}
}

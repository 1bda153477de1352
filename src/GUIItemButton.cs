using UnityEngine;

/// <summary>
/// A screen item that can be disabled; a disabled button ignores taps.
/// </summary>
public class GUIItemButton : GUIItem
{
	private bool mbDisabled;
	
	public void setDisabled(bool pDisabled)
	{
		mbDisabled = pDisabled;
	}
	
	protected override void OnMouseUpAsButton()
	{
		if(!mbDisabled)
		{
			base.OnMouseUpAsButton();
		}
	}
}

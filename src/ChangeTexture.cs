using UnityEngine;

/// <summary>
/// Shows the selected, the disabled or the normal texture, in that order of precedence.
/// </summary>
public class ChangeTexture : MonoBehaviour
{
	public Texture2D _NormalTexture;
	public Texture2D _SelectedTexture;
	public Texture2D _DisabledTexture;
	
	private bool mbSelected;
	private bool mbDisabled;
	
	public void setSelected(bool pSelected)
	{
		mbSelected = pSelected;
		updateTexture();
	}
	
	public void setDisabled(bool pDisabled)
	{
		mbDisabled = pDisabled;
		updateTexture();
	}
	
	private void updateTexture()
	{
		if(mbSelected)
			renderer.material.mainTexture = _SelectedTexture;
		else if(mbDisabled)
			renderer.material.mainTexture = _DisabledTexture;
		else
			renderer.material.mainTexture = _NormalTexture;
	}
}

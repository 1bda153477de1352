using UnityEngine;

/// <summary>
/// Hides and shows again two lists of background objects: all of them, or the partial list.
/// </summary>
public class Hider : MonoBehaviour
{
	public GameObject[] _HideObjects;
	public GameObject[] _PartialHideObjects;
	
	public void HideObjects(bool pHide)
	{
		setObjectsActive(_HideObjects, !pHide);
	}
	
	public void HidePartialObjects(bool pHide)
	{
		setObjectsActive(_PartialHideObjects, !pHide);
	}
	
	private void setObjectsActive(GameObject[] pObjects, bool pActive)
	{
		for(int i = 0;i<pObjects.Length;i++)
		{
			pObjects[i].SetActive(pActive);
		}
	}
}

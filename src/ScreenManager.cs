using UnityEngine;

/// <summary>
/// Shows one screen at a time from the _Screens prefabs, the first at Start. LoadScreen lets the
/// shown screen play its exit animation, then instantiates the screen of that name. userdata
/// carries a choice from one screen to the next.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public string userdata;
	public GameObject[] _Screens;
	
	private GUIItemsManager mCurrentScreen;
	private string mNextScreen;
	
	// Use this for initialization
	void Start ()
	{
		// A screen may already have been asked for by another script's Start.
		if(mCurrentScreen == null && mNextScreen == null)
		{
			LoadScreen(_Screens[0].name);
		}
	}
	
	public void LoadScreen(string pScreenName)
	{
		bool bExiting = mNextScreen != null;
		mNextScreen = pScreenName;
		if(mCurrentScreen == null)
		{
			showNextScreen();
		}
		else if(!bExiting)
		{
			mCurrentScreen.ExitScreen();
		}
	}
	
	public void OnScreenExited()
	{
		mCurrentScreen = null;
		showNextScreen();
	}
	
	private void showNextScreen()
	{
		for(int i = 0;i<_Screens.Length;i++)
		{
			if(_Screens[i].name == mNextScreen)
			{
				GameObject screen = Instantiate(_Screens[i], _Screens[i].transform.position, _Screens[i].transform.rotation) as GameObject;
				mCurrentScreen = screen.GetComponent<GUIItemsManager>();
				mCurrentScreen._screenManager = this;
			}
		}
		mNextScreen = null;
	}
}

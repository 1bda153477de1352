/*
 * Intermediate screen that hides the scene through the Hider and, once its entry animation
 * completes, acts on the userdata string left by the previous screen. It either loads a scene or
 * asks MediaPlayerCommunicator to load an audio file.
 */
using UnityEngine;

public class LoadingItemManager : GUIItemsManager {

    private bool mbCancelled = false;
	
	private GameObject mHider;
	// Use this for initialization
	void Start () {
		Init();
		mHider = GameObject.Find("Hider");
		
		if(mHider != null)
		{
			mHider.GetComponent<Hider>().HideObjects(true);
		}
	}
	
	public override void OnExitAnimationCompleted()
	{
	}
	
	//Load Things Here
	public override void OnEntryAnimationCompleted()
	{
            // Any unmatched string, including an empty one, does nothing and the screen stays up.
            if (_screenManager.userdata == "loadMusic")
            {
				GameObject mediaPlayerCommunicator = GameObject.Find("MediaPlayerCommunicator");
				mediaPlayerCommunicator.GetComponent<MediaPlayerCommunicator>().loadAudioFile();
				
            }   
            else if (_screenManager.userdata == "playGame")
			{	
				Application.LoadLevel("GameScene"); 
			}
            else if (_screenManager.userdata == "loadHome")
            {
               // Home, store and replay can be reached from the paused game, so time is restored
               // to normal speed before the scene changes.
               Time.timeScale = 1f;
               Application.LoadLevel("MenuScene");
            }
            else if (_screenManager.userdata == "loadStore")
            {
				Time.timeScale = 1f;
                Application.LoadLevel("StoreScene");
            }
            else if (_screenManager.userdata == "loadScore")
            {
                Application.LoadLevel("ScoreScene");
            }
			else if (_screenManager.userdata == "rePlay")
			{
				Time.timeScale = 1f;
				 Application.LoadLevel("GameScene"); 
			}
			
	}
}

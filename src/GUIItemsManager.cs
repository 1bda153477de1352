using UnityEngine;

public enum eGUI_ITEMS_MANAGER_STATE
{
	Entering,
	Settled,
	Exiting
}

/// <summary>
/// Base of the screens. Init hands the child items their manager and slides the screen in from
/// _AnimationOffset; taps count once it is Settled. ExitScreen slides it out, runs
/// OnExitAnimationCompleted, tells the screen manager and destroys it. The slides run on unscaled
/// time, so screens still move while the game is paused.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	public ScreenManager _screenManager;
	public Vector3 _AnimationOffset = new Vector3(0, 10, 0);
	public float _AnimationDuration = 0.3f;
	protected eGUI_ITEMS_MANAGER_STATE meState;
	
	protected void Init()
	{
		for(int i = 0;i<transform.childCount;i++)
		{
			GUIItem item = transform.GetChild(i).GetComponent<GUIItem>();
			if(item != null)
			{
				item._itemsManager = this;
			}
		}
		
		// A screen told to exit before it started skips its entry.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Exiting)
			return;
		Vector3 settledPosition = transform.position;
		transform.position = settledPosition + _AnimationOffset;
		runSlide(settledPosition, onEntryAnimationDone);
	}
	
	public void ExitScreen()
	{
		meState = eGUI_ITEMS_MANAGER_STATE.Exiting;
		runSlide(transform.position + _AnimationOffset, onExitAnimationDone);
	}
	
	private void runSlide(Vector2 pTarget, CCallFunc.CallBack pCallBack)
	{
		CMoveTo moveTo = gameObject.AddComponent<CMoveTo>();
		moveTo.actionWith(gameObject, pTarget, _AnimationDuration);
		
		CCallFunc callFunc = gameObject.AddComponent<CCallFunc>();
		callFunc.actionWithCallBack(pCallBack);
		
		CSequence sequence = gameObject.AddComponent<CSequence>();
		sequence.actionWithActions(moveTo, callFunc);
		sequence.runAction();
	}
	
	private void onEntryAnimationDone()
	{
		if(meState != eGUI_ITEMS_MANAGER_STATE.Entering)
			return;
		meState = eGUI_ITEMS_MANAGER_STATE.Settled;
		OnEntryAnimationCompleted();
	}
	
	private void onExitAnimationDone()
	{
		OnExitAnimationCompleted();
		if(_screenManager != null)
		{
			_screenManager.OnScreenExited();
		}
		Destroy(gameObject);
	}
	
	public virtual void OnSelectedEvent(GUIItem item)
	{
	}
	
	public virtual void OnEntryAnimationCompleted()
	{
	}
	
	public virtual void OnExitAnimationCompleted()
	{
	}
}

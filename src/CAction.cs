using UnityEngine;

/// <summary>
/// Base of the actions. runAction starts it; it advances each frame until _duration has passed and
/// then tells the action that runs it (a sequence or spawn) that it is done.
/// </summary>
public class CAction : MonoBehaviour
{
	/// <summary>
	/// True: advances with Time.deltaTime, so it halts at time scale 0. False: advances with the
	/// unscaled frame time, so it runs while the game is paused.
	/// </summary>
	public bool _frameRateDependant = false;
	public CAction _parentAction;
	protected float _duration;
	private float mfElapsed;
	private bool mbRunning;
	
	public virtual void runAction()
	{
		mfElapsed = 0;
		mbRunning = true;
		startAction();
	}
	
	protected virtual void startAction()
	{
	}
	
	/// <summary>
	/// pCompletion runs from 0 to 1 over the duration.
	/// </summary>
	protected virtual void updateAction(float pCompletion)
	{
	}
	
	public virtual void onChildActionComplete(CAction pAction)
	{
	}
	
	protected void actionComplete()
	{
		mbRunning = false;
		if(_parentAction != null)
		{
			_parentAction.onChildActionComplete(this);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!mbRunning)
			return;
		mfElapsed += _frameRateDependant ? Time.deltaTime : Time.unscaledDeltaTime;
		updateAction(_duration > 0 ? Mathf.Min(mfElapsed / _duration, 1) : 1);
		if(mfElapsed >= _duration)
		{
			actionComplete();
		}
	}
}

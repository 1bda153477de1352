using UnityEngine;

/// <summary>
/// Runs its actions together and is done when the last of them is done.
/// </summary>
public class CSpawnAction : CAction
{
	private CAction[] mActions;
	private int miCompleted;
	
	public void actionWithActions(CAction[] pActions)
	{
		mActions = pActions;
		for(int i = 0;i<mActions.Length;i++)
		{
			mActions[i]._parentAction = this;
		}
	}
	
	public override void runAction()
	{
		miCompleted = 0;
		for(int i = 0;i<mActions.Length;i++)
		{
			mActions[i].runAction();
		}
	}
	
	public override void onChildActionComplete(CAction pAction)
	{
		miCompleted++;
		if(miCompleted == mActions.Length)
			actionComplete();
	}
}

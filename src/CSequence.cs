using UnityEngine;

/// <summary>
/// Runs its actions one after another and is done after the last.
/// </summary>
public class CSequence : CAction
{
	private CAction[] mActions;
	private int miIndex;
	
	public void actionWithActions(params CAction[] pActions)
	{
		mActions = pActions;
		for(int i = 0;i<mActions.Length;i++)
		{
			mActions[i]._parentAction = this;
		}
	}
	
	public override void runAction()
	{
		miIndex = 0;
		runCurrentAction();
	}
	
	private void runCurrentAction()
	{
		if(miIndex < mActions.Length)
			mActions[miIndex].runAction();
		else
			actionComplete();
	}
	
	public override void onChildActionComplete(CAction pAction)
	{
		miIndex++;
		runCurrentAction();
	}
}

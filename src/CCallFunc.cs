using UnityEngine;

/// <summary>
/// Calls its callback and is done at once.
/// </summary>
public class CCallFunc : CAction
{
	public delegate void CallBack();
	private CallBack mCallBack;
	
	public void actionWithCallBack(CallBack pCallBack)
	{
		mCallBack = pCallBack;
	}
	
	public override void runAction()
	{
		if(mCallBack != null)
			mCallBack();
		actionComplete();
	}
}

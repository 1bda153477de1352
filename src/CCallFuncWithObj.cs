using UnityEngine;

/// <summary>
/// Calls its callback with its object and is done at once.
/// </summary>
public class CCallFuncWithObj : CAction
{
	public delegate void CallBack(GameObject pObject);
	private CallBack mCallBack;
	private GameObject mObject;
	
	public void actionWithCallBack(CallBack pCallBack, GameObject pObject)
	{
		mCallBack = pCallBack;
		mObject = pObject;
	}
	
	public override void runAction()
	{
		if(mCallBack != null)
			mCallBack(mObject);
		actionComplete();
	}
}

/*
 * On start, adds and runs an action sequence that fades this object's material to transparent
 * white over _Duration seconds, then calls the empty callBack.
 */
using UnityEngine;

public class FadeOutWithMaterial:MonoBehaviour
{
	public float _Duration = 5;
	
	
	
	void Start()
	{
		CChangeColorMat pAction = gameObject.AddComponent<CChangeColorMat>();
		pAction.actionWith(gameObject.renderer.material, new Color( 1,1,1,0 ), _Duration );
		
		CCallFunc pCallFunc = gameObject.AddComponent<CCallFunc>();
		pCallFunc.actionWithCallBack(new CCallFunc.CallBack(callBack));
	
		CSequence pSeq = gameObject.AddComponent<CSequence>();
		pSeq.actionWithActions( new CAction[] { pAction, pCallFunc });
		pSeq.runAction();
	}
	
	void callBack()
	{
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	}
	
}

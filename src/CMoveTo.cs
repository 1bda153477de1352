using UnityEngine;

/// <summary>
/// Moves the object's x and y in a straight line to the target over the duration; z stays.
/// </summary>
public class CMoveTo : CAction
{
	private GameObject mObject;
	private Vector2 mvTarget;
	private Vector3 mvStart;
	
	public void actionWith(GameObject pObject, Vector2 pTarget, float pDuration)
	{
		mObject = pObject;
		mvTarget = pTarget;
		_duration = pDuration;
	}
	
	protected override void startAction()
	{
		mvStart = mObject.transform.position;
	}
	
	protected override void updateAction(float pCompletion)
	{
		Vector3 position = mObject.transform.position;
		position.x = mvStart.x + (mvTarget.x - mvStart.x) * pCompletion;
		position.y = mvStart.y + (mvTarget.y - mvStart.y) * pCompletion;
		mObject.transform.position = position;
	}
}

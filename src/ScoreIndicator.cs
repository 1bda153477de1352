/*
 * Animates a floating score text. At Start it adds action components: a colour change of its text
 * material toward transparent white with argument 1, and a move 2 units up with argument 0.5. Both
 * are grouped in a spawn action, followed by a callback in a sequence that runs immediately. The
 * callback destroys this object.
 */
using UnityEngine;

public class ScoreIndicator : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		CChangeColorMat changeColorAction = gameObject.AddComponent<CChangeColorMat>();
		changeColorAction.actionWith(gameObject.GetComponent<TextMesh>().renderer.material,new Color(1,1,1,0),1);
		
		CMoveTo moveToAction = gameObject.AddComponent<CMoveTo>();
		moveToAction.actionWith(gameObject,gameObject.transform.position + new Vector3(0,2,0),0.5f);
		
		CSpawnAction spawnAction = gameObject.AddComponent<CSpawnAction>();
		spawnAction.actionWithActions(new CAction[]{changeColorAction,moveToAction});
		
		CCallFunc callFunc = gameObject.AddComponent<CCallFunc>();
		callFunc.actionWithCallBack(onActionComplete);
		
		CSequence sequenceAction = gameObject.AddComponent<CSequence>();
		sequenceAction.actionWithActions(new CAction[]{spawnAction,callFunc});
		sequenceAction.runAction();
	}
	
	private void onActionComplete()
	{
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

/*
 * Keeps a rolling strip of road sections along z under a moving target. Start places three random
 * prefabs at z 0, one size and two sizes. Update finds which section the target is in; when that
 * changes, it destroys one stored section and creates a random one two sections ahead in the freed
 * slot. _Debug fixes the prefab to debugRoadType, and any MaterialBatching component receives the
 * shared material.
 */
using UnityEngine;

public class PathManager : MonoBehaviour
{
	public GameObject[] _PathPrefabArray;
	public Material _SharedMaterial;
	private GameObject [] _PathArray;
	public Transform _TargetGameObject;
	public float _PathObjectSize = 434.0f;
	public int _AllowedTrackSections = 3;
	
	private int miTargetPositionIndex;
	public bool _Debug;
	public int debugRoadType = 1;
	
	// Use this for initialization
	void Start ()
	{
		_PathArray = new GameObject[_AllowedTrackSections];
		Vector3 position = new Vector3(0,0,0);
		// The loop always fills three slots, so _AllowedTrackSections must be at least 3.
		for(int i=0;i<3;i++)
		{
			int randomRange = Random.Range(0, _PathPrefabArray.Length);
			
			if(_Debug)
			{
				randomRange = debugRoadType;
			}
			
			_PathArray[i] = Instantiate(_PathPrefabArray[randomRange],position,_PathPrefabArray[randomRange].transform.rotation) as GameObject;
			MaterialBatching matObj = _PathArray[i].GetComponent<MaterialBatching>();
			if(matObj!=null)
			{
				matObj._SharedMaterial = _SharedMaterial;
			}
			position +=  new Vector3(0,0, _PathObjectSize);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Section index under the target, e.g. z 900 with size 434 gives 2.
		int targetPositionIndex = (int)(_TargetGameObject.position.z / _PathObjectSize);
		
		if(targetPositionIndex != miTargetPositionIndex)
		{
			int randomRange = Random.Range(0,_PathPrefabArray.Length);
			
			if(_Debug)
			{
				randomRange = debugRoadType;
			}
			miTargetPositionIndex = targetPositionIndex;
			// Entering index 1 with 3 slots frees slot (1+2)%3 = 0, which held the section at z 0,
			// and fills it with a new section at z 3*434 = 1302.
			int indexValue = miTargetPositionIndex % _AllowedTrackSections;
			
			Destroy(_PathArray[(indexValue + 2) % _AllowedTrackSections]);
			
			GameObject pathObject = Instantiate(_PathPrefabArray[randomRange], new Vector3(0,0,_PathObjectSize)*(miTargetPositionIndex+2), _PathPrefabArray[randomRange].transform.rotation) as GameObject;
			
			MaterialBatching matObj = pathObject.GetComponent<MaterialBatching>();
			
			if(matObj!=null)
			{
				matObj._SharedMaterial = _SharedMaterial;
			}
			
			_PathArray[(indexValue+2)%_AllowedTrackSections] = pathObject;
		}
	}
}

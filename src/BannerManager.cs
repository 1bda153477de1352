/*
 * Spawns random patterns of obstacles and bonuses 300 units ahead of _TargetGameObject, one
 * pattern per timer period, once mbWaitingForStartSignal has been cleared from outside.
 * ValuesFromBeats takes audio volumes, shortens or lengthens that period from how much the volume
 * changes, and sets the camera's target speed to match. Every spawned object goes into one ring of
 * 30 slots, so reusing a slot destroys the object that held it.
 */
using UnityEngine;

public class BannerManager : MonoBehaviour 
{
	public GameObject _TargetGameObject;
	public GameObject _ObstaclePrefab;
	public GameObject _BousPrefab;
	public Material _SharedMaterial;
	public CameraScr _CameraScr;
	
	private int miIndex;
	/// <summary>
	/// Obstacles and bonuses share this ring and its index miIndex, so at most 30 spawned objects
	/// exist at once.
	/// </summary>
	private GameObject[] _ObstacleArray = new GameObject[ 30 ];
	public  bool mbWaitingForStartSignal = true;
	private float mfCount;
	
	private bool mbWaitComplete = true;
	private float mfRequiredCount = 1;
	
	private float mfMeanVolumeLevel;
	private float mfMeanVolumeDiff;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Nothing spawns while this public flag is still set.
		if(mbWaitingForStartSignal)
			return;
		//Check the CountDown
		if(mbWaitComplete)
		{
			// mbWaitComplete starts true, so the first active frame spawns at once.
			CreateObstacle();
			mbWaitComplete = false;
			mfCount = 0;
		}
		else
		{
			mfCount += Time.deltaTime;
		}
		
		// The flag is only seen on the next frame, so spawns come about mfRequiredCount seconds
		// plus one frame apart.
		if(mfCount>= mfRequiredCount)
		{
			mbWaitComplete = true;
		}
		
	}
	
	private void CreateObstacle()
	{ 
		// The upper bound is exclusive: selector is 0..10, one value per case, and each flag is 0
		// or 1.
		int selector = Random.Range(0,11);
		int reversedHorizontalFlag = Random.Range(0,2);
		int reversedVerticalFlag = Random.Range(0,2);
		bool reversedHorizontal = false;
		bool reversedVertical = false;
		if(reversedHorizontalFlag>0)
		{
			reversedHorizontal = true;
		}
		if(reversedVerticalFlag>0)
		{
			reversedVertical = true;
		}
		
		// Each call gives a lane 0..2 and a z offset added to the 300-unit lead; both are mirrored
		// by the random flags.
		switch(selector)
		{
			case 0:
				createObstacleInLane(0,    20, reversedHorizontal, reversedVertical);
				createObstacleInLane(2, -20.0f, reversedHorizontal, reversedVertical);
				createObstacleInLane(1, -20.0f, reversedHorizontal, reversedVertical);
				break;
			case 1:
				createObstacleInLane(1, 0f, reversedHorizontal, reversedVertical);
				createObstacleInLane(2,-20f, reversedHorizontal, reversedVertical);
				createObstacleInLane(2,-40f, reversedHorizontal, reversedVertical);
				break;
			case 2:
				createObstacleInLane(2,  		0, reversedHorizontal, reversedVertical);
				createObstacleInLane(2, 	 -20f, reversedHorizontal, reversedVertical);
				createBonusInLane(1, 	 20f, reversedHorizontal, reversedVertical);
			break;
			case 3:
				createObstacleInLane(0,20,reversedHorizontal,reversedVertical);	
				createObstacleInLane(2,-20,reversedHorizontal,reversedVertical);
				createObstacleInLane(0,0,reversedHorizontal,reversedVertical);
				break;
			case 4:
				createObstacleInLane(1,0,reversedHorizontal,reversedVertical);
				createObstacleInLane(2,20,reversedHorizontal,reversedVertical);
				break;
			case 5:
				createObstacleInLane(0,20,reversedHorizontal,reversedVertical);
				createObstacleInLane(1,-20,reversedHorizontal,reversedVertical);
				break;
			case 6:
				createObstacleInLane(0, 0f, reversedHorizontal, reversedVertical);
				createObstacleInLane(2,  0, reversedHorizontal, reversedVertical);
				createBonusInLane(2, 		20f, reversedHorizontal, reversedVertical);
				break;
			case 7:
				createObstacleInLane(1, 20f, reversedHorizontal, reversedVertical);	
				createObstacleInLane(1,0.0f,reversedHorizontal,reversedVertical);
				createBonusInLane(1,-20.0f,reversedHorizontal,reversedVertical);	
				break;
			case 8:
				createObstacleInLane(0,0,reversedHorizontal,reversedVertical);	
				createObstacleInLane(1,0,reversedHorizontal,reversedVertical);
				createBonusInLane(1,-20.0f,reversedHorizontal,reversedVertical);
				break;
			case 9:
				createObstacleInLane(2, 0f, reversedHorizontal, reversedVertical);
				createBonusInLane(2,-20f, reversedHorizontal, reversedVertical);
				createObstacleInLane(2,-40f, reversedHorizontal, reversedVertical);
				break;
			case 10:
				createObstacleInLane(2,-20,reversedHorizontal, reversedVertical);
				createObstacleInLane(1,0,reversedHorizontal,reversedVertical);
				createBonusInLane(2, 0f, reversedHorizontal, reversedVertical);	
				createBonusInLane(2, 20, reversedHorizontal, reversedVertical);	
				break;
			default:
				break;
		}
	}
	 
	private void createObstacleInLane(int lane, float offset, bool reversedHorizontal, bool reversedVertical)
	{
		
		if(reversedHorizontal)
		{
			// Mirrors lanes: 0 and 2 swap, 1 stays.
			lane = 2-lane; 
		}
		int reversedVerticalSign = 1;
		if(reversedVertical)
		{
			reversedVerticalSign = -1;
		}
		
		// Lane 0, 1, 2 map to x = -3.5, 0, 3.5. Example: lane 0 with offset 20, both flags set,
		// becomes lane 2 at x 3.5 and z target + 300 - 20 = target + 280.
		GameObject obstacle = Instantiate( _ObstaclePrefab , new Vector3( 3.5f*(lane-1), 0.0f, _TargetGameObject.transform.position.z) + new Vector3( 0.0f, 0.6f, 300 + offset*reversedVerticalSign) , Quaternion.identity ) as GameObject;
		// Setting sharedMaterial keeps every spawned object on the one material instead of a
		// per-object copy.
		obstacle.renderer.sharedMaterial = _SharedMaterial;
		
		// The slot's previous object is destroyed before being overwritten, keeping the live count
		// bounded.
		if(_ObstacleArray[ miIndex ]!=null)
		{
			Destroy(_ObstacleArray[ miIndex ]);
		}
		
		_ObstacleArray[ miIndex ] = obstacle;
		miIndex ++;
		miIndex %=_ObstacleArray.Length;
		
	}
	
	private void createBonusInLane(int lane, float offset, bool reversedHorizontal, bool reversedVertical)
	{
		if(reversedHorizontal)
		{
			lane = 2-lane; 
		}
		int reversedVerticalSign = 1;
		if(reversedVertical)
		{
			reversedVerticalSign = -1;
		}
		// Bonuses use the same placement rules and the same ring slots as obstacles.
		GameObject obstacle = Instantiate( _BousPrefab , new Vector3( 3.5f*(lane-1), 0.0f, _TargetGameObject.transform.position.z) + new Vector3( 0.0f, 0.6f, 300 + offset*reversedVerticalSign) , Quaternion.identity ) as GameObject;
		obstacle.renderer.sharedMaterial = _SharedMaterial;
		
		if(_ObstacleArray[ miIndex ]!=null)
		{
			Destroy(_ObstacleArray[ miIndex ]);
		}
		
		_ObstacleArray[ miIndex ] = obstacle;
		miIndex ++;
		miIndex %=_ObstacleArray.Length;
		
	}

	public void ValuesFromBeats(float[] volumeArray)
	{
		// Holds the sum of all entries, not their average.
		float meanVolume = 0;
		
		for(int i = 0;i < volumeArray.Length;i++)
		{
			meanVolume += volumeArray[i];
		}
		
		
		// Level 0 skips this block, so the first call only records a level.
		if(mfMeanVolumeLevel>0)
		{
			float diff = Mathf.Abs(mfMeanVolumeLevel - meanVolume);
			// Averages the new change with the old one, halving the weight of earlier changes each
			// call.
			mfMeanVolumeDiff = (mfMeanVolumeDiff+diff)/2;
			// A diff up to 0.12 gives 2 - 10 * diff and up to 0.6 gives 2 - 2 * diff, both between
			// 0.8 and 2 seconds; a larger diff keeps the old period. Example: 0.05 gives 1.5, 0.3
			// gives 1.4.
			if(mfMeanVolumeDiff>0 && (mfMeanVolumeDiff*10)<=1.2f)
			{
				mfRequiredCount = 2-mfMeanVolumeDiff*10;
			}
			else if(mfMeanVolumeDiff>0 && (mfMeanVolumeDiff*2)<=1.2f)
			{
				mfRequiredCount = 2-mfMeanVolumeDiff*2;
			}
			if(_CameraScr!=null)
			{
				// Twice the period: 1.5 seconds gives a target speed of 3.
				_CameraScr.mfTargetSpeed = mfRequiredCount*2;
			}
		}
		
		// The stored level is also a running average of the new and old sums.
		mfMeanVolumeLevel = (meanVolume+mfMeanVolumeLevel)/2;
		
	}
}

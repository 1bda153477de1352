/*
 * Spawns obstacle and bonus patterns ahead of a target object on a timer set by the music. The
 * Equalizer clears mbWaitingForStartSignal to begin spawning and sets it again when the track
 * ends. ValuesFromBeats turns changes in band volume into mfRequiredCount and a camera speed.
 * Update spawns one pattern each time mfCount reaches that interval. Spawned objects fill a
 * 30-slot ring where each reused slot destroys its old object. Once the ring has wrapped, objects
 * behind the target are deactivated after each pattern.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
	public GameObject _TargetGameObject;
	public GameObject _ObstaclePrefab;
	public GameObject _BousPrefab;
	public GameObject _ShieldPrefab;
	 
	public Material _SharedMaterial;

	public CameraScr _CameraScr;
	
	public bool _Debug;
	
	private int miIndex = 0;
	/// <summary>
	/// Ring buffer of spawned objects; miIndex is the next slot to overwrite.
	/// </summary>
	private GameObject[] _ObstacleArray = new GameObject[30];
	private bool arrayFilled;
	
	private bool mbWaitComplete = true;
	public bool mbWaitingForStartSignal = true;
	private float mfCount;
	/// <summary>
	/// Starting interval only; ValuesFromBeats replaces it from the first volume change onward.
	/// </summary>
	private float mfRequiredCount = 9;
	private float mfMeanVolumeLevel;
	private float mfMeanVolumeDiff;
	
	private int miDifficulty = 0;// 0 to 3
	
	// Use this for initialization
	void Start () 
	{
		miDifficulty = PlayerPrefs.GetInt("Difficulty");
		// Makes the first pattern wait one full interval after the start signal instead of
		// spawning at once.
		mbWaitComplete = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mbWaitingForStartSignal)return;
		
		if(mbWaitComplete)
		{
			CreateObstacle();
			mbWaitComplete = false;
			mfCount =0;
		}
		else 
		{	
			mfCount += Time.deltaTime;
		}	
		
		if(mfCount >= mfRequiredCount)
		{
			mbWaitComplete = true;
		}				
	}
	
	void CreateObstacle()
	{
		if(_Debug)return;

		// The integer overload excludes the upper bound, giving 11 patterns, 0 to 10, each with a
		// case below.
		int randomShape = Random.Range(0,11);
		
		int reversedHorizontal = Random.Range(0,2);
		int reversedVertical = Random.Range(0,2);
		
		bool bReversedHorizontal = false;
		bool bReversedVertical = false;
		
		if(reversedHorizontal >0)bReversedHorizontal = true;
		if(reversedVertical >0)bReversedVertical = true;
		
		// Each entry is lane 0 to 2, a z offset from the 300-unit spawn distance, and the least
		// difficulty that gets an obstacle there.
		switch(randomShape)
		{
			case 0:
			{
				createObstacleInLane(0,20,bReversedHorizontal, bReversedVertical, 2);
				createObstacleInLane(2,-20,bReversedHorizontal, bReversedVertical,0);
				createObstacleInLane(1,-20,bReversedHorizontal, bReversedVertical,3);
			}
			break;
			
			case 1:
			{
				createObstacleInLane(1,0,bReversedHorizontal, bReversedVertical, 0);
				createObstacleInLane(2,-20,bReversedHorizontal, bReversedVertical, 3);
				createObstacleInLane(2,-40,bReversedHorizontal, bReversedVertical, 2);
			}
			break;
			
			case 2:
			{
				createObstacleInLane(2,0,bReversedHorizontal, bReversedVertical, 2);
				createObstacleInLane(2,-20,bReversedHorizontal, bReversedVertical, 3);
				createBonusInLane(1,20,bReversedHorizontal, bReversedVertical);
			}
			break;
			
			case 3:
			{
				createObstacleInLane(0,20,bReversedHorizontal, bReversedVertical, 2);
				createObstacleInLane(2,-20,bReversedHorizontal, bReversedVertical, 0);
				createObstacleInLane(0,0,bReversedHorizontal, bReversedVertical, 1);
			}
			break;
			
			case 4:
			{
				createObstacleInLane(1,0,bReversedHorizontal, bReversedVertical, 1);
				createObstacleInLane(2,20,bReversedHorizontal, bReversedVertical, 2);
			}
			break;
			
			case 5:
			{
				createObstacleInLane(0,20,bReversedHorizontal, bReversedVertical, 1);
				createObstacleInLane(1,-20,bReversedHorizontal, bReversedVertical, 2);
			}
			break;
			
			case 6:
			{
				createObstacleInLane(0,0,bReversedHorizontal, bReversedVertical, 0);
				createObstacleInLane(2,0,bReversedHorizontal, bReversedVertical, 2);
				createBonusInLane(2,20,bReversedHorizontal, bReversedVertical);
			}
			break;
			
			case 7:
			{
				createObstacleInLane(1,20,bReversedHorizontal, bReversedVertical, 2);
				createObstacleInLane(1,0,bReversedHorizontal, bReversedVertical, 1);
				createBonusInLane(1,-20,bReversedHorizontal, bReversedVertical);
			}
			break;
			
			case 8:
			{
				createObstacleInLane(0,0,bReversedHorizontal, bReversedVertical, 0);
				createObstacleInLane(1,0,bReversedHorizontal, bReversedVertical, 2);
				createBonusInLane(1,-20,bReversedHorizontal, bReversedVertical);
			}
			break;
			
			case 9:
			{
				createObstacleInLane(2,0,bReversedHorizontal, bReversedVertical, 1);
				createBonusInLane(2,-20,bReversedHorizontal, bReversedVertical);
				createObstacleInLane(2,-40,bReversedHorizontal, bReversedVertical, 2);
			}
			break;
			
			case 10:
			{
				createObstacleInLane(2,-20,bReversedHorizontal, bReversedVertical, 0);
				createObstacleInLane(1,0,bReversedHorizontal, bReversedVertical, 2);
				createObstacleInLane(2,0,bReversedHorizontal, bReversedVertical, 3);
			}
			break;
			
			
			
			default:
			break;
		}
		
		// Culling runs only after the ring has wrapped once; active objects whose z is behind the
		// target are deactivated.
		for(int i=0;i<_ObstacleArray.Length;i++)
		{
			if(arrayFilled)
			{
				float zPos = _ObstacleArray[i].transform.position.z;
				
				if(zPos < _TargetGameObject.transform.position.z && _ObstacleArray[i].activeSelf)
				{
					_ObstacleArray[i].SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Below the required difficulty, a bonus is placed at the same spot instead of an obstacle.
	/// </summary>
	void createObstacleInLane(int lane, float offset, bool reversedHorizontal, bool reversedVertical, int pDifficulty)
	{
		if(miDifficulty >= pDifficulty)
		{
			// Mirroring swaps lanes 0 and 2 and keeps lane 1.
			if(reversedHorizontal)
				lane = 2 - lane;
			
			int reversedVerticalVal = 1;
			if(reversedVertical)
				reversedVerticalVal = -1;
			
			// x is 3.5*(lane-1), giving -3.5, 0 or 3.5; z is target z plus 300 plus the signed
			// offset, e.g. offset 20 mirrored gives target z + 280.
			GameObject tempObject = Instantiate(_ObstaclePrefab,new Vector3(3.5f*(lane-1),0, _TargetGameObject.transform.position.z)+new Vector3(0, 0.6f, 300 + (offset*reversedVerticalVal)),Quaternion.identity) as GameObject;
			tempObject.renderer.sharedMaterial = _SharedMaterial;
			
			if(_ObstacleArray[miIndex]!=null)
			{
				Destroy(_ObstacleArray[miIndex]);
			}
			_ObstacleArray[miIndex] = tempObject;
			miIndex++;
			
			// arrayFilled latches true the first time the index reaches the end, before it wraps
			// to 0.
			if(miIndex >= _ObstacleArray.Length && !arrayFilled)
			{
				arrayFilled = true;
			}
			miIndex%=_ObstacleArray.Length;
		}	
		else
		{
			createBonusInLane(lane, offset, reversedHorizontal, reversedVertical);
		}
	}
	
	void createBonusInLane(int lane, float offset, bool reversedHorizontal, bool reversedVertical)
	{
		if(reversedHorizontal)
			lane = 2 - lane;
		
		int reversedVerticalVal = 1;
		if(reversedVertical)
			reversedVerticalVal = -1;
		
		GameObject tempObject = Instantiate(_BousPrefab,new Vector3(3.5f*(lane-1),0, _TargetGameObject.transform.position.z)+new Vector3(0, 0.6f, 300 + (offset*reversedVerticalVal)),Quaternion.identity) as GameObject;
		tempObject.renderer.sharedMaterial = _SharedMaterial;
		
		if(_ObstacleArray[miIndex]!=null)
		{
			Destroy(_ObstacleArray[miIndex]);
		}
		_ObstacleArray[miIndex] = tempObject;
		miIndex++;
		
		if(miIndex >= _ObstacleArray.Length && !arrayFilled)
		{
			arrayFilled = true;
		}
		miIndex%=_ObstacleArray.Length;
	}
	
	/// <summary>
	/// Places a shield with the same lane and offset rules; unlike the two methods above, it never
	/// sets arrayFilled.
	/// </summary>
	void createShieldInLane(int lane, float offset, bool reversedHorizontal, bool reversedVertical)
	{
		if(reversedHorizontal)
			lane = 2 - lane;
		
		int reversedVerticalVal = 1;
		if(reversedVertical)
			reversedVerticalVal = -1;
		
		GameObject tempObject = Instantiate(_ShieldPrefab,new Vector3(3.5f*(lane-1),0, _TargetGameObject.transform.position.z)+new Vector3(0, 0.6f, 300 + (offset*reversedVerticalVal)),Quaternion.identity) as GameObject;
		tempObject.renderer.sharedMaterial = _SharedMaterial;
		
		if(_ObstacleArray[miIndex]!=null)
		{
			Destroy(_ObstacleArray[miIndex]);
		}
		_ObstacleArray[miIndex] = tempObject;
		miIndex++;
		miIndex%=_ObstacleArray.Length;
	}
	
	/// <summary>
	/// Keeps halving running averages of the summed band volume and of its frame-to-frame change,
	/// then maps the change to a spawn interval.
	/// </summary>
	public void ValuesFromBeats(float[] volumeArray)
	{
		float tempVolume =0;
		for(int i=0;i<volumeArray.Length;i++)
		{
			tempVolume += volumeArray[i];
		}
		
		// Skipped while the mean is still 0, so the first call only seeds the average.
		if(mfMeanVolumeLevel > 0)
		{
			float volumeDiff = Mathf.Abs(mfMeanVolumeLevel - tempVolume);
			mfMeanVolumeDiff = (mfMeanVolumeDiff + volumeDiff)/2;
			// Mean change 0.05 gives 2-0.5 = 1.5 s; 0.3 fails the first test but gives 2-0.6 = 1.4
			// s; 1.0 or exactly 0 gives 1 s.
			if(mfMeanVolumeDiff > 0 && (mfMeanVolumeDiff*10.0f)<=1.2f)
			{
				mfRequiredCount = 2 - (mfMeanVolumeDiff*10.0f);
			}
			else if(mfMeanVolumeDiff > 0 && (mfMeanVolumeDiff*2.0f)<=1.2f)
			{
				mfRequiredCount = 2 - (mfMeanVolumeDiff*2.0f);
			}
			else mfRequiredCount = 1;
			
			if(_CameraScr!=null)
			{
				// Camera speed is set to twice the interval.
				_CameraScr.mfTargetSpeed = mfRequiredCount * 2;
			}
		}
		
		mfMeanVolumeLevel = (tempVolume+mfMeanVolumeLevel)/2;
	}
}

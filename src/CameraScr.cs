/*
 * Drives the camera forward, or pins it to _TargetTransform plus _Offset, and steers it sideways
 * within x -4.5..4.5 from arrow keys or touches near the screen edges. Each frame,
 * cameraCorrection holds the height at 1.53, pulls x back inside the band, rolls the camera and
 * _CarObject by x, and eases mfCurrentSpeed toward mfTargetSpeed, which other code can set.
 * Nothing moves until BeginCameraMove is called, and DoShake hands rotation to CameraShake until
 * its callback.
 */
using UnityEngine;

public class CameraScr : MonoBehaviour 
{

    
    public Vector3 _Offset = new Vector3( 0.0f, 0.0f, 0.0f );
    
	Vector3 cameraSpeed = new Vector3( 0.0f, 0.0f, 0.0f );
	Vector3 cameraSideSpeed = new Vector3( 0.0f, 0.0f, 0.0f );
    public Transform _TargetTransform;
	public CarScript _carScr;
	
	public float touchRadius = 1.0f;
    private bool mbShake;
	
	Vector3 camRotation = Vector3.zero;

	public float mfTargetSpeed = 2;
	float mfTargetFrameRate = 50;
	
	public Transform leftButtonTransform;
	public Transform rigthtButtonTransform;
	
	private bool mbBeginMove;
	
	
	public float mfCurrentSpeed;
	
	public GameObject _CarObject;
	public float _AngleOffsetFromcenter;

	// Use this for initialization
	void Start () 
	{
		// Keeps the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		leftButtonTransform.gameObject.SetActive(false);
		rigthtButtonTransform.gameObject.SetActive(false);
	}
	
	public void BeginCameraMove()
	{
		mbBeginMove = true;
	}
	
	bool leftRight;
	bool touchValid;
	
	
	// Update is called once per frame
	 void Update () 
	{   
		if(mbBeginMove == false)
			return;
		Vector3 posCurrent = gameObject.transform.position;
		
		if(_TargetTransform!=null)
		{
			gameObject.transform.position = _TargetTransform.position + _Offset;
		}
		else
		{
			 // cameraSpeed.z is filled in cameraCorrection, so this uses the previous frame's
			 // speed. Example: speed 2 at 0.02 s per frame moves 2 * 0.02 * 50 * 1.2 = 2.4 units.
			 gameObject.transform.Translate( cameraSpeed * Time.deltaTime*mfTargetFrameRate*1.2f);
		}
		
		posCurrent = gameObject.transform.position;
		// Keys steer only while x is still inside the band.
		if(Input.GetKey("right") && posCurrent.x <= 4.5f)
		{
			onRightBy(0.3f, posCurrent);
		}
		else if(Input.GetKey("left") && posCurrent.x >= -4.5f)
		{
			onLeftBy(-0.3f, posCurrent);
		}
		
		if(Input.touchCount>0)
		{
			// Only the first touch counts: the left fifth of the viewport steers left, the right
			// fifth steers right, and the matching button is shown.
			Vector3 touchInViewport = Input.touches[0].position;
			
			touchInViewport = Camera.mainCamera.ScreenToViewportPoint(touchInViewport);
			touchValid = true;
			if(touchInViewport.x<=0.2 && touchInViewport.x>=0.0f)
			{
				leftRight = false;
				onLeftBy(-0.3f, posCurrent);
				leftButtonTransform.gameObject.SetActive(true);
				rigthtButtonTransform.gameObject.SetActive(false);
			}
			else if(touchInViewport.x>=0.8 && touchInViewport.x<=1.0f)
			{
				leftRight = true;
				onRightBy(0.3f, posCurrent);
				leftButtonTransform.gameObject.SetActive(false);
				rigthtButtonTransform.gameObject.SetActive(true);	
			}
			else
			{
				touchValid = false;
			}
			
		}
		else if((Input.touchCount>0)&&touchValid)
		{
			
			if(leftRight == false)
			{
				onLeftBy(-0.3f, posCurrent);
				leftButtonTransform.gameObject.SetActive(true);
				rigthtButtonTransform.gameObject.SetActive(false);
			}
			else if(leftRight == true)
			{
				onRightBy(0.3f, posCurrent);
				leftButtonTransform.gameObject.SetActive(false);
				rigthtButtonTransform.gameObject.SetActive(true);
			}
			
		}
		else if(touchValid)
		{
			// Once touches stop, both buttons are hidden a single time.
			touchValid = false;
			leftButtonTransform.gameObject.SetActive(false);
			rigthtButtonTransform.gameObject.SetActive(false);
		}
		
		cameraCorrection();
		
	}
	
	private void cameraCorrection()
	{
		Vector3 position = gameObject.transform.position;
		// Height is forced to 1.53 every frame, whatever moved the camera.
		if(gameObject.transform.position.y != 1.53f)
		{
			position.y = 1.53f;
			gameObject.transform.position = position;
		}
		// Outside the band, the step is the overshoot times the frame scale, pulling x back toward
		// ±4.5.
		if(position.x>4.5f)
		{
			cameraSideSpeed.x = 4.5f-position.x;
			gameObject.transform.Translate( cameraSideSpeed * Time.deltaTime*mfTargetFrameRate);
		}
		else if(position.x<-4.5f)
		{
			cameraSideSpeed.x = -4.5f-position.x;
			gameObject.transform.Translate( cameraSideSpeed * Time.deltaTime*mfTargetFrameRate);
		}
		// Roll is -2 degrees per unit of x: x 4.5 gives -9.
		camRotation.z = gameObject.transform.position.x*-2;
		if(mbShake==false)
			gameObject.transform.eulerAngles = camRotation;
		if(_CarObject!=null)
		{
			_CarObject.transform.localEulerAngles = camRotation*_AngleOffsetFromcenter;
		}
		
		cameraSpeed.z = mfCurrentSpeed;
		if(mfCurrentSpeed != mfTargetSpeed)
		{	
			// Closes 2 * deltaTime of the gap per frame. Example: current 2, target 4, 0.02 s
			// gives 2.08.
			mfCurrentSpeed +=(mfTargetSpeed-mfCurrentSpeed)*2*Time.deltaTime;
		}
		
		// Speed is held within 1..4 whatever target is set.
		if(mfCurrentSpeed<1)
			mfCurrentSpeed = 1;
		else if(mfCurrentSpeed>4)
			mfCurrentSpeed = 4;
		
	}
	
	private void onLeftBy(float moveValue, Vector3 pos)
	{
		cameraSideSpeed.x = moveValue;
		// Within 0.5 of the left limit, the step becomes the remaining distance to -4.5 instead of
		// the fixed move.
		if((pos.x-0.5f)<-4.5f)
		{
			cameraSideSpeed.x = -4.5f-pos.x;
		}
		gameObject.transform.Translate( cameraSideSpeed * Time.deltaTime*mfTargetFrameRate);
	}
	
	private void onRightBy(float moveValue, Vector3 pos)
	{
		cameraSideSpeed.x = moveValue;
		if((pos.x+0.5f)>4.5f)
		{
			cameraSideSpeed.x = 4.5f-pos.x;
		}
		gameObject.transform.Translate( cameraSideSpeed * Time.deltaTime*mfTargetFrameRate);
	}
	
	public void DoShake()
	{
		mbShake = true;
		// Requires a CameraShake on the same object; ShakeCallBack clears mbShake when it
		// finishes.
		gameObject.GetComponent<CameraShake>().DoShake(new CameraShake.CallBack(ShakeCallBack));
	}
	
	public void ShakeCallBack()
	{
		mbShake = false;
	}

}

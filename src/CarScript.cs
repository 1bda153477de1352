/*
 * Spawns the player's chosen car model under this object, plays its opening and hover animations,
 * tilts the object toward a target z angle and turns trigger contacts into score changes. Start
 * reads the saved difficulty and car choice. createCarOfType then builds the car and chains a
 * delay and a callback into a sequence that ends in PlayHover. LateUpdate pins the spawned car to
 * mvOffset while its animation runs. The difficulty scales both collision penalties and bonuses,
 * and onPause freezes or resumes every animation state.
 */
using UnityEngine;

public class CarScript : MonoBehaviour {

	public float _TargetRotationZ;
	/// <summary>
	/// Eased copy of _TargetRotationZ, moved a tenth of the remaining gap each frame in Update.
	/// </summary>
	private float _CurrentRotationZ;
        
	public Camera _ShakeCamera;
	public ScoreManager _ScoreManager;
    public Animation _Animation;
    public bool Invisible = false;
    private bool wasPlaying = false;
    private bool openComplete = false;
    public GameObject[] _CarPrefabs;
    /// <summary>
    /// Saved difficulty index (0 to 3 as written by the difficulty menu), used as a score
    /// multiplier minus one.
    /// </summary>
    private int miDifficulty;
    private GameObject _carObject;

    private Vector3 mvRotation = new Vector3(0,0,0);
    /// <summary>
    /// Local position the spawned car is held at by LateUpdate; it stays zero for car type 0.
    /// </summary>
    private Vector3 mvOffset = new Vector3(0, 0, 0);
	// Use this for initialization
	void Start () {
        mvRotation = gameObject.transform.eulerAngles;
        miDifficulty = PlayerPrefs.GetInt("Difficulty");


        int type = 0;
        // A first run stores 0 so later reads of "CarSelected" find a value and the default car is
        // built.
        if(PlayerPrefs.HasKey("CarSelected"))
        {
            type = PlayerPrefs.GetInt("CarSelected");
        } else
        {
            PlayerPrefs.SetInt("CarSelected", 0);
        }
        createCarOfType(type);
	}

    private void createCarOfType(int pType)
    {
        // Type 0 starts "Open" at once and switches to "Hover" after 7 seconds. Other types wait
        // 0.1 seconds, then run PlayOpenAnimation, which switches to "Hover" 11 seconds later.
        if (pType == 0)
        {

            _carObject = GameObject.Instantiate(_CarPrefabs[pType], new Vector3(0, 0, 0),
                 _CarPrefabs[pType].transform.rotation) as GameObject;
            _carObject.transform.parent = this.transform;


            _Animation = _carObject.GetComponent<Animation>();

		_Animation.Play("Open");


		// The delay and callback are components on this object, and the sequence runs them in
		// order, so PlayHover fires only after the delay.
		CDelayTime newTime = gameObject.AddComponent<CDelayTime>();
		newTime.actionWithDuration(7f);
		newTime._frameRateDependant = true;

		CCallFuncWithObj callFunc = gameObject.AddComponent<CCallFuncWithObj>();
		callFunc.actionWithCallBack(PlayHover, _carObject);

		CSequence sequence = gameObject.AddComponent<CSequence>();
		sequence.actionWithActions(newTime, callFunc);
		sequence.runAction();
        }
        else
        {

            _carObject = GameObject.Instantiate(_CarPrefabs[pType], new Vector3(0, 0, 0),
             _CarPrefabs[pType].transform.rotation) as GameObject;
            _carObject.transform.parent = this.transform;
            // Moves non-default cars back along local z, and LateUpdate applies it.
            mvOffset = new Vector3(0,-0f,-0.7f);
            _Animation = _carObject.GetComponent<Animation>();


            CDelayTime newTime = gameObject.AddComponent<CDelayTime>();
            newTime.actionWithDuration(0.1f);
            newTime._frameRateDependant = true;
        
            CCallFuncWithObj callFunc = gameObject.AddComponent<CCallFuncWithObj>();
            callFunc.actionWithCallBack(PlayOpenAnimation, _carObject);
        
            CSequence sequence = gameObject.AddComponent<CSequence>();
            sequence.actionWithActions(newTime, callFunc);
            sequence.runAction();

        }
    }

    /// <summary>
    /// Called from the short-delay sequence; it queues its own delay-then-hover sequence, so
    /// "Hover" replaces "Open" 11 seconds after this runs.
    /// </summary>
    void PlayOpenAnimation(GameObject car)
    {
        _Animation.Play("Open");


        CDelayTime newTime = gameObject.AddComponent<CDelayTime>();
        newTime.actionWithDuration(11f);
        newTime._frameRateDependant = true;

        CCallFuncWithObj callFunc = gameObject.AddComponent<CCallFuncWithObj>();
        callFunc.actionWithCallBack(PlayHover, car);

        CSequence sequence = gameObject.AddComponent<CSequence>();
        sequence.actionWithActions(newTime, callFunc);
        sequence.runAction();
    }

    void PlayHover(GameObject car)
    {
        _Animation.Play("Hover");
    }
	
	// Update is called once per frame
	void Update () {
		// Runs only while the eased value differs from the target; each frame closes 10% of the
		// gap (0 toward 30 gives 3, then 5.7), and the transform's z is set straight to the
		// target.
		if (_TargetRotationZ != _CurrentRotationZ)
		{
			_CurrentRotationZ += (_TargetRotationZ - _CurrentRotationZ) * 0.1f;
			mvRotation.z = _TargetRotationZ;
			gameObject.transform.eulerAngles = mvRotation;
		}
	}

	void OnTriggerEnter(Collider pCollider)
	{
        

		// Obstacles count only when not Invisible; bonuses are collected even while Invisible.
		// Both branches need _ShakeCamera assigned.
		if (_ShakeCamera != null && pCollider.gameObject.tag == "obstacle" && !Invisible)
		{
			_ShakeCamera.GetComponent<CameraScr>().DoShake();

			if(_ScoreManager != null)
			{
                // Turning the collider off makes each obstacle cost points only once.
                pCollider.enabled = false;
				// Penalty grows with difficulty: Easy (0) costs 200, Hard (2) costs 600, Extreme
				// (3) costs 800.
				int pointModifier = 200 * (miDifficulty+1);
				_ScoreManager.addScore(-1 * pointModifier);

				_ScoreManager.doAnimatedText("-" + pointModifier + " pts", new Color(1.0f, 0, 0, 1), new Vector3(0, 0, 20));

				Camera.mainCamera.GetComponent<SoundEffects>().playAudioClip(0);
			}
		} 
		else if (_ShakeCamera != null && pCollider.gameObject.tag == "bonus")
		{
            // The bonus is hidden even when no ScoreManager is set, but its collider stays on in
            // that case.
            pCollider.gameObject.renderer.enabled = false;
			
			if (_ScoreManager != null)
			{
                pCollider.enabled = false;
				// Bonus is 50 per difficulty step, so Medium (1) gives 100 and Extreme gives 200.
				int pointModifier = 50 * (miDifficulty + 1);
				_ScoreManager.addScore(pointModifier);
				_ScoreManager.doAnimatedText("+" + pointModifier + " pts", new Color(0, 1f, 0, 1), new Vector3(0, 0, 20));
			}
		}
	}

  public void onPause(bool pPause)
  {
        if (_Animation == null)
            return;
        if(pPause)
        {
            // Speed 0 holds every clip at its current frame, and the else branch sets speed 1 to
            // resume normal playback.
            foreach (AnimationState state in _Animation)
            {
                state.speed = 0;
            }
        } else
        {
            foreach (AnimationState state in _Animation)
            {
                state.speed = 1;
            }
        }
  }

    void LateUpdate ()
    {
        // Writes the position while the animation plays and once more on the frame after it stops,
        // because wasPlaying still holds the previous frame's state.
        if (!_Animation.isPlaying && !wasPlaying)
            return;

        _carObject.transform.localPosition = mvOffset;
        wasPlaying = _Animation.isPlaying;
    }
}

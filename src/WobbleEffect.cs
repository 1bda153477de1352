/*
 * Gives the object a continuous random wobble in its local rotation. Each cycle picks a new random
 * x and y angle, and Update moves the rotation in a straight line from the previous target to the
 * new one at 1/_Duration of the path per second. When a cycle completes, onActionComplete picks
 * the next target. _RotationOffset is added to every applied angle.
 */
using UnityEngine;

public class WobbleEffect : MonoBehaviour {

    private Transform mGameObjTransform;
    private float mfDistanceMagnitude;
    private float mfMagnitudeDisplacement;
    private bool actionRun = false;
    private Vector3 mvStartRot = new Vector3(0, 0, 0);
    private Vector3 mvDestinationRot = new Vector3(0, 0, 0);
    private Vector3 mvRot3d = new Vector3(0, 0, 0);
    private Vector3 mvStartPos = new Vector3(0, 0, 0);
    private Vector3 mvDestinationPos = new Vector3(0, 0, 0);
    private Vector3 mvPos3d = new Vector3(0, 0, 0);
    private Vector3 mvNormalized = new Vector3(0, 0, 0);
    private float mfRate = 1;
    public float _Duration = 1f;
    public float _WobbleScale = 1f;
    public Vector3 _RotationOffset = new Vector3(0, 0, 0);

	// Use this for initialization
	void Start () {
        mGameObjTransform = gameObject.transform;
        mvStartRot = mGameObjTransform.localEulerAngles + _RotationOffset;
        mvStartPos = mGameObjTransform.position;
        // With _Duration 1 the rate is 1, so each cycle lasts one second; _Duration must not be 0.
        mfRate = 1 / _Duration;

        onActionComplete();
	}

    private void performAction()
    {
        // Reaching or passing 1 snaps to the exact target before the next cycle starts.
        if (mfMagnitudeDisplacement >= 1)
        {
            mvRot3d = mvDestinationRot + _RotationOffset;
            mGameObjTransform.localEulerAngles = mvRot3d;

            onActionComplete();
        }
        else if (mfDistanceMagnitude > 0)
        {
            // Start + direction × length × progress: from (0,0,0) toward (4,−3,0) at progress 0.5
            // this gives (2,−1.5,0), plus the offset.
            mvRot3d = mvStartRot + (mvNormalized * (mfDistanceMagnitude * mfMagnitudeDisplacement)) + _RotationOffset;
            mGameObjTransform.localEulerAngles = mvRot3d;
        }
    }

    private void onActionComplete()
    {
        actionRun = false;
        mfMagnitudeDisplacement = 0.0f;

        // x and y fall in [−5, 5) degrees, and the zero factor keeps z at 0.
        float wobbleX = (Random.value - 0.5f) * 10f;
        float wobbleY = (Random.value - 0.5f) * 10f;
        float wobbleZ = (Random.value - 0.5f) * 0f;

        // The previous target becomes the new start, so cycles chain without jumps; before the
        // first cycle the target is zero, so the first cycle starts from zero.
        mvStartRot = mvDestinationRot;
        mvStartPos = mvDestinationPos;
        mvDestinationRot = new Vector3(wobbleX, wobbleY, wobbleZ);
        mvDestinationPos = new Vector3(wobbleX, wobbleY, wobbleZ);

        mvNormalized = mvDestinationRot - mvStartRot;
        mfDistanceMagnitude = Vector3.Magnitude(mvNormalized);

        // A zero-length path cannot be normalized, so a new target is drawn; this repeats until
        // the random angles differ.
        if (mfDistanceMagnitude > 0)
        {
            mvNormalized = Vector3.Normalize(mvNormalized);
            mfMagnitudeDisplacement = 0.0f;
            mfRate = 1 / _Duration;
            actionRun = true;
        }
        else
        {
            onActionComplete();
        }
    }

	// Update is called once per frame
	void Update () {
        if (actionRun)
        {
            // Using Time.deltaTime keeps the cycle length in seconds independent of frame rate.
            mfMagnitudeDisplacement += Time.deltaTime * (mfRate);
            performAction();
        }
	}
}

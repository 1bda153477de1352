/*
 * Fades the fog, the road material and an optional light through an endless chain of random
 * colours. Each transition runs from the previous destination to a new random colour along a
 * straight line in RGBA space. Update advances a completion value by a fixed step per frame.
 * performAction maps that value to a colour through setCompletion and starts the next transition
 * when it reaches 1.
 */
using UnityEngine;

public class ChangeFogColor : MonoBehaviour
{
    public float mfDistanceMagnitude;
    public float mfMagnitudeDisplacement;
    public float mfRate;
    public Light _Light;
    public Material _RoadMaterial;

    public Vector4 _StartColor = new Vector4(0, 0, 0, 0);
    public Vector4 _DestinationColor = new Vector4(0, 0, 0, 0);
    /// <summary>
    /// Unit direction from _StartColor to _DestinationColor; mfDistanceMagnitude holds the length.
    /// </summary>
    private Vector4 mvNormalized = new Vector4(0, 0, 0, 0);
    public Vector4 mvColor4d = new Vector4(0, 0, 0, 0);
    private bool mbIsRunning;
    private Color mColor = new Color();
    public float _duration = 1f;
    // Use this for initialization
    void Start()
    {
        // mColor starts as the default Color (all channels zero), so the fog begins black before
        // the first fade.
        RenderSettings.fogColor = mColor;

        startWithRandomColor();
    }


    private void startWithRandomColor()
    {
        mbIsRunning = false;
        // The old destination becomes the new start, so consecutive fades join without a jump; the
        // first fade starts from the zero vector.
        _StartColor = _DestinationColor;
        _DestinationColor = new Vector4(Random.value, Random.value, Random.value, 1);

        // Random.Range with int bounds returns 0 to 3. Cases 0 to 2 force red, green or blue to
        // full, and case 3 makes the colour white.
        int random = Random.Range(0, 4);

        switch (random)
        {
            case 0: _DestinationColor.x = 1f;
                break;
            case 1: _DestinationColor.y = 1f;
                break;
            case 2: _DestinationColor.z = 1f;
                break;
            case 3:
                _DestinationColor.x = 1f;
                _DestinationColor.y = 1f;
                _DestinationColor.z = 1f;
                break;
            case 4:
                _DestinationColor.y = 1f;
                _DestinationColor.z = 1f;
                break;
            case 5:
                _DestinationColor.z = 1f;
                _DestinationColor.x = 1f;
                break;
            case 6:
                _DestinationColor.x = 1f;
                _DestinationColor.y = 1f;
                _DestinationColor.z = 1f;
                break;
        }

        _duration = 1f;
        // With _duration fixed at 1 the rate is 1, so Update adds 0.02 per frame and a fade takes
        // 50 frames whatever the frame time.
        mfRate = 1.0f / _duration;

        mvNormalized = _DestinationColor - _StartColor;
        mfDistanceMagnitude = Mathf.Sqrt(Vector4.SqrMagnitude(mvNormalized));
        // A zero-length step would divide by zero in Normalize, so the method rolls a new colour
        // instead; this repeats until the colours differ.
        if (mfDistanceMagnitude > 0)
        {
            mvNormalized = Vector4.Normalize(mvNormalized);
            mfMagnitudeDisplacement = 0.0f;
            mvColor4d = _StartColor;
            mbIsRunning = true;
        } 
        else
        {
            startWithRandomColor();
        }
    }

    private void setCompletion(float completion)
    {
        mfMagnitudeDisplacement = completion;
        // Linear interpolation: with start (0,0,0,1), destination (1,0,0,1) and completion 0.5,
        // the colour is (0.5,0,0,1).
        mvColor4d = _StartColor + (mvNormalized * (mfDistanceMagnitude * mfMagnitudeDisplacement));

        mColor.r = mvColor4d.x;
        mColor.g= mvColor4d.y;
        mColor.b = mvColor4d.z;
        mColor.a = mvColor4d.w;


        RenderSettings.fogColor = mColor;
        // _RoadMaterial has no null check, so it must be assigned; only _Light may be left empty.
        _RoadMaterial.color = mColor;

        if (_Light != null)
        {

            _Light.color = mColor;
        }
    }
	
	private void performAction()
    {
        // Values past 1 are clamped so the final colour is exactly the destination before the next
        // fade begins.
        if (mfMagnitudeDisplacement > 0 && mfMagnitudeDisplacement < 1)
        { 
            setCompletion(mfMagnitudeDisplacement);
            
        } 
        else if(mfMagnitudeDisplacement >= 1 )
        {
            setCompletion(1);

            onActionComplete();
        }
    }

    private void onActionComplete()
    {
        startWithRandomColor();
    }

	// Update is called once per frame
	void Update () {
        if (mbIsRunning)
        {

            // Stepping per frame, not by Time.deltaTime, ties the fade speed to the frame rate.
            mfMagnitudeDisplacement += 0.02f * mfRate;
            performAction();
        }
	}
}

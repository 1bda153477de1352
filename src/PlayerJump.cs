/*
 * Lifts the target on space with a sine-shaped velocity. Each frame it moves by
 * _Amplitude*sin(mfAngle)*deltaTime and advances mfAngle by 1/_Duration per second, stopping and
 * resetting at 6.
 */
using UnityEngine;

public class PlayerJump : MonoBehaviour
{
	public float mfAngle = 0;
	
	public float _Duration = 1;
	public float _Amplitude = 0.18f;
	private float mfRate = 1;
	
	public Transform _TargetObjectTransform;
	
	private bool doJump;
	
	// Use this for initialization
	void Start ()
	{
		mfRate = 1 / _Duration;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown("space"))
		{
			onDoJump();
		}
		
		if(doJump)
		{
			// 6 radians is just under a full sine period, so the rising half and the falling half
			// nearly cancel; with _Duration 1 the jump takes about 6 seconds.
			if(mfAngle >= 6)
			{
				mfAngle = 0;
				doJump = false;
			}
			else
			{
				float val = Mathf.Sin(mfAngle);
			
				_TargetObjectTransform.Translate(0, _Amplitude * val * Time.deltaTime, 0);
			
				mfAngle += mfRate * Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Presses during a jump are ignored.
	/// </summary>
	private void onDoJump()
	{
		if(!doJump)
		{
			doJump = true;
		}
	}
}

using UnityEngine;

public class RotationScr : MonoBehaviour 
{
	public Vector3 _RotationVector = Vector3.zero;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Rotates by _RotationVector degrees each frame, so speed depends on frame rate.
		gameObject.transform.Rotate(_RotationVector);
	}
}

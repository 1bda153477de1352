using UnityEngine;

/// <summary>
/// Gives the body a constant velocity of one unit per second toward negative z.
/// </summary>
public class BlockMovement : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		rigidbody.velocity = new Vector3 ( 0.0f, 0.0f, -1.0f );
	}

	// Update is called once per frame
	void Update () 
	{

	}
	
}

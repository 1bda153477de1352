using UnityEngine;

/// <summary>
/// Defines no behaviour; adding it only marks an object with the type.
/// </summary>
public class Collectables : MonoBehaviour 
{
		
	// Use this for initialization
	void Start () 
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
	}
}

using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so this component does nothing.
/// </summary>
public class CarAnimationScr : MonoBehaviour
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

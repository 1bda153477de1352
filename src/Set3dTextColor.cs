using UnityEngine;

public class Set3dTextColor : MonoBehaviour 
{
	public Color _TextColor;
	// Use this for initialization
	void Start () 
	{
		// Uses the instance material, so only this text changes color.
		GetComponent<TextMesh>().renderer.material.color = _TextColor;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}

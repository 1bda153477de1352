using UnityEngine;

/// <summary>
/// Gives every listed renderer one shared material at start. Editing that material changes all of
/// them.
/// </summary>
public class MaterialBatching : MonoBehaviour 
{
	public GameObject[] _SharedMatObjects;
	
	public Material _SharedMaterial;
	// Use this for initialization
	void Start () 
	{
		for(int i = 0;i<_SharedMatObjects.Length;i++)
		{
			_SharedMatObjects[i].renderer.sharedMaterial = _SharedMaterial;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

/*
 * Pushes a 2D offset into the "_QOffset" vector of a set of shared materials and of each
 * renderer's material on MatObj. It also places the objects in Objs at a scaled copy of that
 * offset. Awake applies a zero offset once, and Update repeats the push every frame unless
 * debugMode is on.
 */
using UnityEngine;

public class CurvedControls : MonoBehaviour {
    public Material[] Mats;
    public GameObject[] Objs;
    public GameObject[] MatObj;
    Vector3 vPosition = new Vector3(0,0,0);



    public float zValue;
	// Use this for initialization
	void Start () 
	{
		Offset = Vector2.zero;

	}
    /// <summary>
    /// Awake runs before Start, so the materials are reset to zero before any frame renders.
    /// </summary>
    void Awake()
    {
        Offset = Vector2.zero;
        foreach(Material m in Mats)
        {
            m.SetVector("_QOffset", Offset);
        }
		
		foreach(GameObject obj in MatObj)
        {
			obj.renderer.material.SetVector("_QOffset", Offset);
        }
        
        foreach(GameObject obj in Objs)
		{
			// Position = Offset × mfScale + DefaultOffset; with Offset (2,−4), scale 0.5 and
			// DefaultOffset (1,0) this gives (2,−2). z is never set and stays 0.
			vPosition.x = Offset.x*mfScale + DefaultOffset.x;
			vPosition.y = Offset.y*mfScale + DefaultOffset.y;
		   	obj.transform.position = vPosition;
		}   
    }

    public bool debugMode = false;
    
    public Vector2 Offset = Vector2.zero;
	public Vector2 DefaultOffset = Vector2.zero;
    public float mfScale = 0.5f;

    // Update is called once per frame
    void Update () 
	{
        // With debugMode on, Offset changes no longer reach the materials or objects.
        if (!debugMode)
        {
            foreach (Material m in Mats)
            {
                m.SetVector("_QOffset", Offset);
            }
			
			foreach(GameObject obj in MatObj)
            {
				obj.renderer.material.SetVector("_QOffset", Offset);
            }

            foreach(GameObject obj in Objs)
			{
				vPosition.x = Offset.x*mfScale + DefaultOffset.x;
				vPosition.y = Offset.y*mfScale + DefaultOffset.y;
				
				obj.transform.position = vPosition;
			}         
        }
	}
}

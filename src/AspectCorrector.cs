/*
 * Repositions objects horizontally once at start so layouts built for baseAspectRatio keep their
 * distance from the nearer screen edge on other aspect ratios. The half-width of the reference
 * view comes from _RefCamera's orthographic size, and each object's x is shifted by how much that
 * half-width grows or shrinks on the current screen. Positions are only written in Start.
 */
using UnityEngine;

public class AspectCorrector : MonoBehaviour 
{
	
	public Vector2 baseAspectRatio;
	public GameObject[] objectToBeCorrectedArray;
	public bool _XCorrection;
	public bool _YCorrection;
	public float _ScreenFactor;
	public float orthographicSize = 3.2f;
	public Camera _RefCamera;
	
    // Use this for initialization
    void Start () 
	{
		orthographicSize = _RefCamera.orthographicSize;
		if (!_XCorrection || !_YCorrection)
		{
			_XCorrection = true;
		}
		if(_XCorrection)
		{
			float screenBaseAspectRet = baseAspectRatio.x/baseAspectRatio.y;
			float screenHeight;
			float screenWidth;
			screenWidth=Screen.width;
			screenHeight=Screen.height;
			float newAspectRet = screenWidth/screenHeight;
			// Example: baseAspectRatio (4,3) on a 16:9 screen gives 1.7778 / 1.3333 = 1.3333.
			float ratioChange = newAspectRet/screenBaseAspectRet;
			// With orthographicSize 3.2 this gives 4.2667, and 1.3333 times that gives 5.689.
			float startPosX = orthographicSize*4/3;
			float newStartPosX = startPosX*ratioChange;
			for(int i = 0;i<objectToBeCorrectedArray.Length;i++)
			{
				Vector3 position = objectToBeCorrectedArray[i].transform.position;
				float newPosX = 0.0f;
				int sign = 1;
				
				// An object at exactly x = 0 is treated as belonging to the right edge.
				if(position.x<0.0f)
				{
					sign =-1;
				}
				
				// Example: x = 3 is 4.2667 - 3 = 1.2667 inside the right edge and moves to 5.689 -
				// 1.2667 = 4.422.
				float baseLineDistFromCenter = sign*startPosX - position.x;
				newPosX = sign*newStartPosX-baseLineDistFromCenter;
				position.x = newPosX;
				objectToBeCorrectedArray[i].transform.position = position;
			}
		}
		else if(_YCorrection)
		{
			float yChange = Screen.height/Screen.width;
			for(int i = 0;i<objectToBeCorrectedArray.Length;i++)
			{
				Vector3 position = objectToBeCorrectedArray[i].transform.position;
				position.y *= yChange;
				objectToBeCorrectedArray[i].transform.position = position;
			}
		}
    }
	
    // Update is called once per frame
    void Update () 
	{
	
	}
}

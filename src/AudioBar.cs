/*
 * Slides the object left and scrolls its texture in step with _Completion, which is clamped to
 * 0..1 each frame, so the bar appears filled in proportion.
 */
using UnityEngine;

public class AudioBar : MonoBehaviour {
	
    // Используем нормализированный процент завершения как множитель
	public float _Completion;
	Vector3 _StartPos = Vector3.zero;
	Vector3 _CurrentPos = Vector3.zero;
	Vector2 _textureOffset = Vector2.zero;
	public float _offset = 20;
	float _ImageWidth = 1;
	
    // Use this for initialization
	void Start () 
	{
		_StartPos = gameObject.transform.position;
		_CurrentPos = _StartPos;
		_ImageWidth = gameObject.renderer.material.mainTexture.width/gameObject.transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(_Completion>1.0f)
		{
			_Completion = 1.0f;
		}
		if(_Completion<0.0f)
		{
			_Completion = 0.0f;
		}
		// Example: _offset 20 and _Completion 0.25 place the object 0.75 * 20 = 15 units left of
		// its start.
		_CurrentPos.x= _StartPos.x - (1-_Completion)*_offset;
		gameObject.transform.position = _CurrentPos;
		// The texture shifts by the same missing fraction, here -0.75.
		_textureOffset.x = -1* (1-_Completion);
		gameObject.renderer.material.mainTextureOffset = _textureOffset;
	}
}

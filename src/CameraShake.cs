using UnityEngine;

/// <summary>
/// Jitters the rotation with an intensity that starts at 0.2 and loses 0.01 per frame, about 20
/// frames in all. It then restores the rotation, fires the callback and zeroes the other objects.
/// </summary>
public class CameraShake : MonoBehaviour {
    public delegate void CallBack();
	public CallBack ShakeCallBack;
	public bool Shaking; //использовали bool чтобы тряска происходила однократно
	public GameObject[] _OtherObjects;
	private float ShakeDecay;
	private float ShakeIntensity;
	private Vector3 OriginalRot;
	Vector3 shakeTemp = Vector3.zero;

	void Start()
	{
		Shaking = false;
	}

	void Update() //Во время dt уменьшаем поле ShakeIntensity, заданное в методе DoShake
	{
		if (ShakeIntensity > 0 && Shaking) 
		{
			// Angle in ±intensity*10 degrees, so at most ±2 degrees at the start. All three axes
			// get the same value.
			float RotValue = Random.Range(-ShakeIntensity, ShakeIntensity) * 10;
			shakeTemp.x = RotValue;
			shakeTemp.y = RotValue;
			shakeTemp.z = RotValue;
			transform.eulerAngles = OriginalRot + shakeTemp;
			
			for(int i = 0;i<_OtherObjects.Length;i++)
			{
				// Sets absolute angles of 3.5 times the jitter rather than adding to each object's
				// own rotation.
				_OtherObjects[i].transform.eulerAngles = shakeTemp*3.5f;
			}
			
			ShakeIntensity -= ShakeDecay;
		}
		else if(Shaking)
		{
			Shaking = false;
			transform.eulerAngles = OriginalRot;
			// Cleared before the call so each DoShake fires its callback at most once, and a shake
			// the callback starts keeps its own.
			CallBack callBack = ShakeCallBack;
			ShakeCallBack = null;
			if(callBack!=null)
				callBack();
			for(int i = 0;i<_OtherObjects.Length;i++)
			{
				_OtherObjects[i].transform.eulerAngles = Vector3.zero;
			}
		}
	}

    public void DoShake(CallBack pCallBack)//При вызове этого метода произойдет тряска экрана
    {
        OriginalRot = transform.eulerAngles;
        ShakeIntensity = 0.2f;
        ShakeDecay = 0.01f;
        Shaking = true;
		ShakeCallBack = pCallBack;
    }
}

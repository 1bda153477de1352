/*
 * Shows one spectrum band as a stack of unit objects. Start gives every unit the Equalizer's
 * shared material and works out the width of the cutoff window. setVolumeLevel clamps the level
 * into that window and turns it into an index for setEqualizerLevel, which activates units 0
 * through that index.
 */
using UnityEngine;

public class EqualizerBar : MonoBehaviour
{
	public float _VolumeLevel;
	public GameObject[] _EqualizerUnits;
	public Equalizer _Equalizer;
	
	public Material _SharedMaterial;
	
	public Vector2 _VolumeCutoffs = new Vector2(0, 1);
	private float mfVolumeWindow = 1;
	
	// Use this for initialization
	void Start ()
	{
		_SharedMaterial = _Equalizer._SharedMaterial;
		mfVolumeWindow = _VolumeCutoffs.y - _VolumeCutoffs.x;
		for(int i=0;i<_EqualizerUnits.Length;i++)
		{
			_EqualizerUnits[i].renderer.sharedMaterial = _SharedMaterial;
		}
	}
	
	public void setVolumeLevel( float pVolumeLevel )
	{
		_VolumeLevel 		 = pVolumeLevel;
		
		float localVolumeLevel = _VolumeLevel - _VolumeCutoffs.x; 
		
		if(localVolumeLevel < 0)		localVolumeLevel = 0;
		if(localVolumeLevel > mfVolumeWindow)localVolumeLevel = mfVolumeWindow;
		
		if(_EqualizerUnits.Length == 0)return;
		
		float volumeLevelPerEqBox = mfVolumeWindow / _EqualizerUnits.Length;
		
		// With window 0..1 and 10 units, each box covers 0.1; a level of 0.75 gives (1-0.75)/0.1 =
		// 2.5, cast to 2, so units 0 to 2 stay active. Level 0 gives 10 and activates every unit.
		int equalizerLevel=(int)((mfVolumeWindow-localVolumeLevel)/volumeLevelPerEqBox);
		
		setEqualizerLevel( equalizerLevel );
	}
	
	void setEqualizerLevel( int plevel )
	{
		for(int i=0;i<_EqualizerUnits.Length;i++)
		{
			if(i<=plevel)
				_EqualizerUnits[i].SetActive(true);
			else _EqualizerUnits[i].SetActive(false);
		}
	}
}

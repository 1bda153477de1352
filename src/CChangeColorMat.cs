using UnityEngine;

/// <summary>
/// Changes the material's colour in a straight line from its colour at the start to the target.
/// </summary>
public class CChangeColorMat : CAction
{
	private Material mMaterial;
	private Color mTargetColor;
	private Color mStartColor;
	
	public void actionWith(Material pMaterial, Color pTargetColor, float pDuration)
	{
		mMaterial = pMaterial;
		mTargetColor = pTargetColor;
		_duration = pDuration;
	}
	
	protected override void startAction()
	{
		mStartColor = mMaterial.color;
	}
	
	protected override void updateAction(float pCompletion)
	{
		mMaterial.color = Color.Lerp(mStartColor, mTargetColor, pCompletion);
	}
}

using UnityEngine;

/// <summary>
/// Waits for its duration.
/// </summary>
public class CDelayTime : CAction
{
	public void actionWithDuration(float pDuration)
	{
		_duration = pDuration;
	}
}

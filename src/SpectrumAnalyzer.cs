/*
 * Every _TimeInterval seconds, reads a 128-bin spectrum from the attached AudioSource, averages
 * log magnitudes over four quarter bands, scales them into six values and passes the array to
 * delegateFunction, whose signature matches BannerManager.ValuesFromBeats.
 */
using UnityEngine;

public class SpectrumAnalyzer : MonoBehaviour {
	
	public delegate void SpectrumAnalyzerDelegate(float[] volumeArr); 
	public SpectrumAnalyzerDelegate delegateFunction;
	
	float freq1SetVariance = 0;
	float freq2SetVariance = 0;
	float freq3SetVariance = 0;
	float freq4SetVariance = 0;
	
	/// <summary>
	/// The same array is reused each call, so a receiver sees its contents overwritten next time.
	/// </summary>
	float [] returnArray = new float[6];
	
	public float _TimeInterval = 0.5f;
	float mfCount = 0;
	
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// The first sample waits a full interval; the counter is then reset to zero.
		if(mfCount<_TimeInterval)
		{
			mfCount+=Time.deltaTime;
			return;
		}
		
        freq1SetVariance = 0;
        freq2SetVariance = 0;
        freq3SetVariance = 0;
        freq4SetVariance = 0;
		mfCount = 0;
		
        int spectrumSize = 128;
        float[] spec = audio.GetSpectrumData(spectrumSize, 0, FFTWindow.BlackmanHarris);
        // i runs 1..126 reading bins 0..125: the first three bands get 32 bins each and the last
        // gets 30, yet every band is divided by 32.
        for (var i = 1; i < spectrumSize - 1; i++)
        {
            // Magnitudes below 1 give negative logs, which is why Abs is applied to the band
            // averages below. A silent bin counts as the smallest magnitude, keeping the log finite.
            var v = Mathf.Log(Mathf.Max(spec[i - 1], Mathf.Epsilon));
            if(i <= spectrumSize/4)
            {
                freq1SetVariance += v;
            }
            else if(i <= spectrumSize/2)
            {
                freq2SetVariance += v;
            }
            else if(i <= 3 * spectrumSize/4)
            {
                freq3SetVariance += v;
            }
            else if(i <= spectrumSize)
            {
                freq4SetVariance += v;
            }
        }
		freq1SetVariance = freq1SetVariance/(spectrumSize/4);
		freq2SetVariance = freq2SetVariance/(spectrumSize/4);
		freq3SetVariance = freq3SetVariance/(spectrumSize/4);
		freq4SetVariance = freq4SetVariance/(spectrumSize/4);
		
		freq1SetVariance = Mathf.Abs(freq1SetVariance);
		freq2SetVariance = Mathf.Abs(freq2SetVariance);
		freq3SetVariance = Mathf.Abs(freq3SetVariance);
		freq4SetVariance = Mathf.Abs(freq4SetVariance);
		// Example: a band-1 average of -7 gives 0.7; a band-4 magnitude of 12 gives (12 - 10) / 5
		// = 0.4 in slot 3.
		returnArray[0] = freq1SetVariance/10;
		returnArray[1] = freq2SetVariance/20;
		returnArray[2] = freq3SetVariance/20;
		returnArray[3] = (freq4SetVariance-10)/5;
		returnArray[4] = (freq2SetVariance-5)/10;
		returnArray[5] = (freq3SetVariance-5)/10; 
		
		
		if(delegateFunction!=null)
		{
			delegateFunction(returnArray);
		}
		
	}
}

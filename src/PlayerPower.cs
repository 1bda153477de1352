/*
 * Runs a two-press shield power. The first press, from space or onPowerButton, sets
 * CarScript.Invisible, attaches a shield object to the car and switches player renderers to
 * invisibleMaterial. The second press starts depletion, which flips visibility ShieldWarnings
 * times at shrinking intervals. It then turns the shield off, restores the material and destroys
 * the shield object. Presses are ignored during depletion.
 */
using UnityEngine;

public class PlayerPower : MonoBehaviour
{
	public Material originalMaterial;
	public Material invisibleMaterial;
	public GameObject[] PlayerObjects;
	public CarScript _CarScript;
	
	public float _ShieldDuration = 5;	//InSeconds
	public int ShieldWarnings = 10;
	public GameObject _ShieldPrefab;
	public Vector3 _ShieldOffset;
	
	private GameObject mShield;
	
	private float warningCount = 0.1f;
	private float count;
	private int warningLeft;
	private bool mbShieldStateOn = true;

	private bool mbInvisible;
	private bool mbShieldDepleted;

	// Use this for initialization
	void Start ()
	{
		for(int i=0;i< PlayerObjects.Length;i++)
		{
			PlayerObjects[i].renderer.sharedMaterial = originalMaterial;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(mbShieldDepleted && warningLeft > 0)
		{
			count += Time.deltaTime;
			// The wait is warningCount*warningLeft/2, so with 10 warnings the first flip waits 0.5
			// s and the last 0.05 s, speeding up the blinking.
			if(count >= (warningCount*warningLeft/2))
			{
				count=0;
				mbShieldStateOn =!mbShieldStateOn;
				playerSetVisible( mbShieldStateOn );
				--warningLeft;
			}
		}
		else if(mbShieldDepleted)
		{
			count=0;
			mbShieldStateOn =!mbShieldStateOn;
			playerShieldEnable( false );
			warningLeft=0;
		}
		
		if(Input.GetKeyDown("space") && !mbShieldDepleted)
		{
			if(!mbInvisible)
			{
				playerShieldEnable(true);
			}
			else
			{
				mbShieldStateOn = true;
				mbShieldDepleted = true;
				warningLeft = ShieldWarnings;
			}
		}
	}
	
	private void playerShieldEnable( bool pEnable )
	{
		mbInvisible = pEnable;
		
		_CarScript.Invisible = pEnable;
		
		if(mbInvisible)
		{
			if(mShield==null)
			{
				mShield = Instantiate(_ShieldPrefab,_CarScript.gameObject.transform.position + _ShieldOffset,Quaternion.identity) as GameObject;
				mShield.transform.parent = _CarScript.gameObject.transform;
			}
			
			playerSetVisible(false);
		}
		else
		{
			mbShieldDepleted = false;
			playerSetVisible(true);
			if(mShield != null)
			{
				Destroy( mShield );
				mShield = null;
			}
		}
	}
	
	private void playerSetVisible( bool pbVisible )
	{
		if(pbVisible)
		{
			// mbInvisible follows the material, so the blinking also toggles it; input is blocked
			// during depletion, so this does not reach the press logic.
			mbInvisible = !pbVisible;
			for(int i=0;i< PlayerObjects.Length;i++)
			{
				PlayerObjects[i].renderer.sharedMaterial = originalMaterial;
			}
		}
		else
		{
			mbInvisible = !pbVisible;
			for(int i=0;i< PlayerObjects.Length;i++)
			{
				PlayerObjects[i].renderer.sharedMaterial = invisibleMaterial;
			}
		}
	}
	
	/// <summary>
	/// Same two-press logic as the space key, for a UI button.
	/// </summary>
	public void onPowerButton()
	{
		if(!mbShieldDepleted)
		{
			if(!mbInvisible)
			{
				playerShieldEnable(true);
			}
			else
			{
				mbShieldStateOn = true;
				mbShieldDepleted = true;
				warningLeft = ShieldWarnings;
			}
		}
	}
}

/*
 * Turns TrayMenu selections "car1" and "car2" into car indices 0 and 1, stores the choice under
 * "CarSelected" in PlayerPrefs and marks it in _selectArray. Car 1 can only be chosen once
 * "BoughtCar1" exists; otherwise a store purchase is started, and a paid result stores that key
 * and selects the car.
 */
using UnityEngine;

public class CarSelectTrayDelegate : MonoBehaviour 
{
	public TrayMenu mTrayMenu;
	public ChangeTexture [] _selectArray;
	
	private int purchaseCar;
	private int carSelected;
	
	void Start () 
	{
		mTrayMenu = gameObject.GetComponent<TrayMenu>();
		mTrayMenu.CallBack = new TrayMenu.objectSelectedCallBack( trayMenuCallBack);
	}
	
	void OnEnable()
	{
		// Rereads saved state each time the object is enabled, so the tray matches prefs when
		// shown.
		carSelected = PlayerPrefs.GetInt("CarSelected");
		checkPurchaseState();
		checkSelectedState();
	}
	
	private void trayMenuCallBack(string objectSelected)
	{
		if(objectSelected == "car1")
		{
			// Choosing the car already selected does nothing, not even the sound.
			if(carSelected!= 0)
			{
				gameObject.audio.PlayOneShot(gameObject.audio.clip);
				PlayerPrefs.SetInt("CarSelected",0);
				setSelectedAs(0);
			}
		}
		else if(objectSelected == "car2")
		{
			if(carSelected!= 1)
			{
				gameObject.audio.PlayOneShot(gameObject.audio.clip);
				if(PlayerPrefs.HasKey("BoughtCar"+1))
				{
					PlayerPrefs.SetInt("CarSelected",1);
					setSelectedAs(1);
				}
				else
				{
					onPurchaseCar(1);
				}
			}
		}
	}
	
	private void setSelectedAs(int selected)
	{
		carSelected = selected;
		for(int i = 0;i<_selectArray.Length;i++)
		{
			_selectArray[i].setSelected(false);
		}
		// selected must be a valid index into _selectArray.
		_selectArray[selected].setSelected(true);
	}
	
	/// <summary>
	/// Asks the app store for the car; a paid answer stores its ownership key and selects it.
	/// </summary>
	private void onPurchaseCar(int carNumber)
	{
		// Kept in a field because the purchase result reports only whether it was paid.
		purchaseCar = carNumber;
		AppStore.Purchase("Car" + carNumber, onPurchaseResult);
	}
	
	private void onPurchaseResult(bool pPaid)
	{
		// An unpaid result leaves selection and ownership unchanged.
		if(pPaid)
		{
			PlayerPrefs.SetInt("BoughtCar"+purchaseCar, 1);
			PlayerPrefs.SetInt("CarSelected", purchaseCar);
			checkPurchaseState();
			setSelectedAs(purchaseCar);
		}
	}
	
	private void checkPurchaseState()
	{
		for(int i = 0;i<_selectArray.Length;i++)
		{
			// An entry is enabled only when its "BoughtCar" key exists in PlayerPrefs.
			string dataKey = "BoughtCar"+i;
			if(PlayerPrefs.HasKey(dataKey))
			{
				_selectArray[i].setDisabled(false);
			}
			else
			{
				_selectArray[i].setDisabled(true);
			}
		}
	}
	
	private void checkSelectedState()
	{
		// A missing key reads as 0, selecting the first car.
		int stateSelectedCar = PlayerPrefs.GetInt("CarSelected");
		for(int i = 0;i<_selectArray.Length;i++)
		{
			if(i == stateSelectedCar)
			{
				setSelectedAs(i);
			}
		}
	}
	// Update is called once per frame
	void Update () 
	{

	}
}

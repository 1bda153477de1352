// Stand-in for the device's app store (in-app purchases). It answers every purchase unpaid; only a
// test's own call (the internal mbAnswerPaid, seen by the Tests assembly alone) makes it answer paid.
using UnityEngine;

public static class AppStore
{
	public delegate void PurchaseCallBack(bool paid);
	internal static bool mbAnswerPaid;

	public static void Purchase(string productId, PurchaseCallBack callBack)
	{
		Debug.Log("App store: " + productId + (mbAnswerPaid ? " paid" : " not paid"));
		callBack(mbAnswerPaid);
	}
}

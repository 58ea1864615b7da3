// Stand-in for the billing wrapper: every purchase answers unpaid and grants nothing. Only a
// test's own call to OnPurchasePaid makes one pay, as the store's success callback would.
using System;
using UnityEngine;

public class Purchaser : MonoBehaviour
{
	public static Purchaser Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void BuyProductID(int index)
	{
		Console.WriteLine("[Billing] " + AdsManager.Instance.productIds[index].id + ": not paid, nothing granted");
	}

	public void OnPurchasePaid(int index)
	{
		MyAdsManager.myScript.InAppSucces(index);
	}
}

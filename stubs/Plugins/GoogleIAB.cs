// Stand-in for Prime31's Google in-app billing plug-in for Android (GoogleIAB, GoogleIABManager,
// GooglePurchase, GoogleSkuInfo): the store can't be had here, so it answers unpaid. An inventory
// query raises queryInventoryFailedEvent, and a purchase is never made.
// For tests only: GoogleIAB.productsOnSaleForTests lists the products the store sells (empty unless a
// test fills it); queryInventory then answers with those of them that were asked for, if any.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
}

public class GoogleSkuInfo
{
	public string productId;

	public string price;
}

public static class GoogleIABManager
{
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

	public static event Action<string> queryInventoryFailedEvent;

	internal static void raiseQueryInventory(List<GoogleSkuInfo> products)
	{
		if (products.Count == 0)
		{
			if (queryInventoryFailedEvent != null)
			{
				queryInventoryFailedEvent("billing is not available here");
			}
		}
		else if (queryInventorySucceededEvent != null)
		{
			queryInventorySucceededEvent(new List<GooglePurchase>(), products);
		}
	}
}

public static class GoogleIAB
{
	public static readonly List<GoogleSkuInfo> productsOnSaleForTests = new List<GoogleSkuInfo>();

	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> products = productsOnSaleForTests.FindAll(delegate(GoogleSkuInfo sku)
		{
			return Array.IndexOf(skus, sku.productId) >= 0;
		});
		GoogleIABManager.raiseQueryInventory(products);
	}

	public static void purchaseProduct(string sku)
	{
		// No purchase is made: the purchase events come with the game code that listens to them.
	}
}

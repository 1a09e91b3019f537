// Stand-in for Prime31's Google in-app billing plug-in for Android (GoogleIAB, GoogleIABManager,
// GooglePurchase, GoogleSkuInfo): the store can't be had here, so it answers unpaid. An inventory
// query raises queryInventoryFailedEvent, and a purchase raises purchaseFailedEvent.
// For tests only: GoogleIAB.productsOnSaleForTests lists the products the store sells (empty unless a
// test fills it); queryInventory then answers with those of them that were asked for, if any, and a
// purchase of one of them succeeds (purchaseSucceededEvent) unless it is owned already: a product
// bought stays owned until consumeProduct.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	public string productId;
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

	public static event Action<GooglePurchase> purchaseSucceededEvent;

	public static event Action<string> purchaseFailedEvent;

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

	internal static void raisePurchase(string sku, bool sold)
	{
		if (sold && purchaseSucceededEvent != null)
		{
			purchaseSucceededEvent(new GooglePurchase { productId = sku });
		}
		else if (!sold && purchaseFailedEvent != null)
		{
			purchaseFailedEvent("billing is not available here");
		}
	}
}

public static class GoogleIAB
{
	public static readonly List<GoogleSkuInfo> productsOnSaleForTests = new List<GoogleSkuInfo>();

	internal static readonly List<string> owned = new List<string>();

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
		bool sold = !owned.Contains(sku) && productsOnSaleForTests.Exists(delegate(GoogleSkuInfo product)
		{
			return product.productId == sku;
		});
		if (sold)
		{
			owned.Add(sku);
		}
		GoogleIABManager.raisePurchase(sku, sold);
	}

	public static void consumeProduct(string sku)
	{
		owned.Remove(sku);
	}
}

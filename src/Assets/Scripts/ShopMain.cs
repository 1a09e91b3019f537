/*
 * Sets the shop scroller's limits at start and, on each prepareDraw, shows or hides the buy-coins
 * button, loading in-app products when none are present.
 */
using System;
using UnityEngine;

public class ShopMain : MonoBehaviour
{
	public MenuScroller holder;

	public StatsManager stats;

	public buyCoinButton button;

	private void Start()
	{
		this.holder.init();
		this.holder.minTranslateY = -120f;
		this.holder.maxTranslateY -= 150f;
		if (this.holder.cam.ScaledResolution.y < 1000f)
		{
			this.holder.maxTranslateY -= 40f;
		}
		// With too little scroll range, scrolling is pinned at zero and switched off.
		if (this.holder.maxTranslateY <= -120f)
		{
			this.holder.maxTranslateY = 0f;
			this.holder.enabled = false;
		}
	}

	public void prepareDraw()
	{
		if (this.stats.buyNoOffer || !this.stats.menuManager.gameManager.burstly.showAddsAllowdFromServer)
		{
			this.holder.minTranslateY = 0f;
			this.button.gameObject.SetActive(false);
			this.holder.enabled = false;
		}
		else
		{
			if (this.stats.inAppProducts == null || this.stats.inAppProducts.Count < 1)
			{
				this.stats.getInappproducts();
			}
			this.button.redrawCost();
		}
		this.holder.resetPos();
	}
}

/*
 * Shows one end-screen offer at a time: an in-app product, or one shape at half its coin price
 * with a discount window of DiscountHours. Each init method fills the three texts, records the
 * live offer in inAppId or shapeId and sets checkIsBought, a test that hides the box once the
 * offer is owned or expired. A shape offer is drawn with sprites borrowed from GridData.pool and
 * returned by putBackBoxs before each redraw and on hide. A purchase subscribes to the billing
 * events in click and unsubscribes in purchaseNo on either outcome.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

// The promotion box on the end screen (stats.promoBox). It offers the coin doubler or remove ads,
// bought through Google in-app billing (the purchase's answer is handled where the shops' are), or a
// shape at half price for a few hours, bought with coins through the dialog. Its button calls click.
public class PromoBox : MonoBehaviour
{
	public StatsManager stats;
	public tk2dTextMesh title;
	public tk2dTextMesh price;
	public tk2dTextMesh note;

	/// <summary>
	/// Set by each init method and cleared by hide; purchaseOK calls it after the product is
	/// granted.
	/// </summary>
	public Action checkIsBought;

	public const int DiscountHours = 6;
	const int InLine = 15;
	const int CoinDoublerId = 4;
	const int NoAdsId = 10;

	/// <summary>
	/// -1 means no such offer; the init methods and hide keep at most one of inAppId and shapeId at
	/// 0 or above.
	/// </summary>
	private int inAppId = -1;
	private int shapeId = -1;
	private LinkedList<GridManager.Line> list;
	/// <summary>
	/// Sprites taken from GridData.pool for the drawn shape, given back by putBackBoxs.
	/// </summary>
	private Stack<Transform> boxes = new Stack<Transform>();

	public void initCoinDoubler(string cost, int save)
	{
		initInApp(CoinDoublerId, "PROMO_COIN_DOUBLER", cost, save);
		checkIsBought = delegate()
		{
			if (stats.gainCoinMultiplier > 1) hide();
		};
	}

	public void initNoAds(string cost, int save)
	{
		initInApp(NoAdsId, "PROMO_REMOVE_ADS", cost, save);
		checkIsBought = delegate()
		{
			if (stats.buyNoOffer) hide();
		};
	}

	void initInApp(int id, string text, string cost, int save)
	{
		putBackBoxs(0, string.Empty);
		inAppId = id;
		shapeId = -1;
		title.text = Language.Get(text);
		title.Commit();
		price.text = cost;
		price.Commit();
		note.text = save > 0 ? string.Format(Language.Get("SAVE"), save) : string.Empty;
		note.Commit();
		gameObject.SetActive(true);
	}

	public void initSomePromeBox()
	{
		putBackBoxs(0, string.Empty);
		inAppId = -1;
		shapeId = pickShape();
		if (shapeId < 0)
		{
			hide();
			return;
		}
		gridObjectGenerator.GridObject shape = gridObjectGenerator.gridObjects[shapeId];
		// A discount still running keeps its end time; only an expired or unset one (MinValue)
		// gets a fresh DiscountHours window from now.
		if (shape.discountedTo < DateTime.UtcNow)
		{
			shape.discountedTo = DateTime.UtcNow.AddHours(DiscountHours);
		}
		title.text = Language.Get(shape.name);
		title.Commit();
		// Integer half: a cost of 75 shows 37, the same half that pickShape compared with the
		// coins.
		price.text = (shape.cost / 2).ToString();
		price.Commit();
		note.text = string.Format(Language.Get("BUY_DISCOUNTED"), 50f);
		note.Commit();
		drawShape(shapeId);
		checkIsBought = delegate()
		{
			if (shapeId < 0 || gridObjectGenerator.gridObjects[shapeId].bought || DateTime.UtcNow >= gridObjectGenerator.gridObjects[shapeId].discountedTo) hide();
		};
		gameObject.SetActive(true);
	}

	int pickShape()
	{
		// a shape on discount already, else one that half its price pays: a pixel wall's shape whose wall
		// is filled, the shapes the shop shows a discount for (ShopItem)
		List<int> affordable = new List<int>();
		for (int i = 0; i < gridObjectGenerator.gridObjects.Count; i++)
		{
			gridObjectGenerator.GridObject shape = gridObjectGenerator.gridObjects[i];
			// Only shapes with a negative missionToUnlock qualify: -1 maps to limitToPassLevel[0],
			// -2 to [1], and the player's all-time painted pixels must reach that limit.
			if (shape.bought || shape.missionToUnlock >= 0 || stats.allColoretPixels < PixelWallMenu.limitToPassLevel[-shape.missionToUnlock - 1] || shape.cost <= 0) continue;
			// The first shape still on discount wins at once, before any random choice.
			if (DateTime.UtcNow < shape.discountedTo) return i;
			if (shape.cost / 2 <= stats.coins) affordable.Add(i);
		}
		// -1 when nothing qualifies, which makes initSomePromeBox hide the box.
		return affordable.Count > 0 ? affordable[UnityEngine.Random.Range(0, affordable.Count)] : -1;
	}

	void drawShape(int id)
	{
		// The 15 lines of InLine empty cells are built once and reused by every later drawing.
		if (list == null)
		{
			list = new LinkedList<GridManager.Line>();
			for (int i = 0; i < 15; i++)
			{
				GridData[] objects = new GridData[InLine];
				for (int j = 0; j < InLine; j++)
				{
					objects[j] = new GridData();
					objects[j].sprite = null;
					objects[j].odd = j % 2 == 0;
					objects[j].lineOdd = i % 2 == 0;
					objects[j].Clear();
				}
				GridManager.Line l = new GridManager.Line(InLine);
				l.id = 0;
				l.yPos = -10 * (i + 1);
				l.objects = objects;
				list.AddLast(l);
			}
		}
		// After genFce, the lines from the first one still carrying id 1 hold the shape's cells as
		// obstacle columns; each is set back to id 0 as it is read, so the next drawing starts
		// clean.
		int shapePos = gridObjectGenerator.gridObjects[id].genFce(list.First, 1, 7);
		// Places the shape vertically from the returned value: shapePos 4 gives y (7 - 2) * 5 =
		// 25, and each further line sits 10 lower.
		float yy = (7 - shapePos / 2) * 5;
		for (LinkedListNode<GridManager.Line> node = list.First; node != null && node.Value.id == 1; node = node.Next)
		{
			node.Value.id = 0;
			while (node.Value.obstacles.Count > 0)
			{
				int xx = node.Value.obstacles.Pop();
				if (GridData.pool.Count == 0) continue;
				Transform child = GridData.pool.Pop();
				child.parent = transform;
				child.localPosition = new Vector3(-70 + xx * 10, yy, -0.2f);
				child.GetComponent<tk2dSprite>().color = ColorManager.okColor;
				child.gameObject.SetActive(true);
				boxes.Push(child);
			}
			yy -= 10;
		}
	}

	public void click()
	{
		if (stats.dialog.gameObject.activeSelf) return;
		if (shapeId >= 0)
		{
			// Tells the dialog whether to charge the half price: only while the discount window is
			// still open.
			stats.dialog.discountBuy = DateTime.UtcNow < gridObjectGenerator.gridObjects[shapeId].discountedTo;
			stats.dialog.buyShapeDialog(null, shapeId, "p");
		}
		else if (inAppId >= 0)
		{
			// billing answers through the same events as the shops' buttons
			GoogleIABManager.purchaseSucceededEvent += purchaseOK;
			GoogleIABManager.purchaseFailedEvent += purchaseNo;
			stats.menuManager.showWaiting(true);
			GoogleIAB.purchaseProduct(buyCoinButton.INAPP_NAMES[inAppId]);
		}
	}

	public void purchaseOK(GooglePurchase purchase)
	{
		// Unsubscribes and hides the waiting screen first; null skips the failure dialog.
		purchaseNo(null);
		stats.inAppBought(purchase);
		if (checkIsBought != null) checkIsBought();
	}

	// error is null after a purchase that succeeded
	public void purchaseNo(string error)
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseOK;
		GoogleIABManager.purchaseFailedEvent -= purchaseNo;
		stats.menuManager.showWaiting(false);
		if (error != null)
		{
			stats.dialog.initDialog(Language.Get("INAPP_FAILED"), Language.Get("OK"));
		}
	}

	public void shapeBought()
	{
		if (shapeId >= 0)
		{
			// MinValue ends the discount, so pickShape no longer returns this shape first.
			gridObjectGenerator.gridObjects[shapeId].discountedTo = DateTime.MinValue;
		}
		hide();
	}

	public void putBackBoxs(int num, string str)
	{
		while (boxes.Count > 0)
		{
			Transform t = boxes.Pop();
			t.parent = null;
			t.gameObject.SetActive(false);
			t.GetComponent<BoxScript>().clear();
			t.localScale = Vector3.one;
			GridData.pool.Push(t);
		}
	}

	void hide()
	{
		putBackBoxs(0, string.Empty);
		checkIsBought = null;
		shapeId = -1;
		inAppId = -1;
		gameObject.SetActive(false);
	}
}

/*
 * Shows one shop tile: a preview of a shape drawn on a grid of pooled sprites, plus a button to
 * buy, equip or toggle it. prepareInit must run once first to build the rows in list. showItem
 * then has gridObjectGenerator fill those rows, places the sprites under lineHolder, and calls
 * showText to set the button, price, discount and ON/OFF slider. buyTouch handles taps, and its
 * purchase dialogs call buy when confirmed. hide and putBack give the grid sprites and the pooled
 * label back before the tile is reused.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using tk2dRuntime.TileMap;
using UnityEngine;

public class ShopItem : MonoBehaviour
{
	/// <summary>
	/// Number of cells per grid row: prepareInit creates this many GridData per row and every
	/// column loop walks this many, while the row count of 15 is written separately into each loop.
	/// </summary>
	public static int InLine = 15;

	public int startIndex;

	public float stepSize;

	public StatsManager stats;

	public ShopScript shop;

	public int itemIndex;

	public Transform lineHolder;

	public tk2dTextMesh numColored;

	public tk2dTextMesh missionText;

	public tk2dTextMesh buyText;

	public tk2dFontData smallFont;

	public tk2dFontData bigFont;

	public Transform discountBG;

	private bool discountBuy;

	public Transform slider;

	/// <summary>
	/// Rows built by prepareInit; showText, hide and showItem all start at First and follow Next,
	/// so using them before prepareInit dereferences a null node.
	/// </summary>
	private LinkedList<GridManager.Line> list = new LinkedList<GridManager.Line>();

	private void Start()
	{
	}

	/// <summary>
	/// Restores the label taken from MenuManager.buyTextPool to the plain BUY style for the current
	/// language, hides it and pushes it back, then drops the reference so the next showText pops
	/// one again; with no label held it does nothing, so a second call is harmless.
	/// </summary>
	public void putBack()
	{
		if (this.buyText != null)
		{
			this.buyText.text = "BUY";
			LanguageCode languageCode = Language.CurrentLanguage();
			if (languageCode == LanguageCode.DE || languageCode == LanguageCode.IT || languageCode == LanguageCode.PT)
			{
				this.buyText.scale = new Vector3(1.5f, 1.5f, 1f);
			}
			else if (languageCode == LanguageCode.FR || languageCode == LanguageCode.ES)
			{
				this.buyText.scale = new Vector3(1.25f, 1.25f, 1f);
			}
			else
			{
				// Only this branch switches to bigFont; the DE/IT/PT and FR/ES branches change
				// scale only and keep whatever font the label already had.
				this.buyText.font = this.bigFont;
				this.buyText.scale = Vector3.one;
			}
			this.buyText.color = Color.white;
			this.buyText.Commit();
			this.buyText.gameObject.SetActive(false);
			MenuManager.buyTextPool.Push(this.buyText.transform);
			this.buyText = null;
		}
	}

	/// <summary>
	/// Confirm callback of the buy dialogs (num and str are not read). It charges the price, halved
	/// when buyTouch set discountBuy, plus 25 coins per mission still missing. Example: cost 300,
	/// discount active, missionToUnlock 5, finishedMissions 3 gives 150 + 2*25 = 200 coins taken.
	/// </summary>
	public void buy(int num, string str)
	{
		gridObjectGenerator.gridObjects[this.itemIndex].bought = true;
		gridObjectGenerator.gridObjects[this.itemIndex].equiped = true;
		// Integer division, so an odd cost rounds down when halved: 75 becomes 37.
		int coins = gridObjectGenerator.gridObjects[this.itemIndex].cost / ((!this.discountBuy) ? 1 : 2);
		if (gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock > this.stats.finishedMissions)
		{
			coins += (gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock - this.stats.finishedMissions) * 25;
		}
		this.stats.addCoin(-coins, false);
		this.stats.deathsFromBoughtShape = 0;
		this.stats.missionGeneratedFromBougtShape = 0;
		this.stats.missionManager.actualizeMissionTexts(-1, false);
		this.stats.savePrefs(true);
		// The ShopScript sits two parents up; the rank of the item's category is recomputed before
		// checkAllItems refreshes the tiles.
		base.transform.parent.parent.GetComponent<ShopScript>().recomputeRankNumber((int)gridObjectGenerator.gridObjects[this.itemIndex].category);
		base.transform.parent.parent.GetComponent<ShopScript>().checkAllItems();
		this.stats.audioPlay.playBoughtCoins();
	}

	/// <summary>
	/// Ignored while the ShopScript's allowClick is false. The branches are checked in order:
	/// custom shapes, bought items, pixel-wall items still locked, then the purchase dialogs.
	/// </summary>
	public void buyTouch()
	{
		if (!base.transform.parent.parent.GetComponent<ShopScript>().allowClick)
		{
			return;
		}
		// Indices of 100 and above address gridObjectGenerator.myShapes at itemIndex - 100; lower
		// ones address gridObjects.
		if (this.itemIndex >= 100)
		{
			gridObjectGenerator.myShapes[this.itemIndex - 100].enabled = !gridObjectGenerator.myShapes[this.itemIndex - 100].enabled;
			base.transform.parent.parent.GetComponent<ShopScript>().recomputeRankNumber(-1);
			base.transform.parent.parent.GetComponent<ShopScript>().checkAllItems();
			this.showText();
			this.stats.savePrefs(true);
			this.stats.missionManager.actualizeMissionTexts(-1, false);
		}
		else if (gridObjectGenerator.gridObjects[this.itemIndex].bought)
		{
			gridObjectGenerator.gridObjects[this.itemIndex].equiped = !gridObjectGenerator.gridObjects[this.itemIndex].equiped;
			base.transform.parent.parent.GetComponent<ShopScript>().recomputeRankNumber(-1);
			base.transform.parent.parent.GetComponent<ShopScript>().checkAllItems();
			this.showText();
			this.stats.savePrefs(true);
			this.stats.missionManager.actualizeMissionTexts(-1, false);
		}
		else if (gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock < 0 && this.stats.allColoretPixels < PixelWallMenu.limitToPassLevel[-gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock - 1])
		{
			// A negative missionToUnlock names a pixel-wall level, read as
			// limitToPassLevel[-missionToUnlock - 1] (-3 reads index 2); while it is not reached,
			// only an OK message is shown.
			this.stats.dialog.initDialog(string.Format(Language.Get("DIALOG_PIXELWALL_LOCK"), -gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock, Language.Get("OBSTACLE")), Language.Get("OK"), string.Empty, null, 0, string.Empty, null, 0, string.Empty, -1);
		}
		else
		{
			// Set here and read later by buy, so the amount charged uses the same halving as the
			// amount quoted in this dialog.
			this.discountBuy = (DateTime.UtcNow < gridObjectGenerator.gridObjects[this.itemIndex].discountedTo);
			// Missing missions can be skipped for 25 coins each, added on top of the price.
			if (gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock > this.stats.finishedMissions)
			{
				int num = gridObjectGenerator.gridObjects[this.itemIndex].cost / ((!this.discountBuy) ? 1 : 2);
				// Example: cost 200, no discount, missionToUnlock 4, finishedMissions 1 gives 200
				// + 3*25 = 275.
				int coin_needed = num + (gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock - this.stats.finishedMissions) * 25;
				if (coin_needed > this.stats.coins)
				{
					// Keeps the holder's scroll offset while the coin dialog is open; the back
					// callback sets holderPos to float.MinValue.
					this.shop.holderPos = this.shop.holder.localPosition.y;
					this.stats.dialog.initDialog(string.Format(Language.Get("SHOP_MORE_MISSION"), gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock - this.stats.finishedMissions, Language.Get((gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock - this.stats.finishedMissions <= 1) ? "MISSION" : "MISSIONS")), Language.Get("BUY_COINS"), Language.Get("BACK"), new DialogContainer.CallBack(base.transform.parent.parent.GetComponent<ShopScript>().menuManager.initCoinMenuCallback), -1, string.Empty, delegate(int n, string s)
					{
						this.shop.holderPos = float.MinValue;
					}, 0, string.Empty, coin_needed);
				}
				else
				{
					// Affordable: the BUY button calls buy, which works out the same total again.
					this.stats.dialog.initDialog(string.Format(Language.Get("SHOP_MORE_MISSION"), gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock - this.stats.finishedMissions, Language.Get((gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock - this.stats.finishedMissions <= 1) ? "MISSION" : "MISSIONS")), Language.Get("BUY"), Language.Get("BACK"), new DialogContainer.CallBack(this.buy), 0, string.Empty, null, 0, string.Empty, coin_needed);
				}
			}
			else if (this.stats.coins >= gridObjectGenerator.gridObjects[this.itemIndex].cost / ((!this.discountBuy) ? 1 : 2))
			{
				// With no missions missing, only the price (halved if discounted) is asked for and
				// checked against stats.coins.
				this.stats.dialog.initDialog(string.Format(Language.Get("SHOP_BUY_SHAPE"), Mission.addColorSymbols(Language.Get(gridObjectGenerator.gridObjects[this.itemIndex].name))), Language.Get("BUY"), Language.Get("NOPE"), new DialogContainer.CallBack(this.buy), 0, string.Empty, null, 0, string.Empty, gridObjectGenerator.gridObjects[this.itemIndex].cost / ((!this.discountBuy) ? 1 : 2));
			}
			else
			{
				// Too few coins: same scroll-keeping pattern as above, and the dialog offers the
				// coin menu.
				this.shop.holderPos = this.shop.holder.localPosition.y;
				this.stats.dialog.initDialog(Language.Get("DIALOG_NO_COINS"), Language.Get("BUY_COINS"), Language.Get("OK"), new DialogContainer.CallBack(base.transform.parent.parent.GetComponent<ShopScript>().menuManager.initCoinMenuCallback), -1, string.Empty, delegate(int num, string str)
				{
					this.shop.holderPos = float.MinValue;
				}, 0, string.Empty, gridObjectGenerator.gridObjects[this.itemIndex].cost / ((!this.discountBuy) ? 1 : 2));
			}
		}
	}

	/// <summary>
	/// Redraws the button, labels, slider and preview tint from the item's current state; it relies
	/// on the rows already being filled by showItem.
	/// </summary>
	public void showText()
	{
		LanguageCode languageCode = Language.CurrentLanguage();
		if (this.itemIndex >= 100)
		{
			Transform transform = base.transform.FindChild("buy");
			transform.gameObject.SetActive(true);
			base.GetComponent<tk2dButton>().enabled = true;
			Transform transform2 = transform.FindChild("CoinText");
			Transform transform3 = transform.FindChild("CoinIco");
			this.missionText.gameObject.SetActive(false);
			transform2.gameObject.SetActive(false);
			transform3.gameObject.SetActive(false);
			// Both branches use the same sprite; only the tint marks enabled versus disabled.
			if (gridObjectGenerator.myShapes[this.itemIndex - 100].enabled)
			{
				transform.GetComponent<tk2dSprite>().spriteId = 146;
				transform.GetComponent<tk2dSprite>().color = ColorManager.enableColor;
			}
			else
			{
				transform.GetComponent<tk2dSprite>().spriteId = 146;
				transform.GetComponent<tk2dSprite>().color = new Color(0.6f, 0.6f, 0.6f);
			}
			transform.localPosition = new Vector3(75f, -77f, -1f);
			if (this.buyText == null)
			{
				// A label is popped only when none is held, and it is parented to the button so it
				// moves with it.
				this.buyText = MenuManager.buyTextPool.Pop().GetComponent<tk2dTextMesh>();
				this.buyText.transform.parent = transform;
			}
			this.slider.gameObject.SetActive(true);
			if (gridObjectGenerator.myShapes[this.itemIndex - 100].enabled)
			{
				// Slider and label trade sides: ON puts the slider right and the text left, OFF
				// the reverse.
				this.slider.localPosition = new Vector3(28f, -2f, -0.1f);
				this.buyText.transform.localPosition = new Vector3(-30f, -2f, -0.1f);
				this.buyText.text = "ON";
				this.buyText.color = Color.white;
				this.buyText.font = this.smallFont;
				this.buyText.scale = new Vector3(1.5f, 1.5f, 1f);
				this.buyText.Commit();
				this.buyText.gameObject.SetActive(true);
			}
			else
			{
				this.slider.localPosition = new Vector3(-30f, -2f, -0.1f);
				this.buyText.transform.localPosition = new Vector3(25f, -2f, -0.1f);
				this.buyText.text = "OFF";
				this.buyText.color = Color.white;
				this.buyText.font = this.smallFont;
				this.buyText.scale = new Vector3(1.5f, 1.5f, 1f);
				this.buyText.Commit();
				this.buyText.gameObject.SetActive(true);
			}
			// Disabled custom shapes are drawn grey, enabled ones black.
			Color color = (!gridObjectGenerator.myShapes[this.itemIndex - 100].enabled) ? new Color(0.6f, 0.6f, 0.6f) : Color.black;
			LinkedListNode<GridManager.Line> linkedListNode = this.list.First;
			// Walks rows until one with a negative id, which ends the drawn shape; usedIndex is
			// reset on every row visited, including that last one.
			for (int i = 0; i < 15; i++)
			{
				linkedListNode.Value.usedIndex = 0;
				if (linkedListNode.Value.id < 0)
				{
					break;
				}
				for (int j = 0; j < ShopItem.InLine; j++)
				{
					if (linkedListNode.Value.objects[j].sprite != null)
					{
						linkedListNode.Value.objects[j].sprite.GetComponent<tk2dSprite>().color = color;
					}
				}
				linkedListNode = linkedListNode.Next;
			}
		}
		else
		{
			// True while a discount is active; it is only evaluated for pixel-wall items (negative
			// missionToUnlock), so other items always show the full price here.
			bool flag = false;
			if (gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock < 0)
			{
				if (this.stats.allColoretPixels < PixelWallMenu.limitToPassLevel[-gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock - 1])
				{
					// Locked pixel-wall items return early; showItem has already swapped them for
					// the question mark.
					this.slider.gameObject.SetActive(false);
					return;
				}
				flag = this.actualizeDiscount();
			}
			Transform transform4 = base.transform.FindChild("buy");
			transform4.gameObject.SetActive(true);
			// Default shapes cannot be toggled, so their button is switched off.
			base.GetComponent<tk2dButton>().enabled = !gridObjectGenerator.gridObjects[this.itemIndex].allowFromStart;
			Transform transform5 = transform4.FindChild("CoinText");
			if (flag)
			{
				// Shows the halved price with the same integer division buy uses.
				transform5.GetComponent<tk2dTextMesh>().text = (gridObjectGenerator.gridObjects[this.itemIndex].cost / 2).ToString();
			}
			else
			{
				transform5.GetComponent<tk2dTextMesh>().text = gridObjectGenerator.gridObjects[this.itemIndex].cost.ToString();
			}
			transform5.GetComponent<tk2dTextMesh>().Commit();
			Transform transform6 = transform4.FindChild("CoinIco");
			if (!gridObjectGenerator.gridObjects[this.itemIndex].bought)
			{
				// Missions still missing: price and coin icon hidden, mission count shown instead.
				if (this.stats.finishedMissions < gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock)
				{
					transform5.gameObject.SetActive(false);
					transform6.gameObject.SetActive(false);
					this.missionText.gameObject.SetActive(true);
					this.missionText.text = string.Format(Language.Get("SHOP_SHAPE_MORE_MISSIONS"), gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock - this.stats.finishedMissions, Language.Get((gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock - this.stats.finishedMissions <= 1) ? "MISSION" : "MISSIONS"));
					this.missionText.setTextDirty();
					this.missionText.Commit();
					transform4.GetComponent<tk2dSprite>().spriteId = 57;
					transform4.localPosition = new Vector3(75f, -57f, -1f);
				}
				else
				{
					transform5.gameObject.SetActive(true);
					transform6.gameObject.SetActive(true);
					this.missionText.gameObject.SetActive(false);
					if (this.stats.coins >= gridObjectGenerator.gridObjects[this.itemIndex].cost / ((!flag) ? 1 : 2))
					{
						transform4.GetComponent<tk2dSprite>().spriteId = 65;
						// isSee is set only when the player can afford the item; both branches
						// show the same sprite.
						gridObjectGenerator.gridObjects[this.itemIndex].isSee = true;
					}
					else
					{
						transform4.GetComponent<tk2dSprite>().spriteId = 65;
					}
					transform4.localPosition = new Vector3(75f, -72f, -1f);
				}
				transform4.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				this.missionText.gameObject.SetActive(false);
				transform5.gameObject.SetActive(false);
				transform6.gameObject.SetActive(false);
				// Bought items show their equip state through the tint; default shapes get a fixed
				// light grey.
				if (!gridObjectGenerator.gridObjects[this.itemIndex].allowFromStart)
				{
					if (gridObjectGenerator.gridObjects[this.itemIndex].equiped)
					{
						transform4.GetComponent<tk2dSprite>().spriteId = 146;
						transform4.GetComponent<tk2dSprite>().color = ColorManager.enableColor;
					}
					else
					{
						transform4.GetComponent<tk2dSprite>().spriteId = 146;
						transform4.GetComponent<tk2dSprite>().color = new Color(0.6f, 0.6f, 0.6f);
					}
				}
				else
				{
					transform4.GetComponent<tk2dSprite>().spriteId = 146;
					transform4.GetComponent<tk2dSprite>().color = new Color(0.92f, 0.92f, 0.92f);
				}
				transform4.localPosition = new Vector3(75f, -77f, -1f);
			}
			if (this.buyText == null)
			{
				this.buyText = MenuManager.buyTextPool.Pop().GetComponent<tk2dTextMesh>();
				this.buyText.transform.parent = transform4;
			}
			// Label choice: BUY for unbought items (visible only once the missions are done),
			// DEFAULT_SHAPE for default shapes, otherwise ON/OFF following equiped.
			if (!gridObjectGenerator.gridObjects[this.itemIndex].bought)
			{
				this.buyText.text = "BUY";
				if (languageCode == LanguageCode.FR || languageCode == LanguageCode.ES)
				{
					this.buyText.scale = new Vector3(1.25f, 1.25f, 1f);
				}
				else if (languageCode == LanguageCode.DE || languageCode == LanguageCode.IT || languageCode == LanguageCode.PT)
				{
					this.buyText.scale = new Vector3(1.5f, 1.5f, 1f);
				}
				else
				{
					this.buyText.font = this.bigFont;
					this.buyText.scale = new Vector3(1f, 1f, 1f);
				}
				this.buyText.color = Color.white;
				this.buyText.Commit();
				this.buyText.transform.localPosition = new Vector3(0f, 15f, -0.1f);
				this.buyText.gameObject.SetActive(this.stats.finishedMissions >= gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock);
				this.slider.gameObject.SetActive(false);
			}
			else if (gridObjectGenerator.gridObjects[this.itemIndex].allowFromStart)
			{
				this.buyText.text = "DEFAULT_SHAPE";
				this.buyText.font = this.smallFont;
				this.buyText.scale = new Vector3(1f, 1f, 1f);
				this.buyText.color = new Color(0.25f, 0.25f, 0.25f);
				this.buyText.Commit();
				this.buyText.transform.localPosition = new Vector3(0f, 0f, -0.1f);
				this.buyText.gameObject.SetActive(true);
				this.slider.gameObject.SetActive(false);
			}
			else
			{
				this.slider.gameObject.SetActive(true);
				if (gridObjectGenerator.gridObjects[this.itemIndex].equiped)
				{
					this.slider.localPosition = new Vector3(28f, -2f, -0.1f);
					this.buyText.transform.localPosition = new Vector3(-30f, -2f, -0.1f);
					this.buyText.text = "ON";
					this.buyText.color = Color.white;
					this.buyText.font = this.smallFont;
					this.buyText.scale = new Vector3(1.5f, 1.5f, 1f);
					this.buyText.Commit();
					this.buyText.gameObject.SetActive(true);
				}
				else
				{
					this.slider.localPosition = new Vector3(-30f, -2f, -0.1f);
					this.buyText.transform.localPosition = new Vector3(25f, -2f, -0.1f);
					this.buyText.text = "OFF";
					this.buyText.color = Color.white;
					this.buyText.font = this.smallFont;
					this.buyText.scale = new Vector3(1.5f, 1.5f, 1f);
					this.buyText.Commit();
					this.buyText.gameObject.SetActive(true);
				}
			}
			// Only bought but unequipped items are greyed; unbought and equipped ones stay black.
			Color color2 = (!gridObjectGenerator.gridObjects[this.itemIndex].equiped && gridObjectGenerator.gridObjects[this.itemIndex].bought) ? new Color(0.6f, 0.6f, 0.6f) : Color.black;
			LinkedListNode<GridManager.Line> linkedListNode2 = this.list.First;
			for (int k = 0; k < 15; k++)
			{
				linkedListNode2.Value.usedIndex = 0;
				if (linkedListNode2.Value.id < 0)
				{
					break;
				}
				for (int l = 0; l < ShopItem.InLine; l++)
				{
					if (linkedListNode2.Value.objects[l].sprite != null)
					{
						linkedListNode2.Value.objects[l].sprite.GetComponent<tk2dSprite>().color = color2;
					}
				}
				linkedListNode2 = linkedListNode2.Next;
			}
		}
	}

	/// <summary>
	/// Detaches each used cell sprite from lineHolder, resets its scale and clears the cell,
	/// stopping at the row with a negative id, then returns the label to its pool.
	/// </summary>
	public void hide()
	{
		base.transform.localScale = Vector3.one;
		LinkedListNode<GridManager.Line> linkedListNode = this.list.First;
		for (int i = 0; i < 15; i++)
		{
			linkedListNode.Value.usedIndex = 0;
			if (linkedListNode.Value.id < 0)
			{
				break;
			}
			for (int j = 0; j < ShopItem.InLine; j++)
			{
				if (linkedListNode.Value.objects[j].sprite != null)
				{
					linkedListNode.Value.objects[j].sprite.parent = null;
					linkedListNode.Value.objects[j].sprite.localScale = Vector3.one;
					linkedListNode.Value.objects[j].Clear();
				}
			}
			linkedListNode = linkedListNode.Next;
		}
		this.putBack();
	}

	/// <summary>
	/// Shows discountBG while now is before discountedTo and the item is unbought, and returns
	/// whether that holds. Hours round up when more than 45 minutes remain (2h50m shows 3 H); under
	/// an hour, minutes round up past 45 seconds and never show below 1 (0m20s shows 1 M).
	/// </summary>
	private bool actualizeDiscount()
	{
		bool result = false;
		DateTime utcNow = DateTime.UtcNow;
		if (utcNow < gridObjectGenerator.gridObjects[this.itemIndex].discountedTo && !gridObjectGenerator.gridObjects[this.itemIndex].bought)
		{
			this.discountBG.gameObject.SetActive(true);
			TimeSpan timeSpan = gridObjectGenerator.gridObjects[this.itemIndex].discountedTo - utcNow;
			result = true;
			int num = timeSpan.Hours;
			int num2 = timeSpan.Minutes;
			if (num > 0)
			{
				if (num2 > 45)
				{
					num++;
				}
				tk2dTextMesh component = this.discountBG.GetChild(0).GetComponent<tk2dTextMesh>();
				component.text = string.Format(Language.Get("DISCOUNT_LEFT"), num, "H");
				component.Commit();
			}
			else
			{
				tk2dTextMesh component2 = this.discountBG.GetChild(0).GetComponent<tk2dTextMesh>();
				if (timeSpan.Seconds > 45)
				{
					num2++;
				}
				if (num2 < 1)
				{
					num2 = 1;
				}
				component2.text = string.Format(Language.Get("DISCOUNT_LEFT"), num2, "M");
				component2.Commit();
			}
		}
		else
		{
			this.discountBG.gameObject.SetActive(false);
		}
		return result;
	}

	/// <summary>
	/// Binds the tile to index. Locked pixel-wall items get only the question mark. Otherwise the
	/// shape is drawn into list, every cell is placed, and showText finishes the tile.
	/// </summary>
	public void showItem(int index)
	{
		this.itemIndex = index;
		if (this.itemIndex < 100 && gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock < 0)
		{
			if (this.stats.allColoretPixels < PixelWallMenu.limitToPassLevel[-gridObjectGenerator.gridObjects[this.itemIndex].missionToUnlock - 1])
			{
				this.lineHolder.gameObject.SetActive(false);
				this.missionText.gameObject.SetActive(false);
				base.transform.FindChild("buy").gameObject.SetActive(false);
				base.transform.FindChild("name").gameObject.SetActive(false);
				base.transform.FindChild("Painted").gameObject.SetActive(false);
				base.transform.FindChild("pixels").gameObject.SetActive(false);
				base.transform.FindChild("questionMark").gameObject.SetActive(true);
				base.GetComponent<tk2dButton>().enabled = true;
				this.discountBG.gameObject.SetActive(false);
				return;
			}
		}
		else
		{
			// Non pixel-wall items never show the discount badge; for unlocked pixel-wall items
			// showText decides through actualizeDiscount.
			this.discountBG.gameObject.SetActive(false);
		}
		this.lineHolder.gameObject.SetActive(true);
		this.lineHolder.gameObject.SetActive(true);
		base.transform.FindChild("buy").gameObject.SetActive(true);
		base.transform.FindChild("name").gameObject.SetActive(true);
		base.transform.FindChild("Painted").gameObject.SetActive(false);
		base.transform.FindChild("pixels").gameObject.SetActive(true);
		base.transform.FindChild("questionMark").gameObject.SetActive(false);
		LinkedListNode<GridManager.Line> linkedListNode = this.list.First;
		int num;
		if (index >= 100)
		{
			// The generator fills the rows from the first node; its return value num is used below
			// to centre the holder vertically.
			num = gridObjectGenerator.drawOwnShape(linkedListNode, 0, index - 100, 1);
		}
		else
		{
			num = gridObjectGenerator.gridObjects[index].genFce(linkedListNode, 1, 0);
		}
		int num2 = 0;
		// Per row: add its obstacles to the pixel total, call setObstacles, then place each cell.
		// Cells that already have a sprite are re-parented; uncolored cells without one take a
		// sprite from GridData.pool.
		for (int i = 0; i < 15; i++)
		{
			if (linkedListNode.Value.id < 0)
			{
				break;
			}
			num2 += linkedListNode.Value.obstacles.Count;
			linkedListNode.Value.setObstacles();
			for (int j = 0; j < ShopItem.InLine; j++)
			{
				if (linkedListNode.Value.objects[j].sprite != null)
				{
					linkedListNode.Value.objects[j].sprite.parent = this.lineHolder;
					// x = stepSize/2 + j*stepSize, so with stepSize 10 column 3 sits at 35; y is
					// the row's yPos from prepareInit.
					linkedListNode.Value.objects[j].sprite.localPosition = new Vector3(this.stepSize / 2f + (float)j * this.stepSize, linkedListNode.Value.yPos, -0.5f);
					linkedListNode.Value.objects[j].Set(GridData.GridDataType.uncolored, linkedListNode.Value.objects[j].id, true);
				}
				else if (linkedListNode.Value.objects[j].type == GridData.GridDataType.uncolored)
				{
					linkedListNode.Value.objects[j].sprite = GridData.pool.Pop();
					linkedListNode.Value.objects[j].sprite.gameObject.SetActive(true);
					linkedListNode.Value.objects[j].sprite.parent = this.lineHolder;
					linkedListNode.Value.objects[j].sprite.localPosition = new Vector3(this.stepSize / 2f + (float)j * this.stepSize, linkedListNode.Value.yPos, -0.5f);
					linkedListNode.Value.objects[j].Set(GridData.GridDataType.uncolored, linkedListNode.Value.objects[j].id, true);
				}
			}
			linkedListNode = linkedListNode.Next;
		}
		// Centres the drawing: x moves left by half the first row's w (integer halving) times the
		// step, and y is 50 plus half of num (also integer) times the step. Example: w 7, step 10
		// gives x = -30.
		this.lineHolder.localPosition = new Vector3(-(float)(this.list.First.Value.w / 2) * this.stepSize, 50f + (num / 2) * this.stepSize, 0f);
		Transform transform = base.transform.FindChild("name");
		if (index < 100)
		{
			// The format "'X'0" puts a literal X before the number: 12 prints as X12.
			this.numColored.text = gridObjectGenerator.gridObjects[this.itemIndex].colored.ToString("'X'0");
			this.numColored.Commit();
			transform.GetComponent<tk2dTextMesh>().text = gridObjectGenerator.gridObjects[index].name;
			// Reset on every call because tiles are reused, then set only for the names listed for
			// IT, ES and DE.
			transform.GetComponent<tk2dTextMesh>().changeOneSpaceToLineBreak = false;
			if (Language.CurrentLanguage() == LanguageCode.IT)
			{
				if (gridObjectGenerator.gridObjects[index].name == "SMALL CIRCLE" || gridObjectGenerator.gridObjects[index].name == "SMALL STAR")
				{
					transform.GetComponent<tk2dTextMesh>().changeOneSpaceToLineBreak = true;
				}
			}
			else if (Language.CurrentLanguage() == LanguageCode.ES)
			{
				if (gridObjectGenerator.gridObjects[index].name == "SMALL CIRCLE" || gridObjectGenerator.gridObjects[index].name == "SMALL STAR" || gridObjectGenerator.gridObjects[index].name == "HOURGLASS" || gridObjectGenerator.gridObjects[index].name == "NINJAHEAD")
				{
					transform.GetComponent<tk2dTextMesh>().changeOneSpaceToLineBreak = true;
				}
			}
			else if (Language.CurrentLanguage() == LanguageCode.DE && gridObjectGenerator.gridObjects[index].name == "SMALL CIRCLE")
			{
				transform.GetComponent<tk2dTextMesh>().changeOneSpaceToLineBreak = true;
			}
			transform.GetComponent<tk2dTextMesh>().Commit();
			transform.gameObject.SetActive(true);
		}
		else
		{
			// Custom shapes show neither a name nor the colored count.
			this.numColored.gameObject.SetActive(false);
			transform.gameObject.SetActive(false);
		}
		transform = base.transform.FindChild("pixels");
		// The pixel count is the obstacle total added up over the drawn rows.
		transform.GetComponent<tk2dTextMesh>().text = num2.ToString() + " " + Language.Get("PIXELS");
		transform.GetComponent<tk2dTextMesh>().Commit();
		this.showText();
	}

	/// <summary>
	/// Builds 15 rows of InLine cells; each row sits one step lower, from -step down to -15*step.
	/// odd and lineOdd come from column and row parity (even index is true). Calling it again adds
	/// 15 more rows to the list.
	/// </summary>
	public void prepareInit(float step)
	{
		this.stepSize = step;
		float num = 0f;
		for (int i = 0; i < 15; i++)
		{
			GridData[] array = new GridData[ShopItem.InLine];
			num -= this.stepSize;
			for (int j = 0; j < ShopItem.InLine; j++)
			{
				array[j] = new GridData();
				array[j].sprite = null;
				array[j].odd = (j % 2 == 0);
				array[j].lineOdd = (i % 2 == 0);
				array[j].Clear();
			}
			GridManager.Line value = new GridManager.Line(ShopItem.InLine);
			value.yPos = num;
			value.objects = array;
			this.list.AddLast(value);
		}
	}

	private void Update()
	{
	}
}

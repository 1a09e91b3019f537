/*
 * Drives one reusable unlock popup for six kinds of reward: worlds, shapes, collectibles, hats,
 * bonus levels and pixel-wall levels. Each prepare method clears the shared widgets through
 * hideHatDesc and putBack. It then fills the title, the four text lines, the images, the coin cost
 * and a pixel preview under lineHolder, and sets mainButton's messageName to one of the click
 * handlers. The reward chosen is kept in interID and interID2, so the handler the button calls
 * later can find the same item in its shop. Preview pixels come from GridData.pool and are
 * returned by putBack; shape previews are laid out in the 15-line list built in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
using Prime31;

public class UnlockMenu : MonoBehaviour
{
	public StatsManager	stats;

	public Transform	top;

	public tk2dSprite	img;

	public tk2dSprite	img2;

	public tk2dTextMesh	title;

	public tk2dTextMesh	[]lines;

	public Transform	[]buttons;

	public tk2dButton	mainButton;

	public tk2dButton	noButton;

	/// <summary>
	/// Index of the shown world, hat, bonus or pixel-wall level; prepareShape sets it to -1.
	/// clickGoToWorldShop, clickGoToHatsShop, clickGoToBonusShop and clickGetWallpaper read it.
	/// </summary>
	public int			interID;

	/// <summary>
	/// Index into gridObjectGenerator.gridObjects for shapes and pixel-wall rewards. For bonuses it
	/// holds the highest level already reached. A negative id passed to prepareShape reuses it.
	/// </summary>
	private int			interID2;

	public tk2dSpriteCollectionData	[]img1s;

	public moveAndFade	[]arrows;

	/// <summary>
	/// Scratch grid of 15 lines that shape previews are generated into. A line whose id is below
	/// zero marks where the used part ends, and putBack resets used lines to int.MinValue.
	/// </summary>
	private LinkedList<GridManager.Line> list;
	/// <summary>
	/// Parent of every preview pixel. Each preview sets its position and scale, and putBack resets
	/// the scale to one.
	/// </summary>
	public Transform		lineHolder;
	public tk2dFontData		font0;
	public tk2dFontData		font1;
	/// <summary>
	/// Its child 0 is moved to sit left of the number, at -40 minus half the text width.
	/// </summary>
	public tk2dTextMesh		coinCost;

	public void	itemBought()
	{
		// The popup only leaves for the end-game menu when it is open. Otherwise the promo box
		// gets its own bought callback, if one is set.
		if (gameObject.activeSelf)
			stats.menuManager.initEndGameMenu();
	else
		if (stats.promoBox.checkIsBought != null)
			stats.promoBox.checkIsBought();
	}

	private void	Awake()
	{
		// Fifteen lines of ShopItem.InLine cells, placed 10 units apart from y -10 down to y -150.
		// Both odd flags alternate by column and by line, giving a checkerboard.
		list = new LinkedList<GridManager.Line>();
		float p = 0;
		for (int n = 0; n < 15; ++n)
		{
			GridData []objs = new GridData[ShopItem.InLine];
			p -= 10;
			for (int i = 0; i < ShopItem.InLine; ++i)
			{
				objs[i] = new GridData();
				objs[i].sprite = null;
				objs[i].odd = (i % 2 == 0);
				objs[i].lineOdd = (n % 2 == 0);
				objs[i].Clear();
			}
			GridManager.Line line = new GridManager.Line(ShopItem.InLine);
			line.yPos = p;
			line.objects = objs;
			list.AddLast(line);
		}
	}

	public void	putBack()
	{
		// Leaves the preview untouched while the coin shop is open, or after coming back from it
		// to anything but the end-game menu. The popup reached again then still shows what it
		// showed before.
		if (stats.menuManager.activeMenu == MenuManager.menus.shopCoins || (stats.menuManager.lastMenu == MenuManager.menus.shopCoins
			&& stats.menuManager.activeMenu != MenuManager.menus.endGameMenu))
			return ;
		lineHolder.localScale = Vector3.one;
		// A first line with id zero or above means the last preview was a shape built from list.
		// Otherwise lineHolder holds loose pool pixels, as after a world or collectible preview.
		if (list.First.Value.id >= 0)
		{
			LinkedListNode<GridManager.Line> line = list.First;
			for (int i = 0; i < 15; ++i)
			{
				line.Value.usedIndex = 0;
				// Walks only the lines the generator used; the first negative id ends the used
				// part.
				if (line.Value.id < 0)
					break ;
				for (int n = 0; n < ShopItem.InLine; ++n)
				{
					if (line.Value.objects[n].sprite != null)
					{
						line.Value.objects[n].sprite.parent = null;
						line.Value.objects[n].sprite.localScale = Vector3.one;
						line.Value.objects[n].Clear();
					}
				}
				// int.MinValue marks the line as free, so the next putBack stops here.
				line.Value.id = int.MinValue;
				line = line.Next;
			}
		}
	else
		while (lineHolder.childCount > 0)
		{
			Transform ch = lineHolder.GetChild(0);
			ch.parent = null;
			if (ch.GetComponent<BoxScript>() != null)
			{
				ch.localScale = Vector3.one;
				ch.gameObject.SetActive(false);
				GridData.pool.Push(ch);
			}
		}
	lineHolder.gameObject.SetActive(false);
	}

	public void	clickBuyPixelwallShape()
	{
		// A discount window two seconds long makes clickBuyShape set discountBuy to true. The
		// dialog keeps that flag, so the shape's discountedTo can go back to MinValue straight
		// after.
		gridObjectGenerator.gridObjects[interID2].discountedTo = System.DateTime.UtcNow.AddSeconds(2.0);
		clickBuyShape();
		gridObjectGenerator.gridObjects[interID2].discountedTo = System.DateTime.MinValue;
	}

	public void	clickBuyShape()
	{
		// Tells the menu manager to come back to this popup once the dialog closes.
		stats.menuManager.returnToUnlockMenu = true;
		// The discount applies only while the current UTC time is still before the shape's
		// discountedTo.
		stats.dialog.discountBuy = (System.DateTime.UtcNow < gridObjectGenerator.gridObjects[interID2].discountedTo);
		stats.dialog.buyShapeDialog(null, interID2, "b");
	}

	public void	clickGetShape()
	{
		stats.menuManager.returnToUnlockMenu = true;
		stats.menuManager.initShapeShop();
		// Opens the shape shop first so its ShopScript exists, then selects the same shape this
		// popup showed.
		stats.menuManager.shapeShopMenu.GetComponent<ShopScript>().selectItem(gridObjectGenerator.gridObjects[interID2]);
	}

	public void	clickGoToWorldShop()
	{
		stats.menuManager.returnToUnlockMenu = true;
		ColorShop shop = stats.menuManager.colorShop.GetComponent<ColorShop>();
		// Refreshes the shop before its scroller children are searched. Only the first button
		// whose colIndex equals interID is clicked; if none matches, nothing more happens.
		shop.update();
		for (int i = 0; i < shop.scroller.transform.childCount; ++i)
		{
			ColorButton button = shop.scroller.transform.GetChild(i).GetComponent<ColorButton>();
			if (button.colIndex == interID)
			{
				button.Click();
				return ;
			}
		}
	}

	public void	clickGetWallpaper()
	{
		Transform children = stats.menuManager.wallpapersMenu.GetComponent<WallpaperMenu>().holder.transform;
		// Every wallpaper button whose id equals interID is clicked, not just the first one, and
		// this handler does not set returnToUnlockMenu.
		for (int i = 0; i < children.childCount; ++i)
		{
			WallpaperButton wp = children.GetChild(i).GetComponent<WallpaperButton>();
			if (wp != null && wp.id == interID)
			{
				wp.Click();
			}
		}
	}

	public void	clickGoToBonusShop()
	{
		stats.menuManager.returnToUnlockMenu = true;

		BonussesShop bs = stats.menuManager.bonusShop.GetComponent<BonussesShop>();
		// prepareDraw fills the shop's holder, and the loop then looks for the BonusItem whose bId
		// equals interID.
		bs.prepareDraw();
		BonusItem bonus = null;
		for (int i = 0; i < bs.holder.childCount; ++i)
		{
			bonus = bs.holder.GetChild(i).GetComponent<BonusItem>();
			if (bonus.bId == interID)
				break ;
		}
		bonus.click();

		// Once the dialog is confirmed, the shop's backIndex is reset to -1.
		stats.dialog.okCallBack += (num, str) => { bs.backIndex = -1; };
	}

	public void	clickGoToHatsShop()
	{
		// Does nothing when the hat shown is already equipped.
		if (stats.hats.equiped == interID)
			return ;
		stats.menuManager.returnToUnlockMenu = true;
		// Refreshes the hat list so that buttons[interID] exists and is current before it is
		// clicked; the OK callback then resets backFromCoins to -1.
		stats.hats.update(false);
		stats.hats.buttons[interID].GetComponent<HatScript>().Click();
		stats.dialog.okCallBack += (num, str) => { stats.hats.backFromCoins = -1; };
	}

	public void	clickGoToCollectible()
	{
		stats.menuManager.returnToUnlockMenu = true;
		stats.menuManager.initCollectibleMenu();
	}

	/// <summary>
	/// Puts the shared widgets into a neutral state that every prepare method builds on. It hides
	/// the coin cost, the hat descriptions, the arrows and the main label's second text line, and
	/// centres and shrinks the main label. It also sets noButton to an OK button that calls
	/// MenuManager.initEndGameMenu. Some prepare methods change these settings again afterwards.
	/// </summary>
	public void	hideHatDesc()
	{
		coinCost.gameObject.SetActive(false);
		// x = 0 centres the label; methods that show a coin cost move it back to -100.
		mainButton.transform.GetChild(0).localPosition = new Vector3(0, 5, -0.2f);
		mainButton.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		for (int i = 0; i < stats.hats.descs.Length; ++i)
			stats.hats.descs[i].gameObject.SetActive(false);
		for (int i = 0; i < arrows.Length; ++i)
			arrows[i].gameObject.SetActive(false);
		noButton.targetObject = stats.menuManager.gameObject;
		noButton.messageName = "initEndGameMenu";
		tk2dTextMesh mesh = noButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();
		mesh.text = Language.Get("OK");
		mesh.font = font1;
		mesh.Commit();
		mesh = mainButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();
		mesh.scale = new Vector3(0.75f, 0.75f, 1.0f);

		// The 1.25 scale holds unless a prepare method changes it, as prepareBonus does for wide
		// text.
		lines[2].scale = new Vector3(1.25f, 1.25f, 1.0f);
	}

	public void	prepareWorld(int id)
	{

		// Posts a Graph API unlock action for this world when a session is valid. This happens
		// before the id check, so a negative id is sent as it is.
		if (FacebookAndroid.isSessionValid())
		{
			Dictionary<string, object> args = new Dictionary<string, object>();
			args.Add("shop_item", "https://game.example/mega-dead-pixel/fb/object.php?object=shop-item/world/" + id);

			Facebook.instance.graphRequest("me/mega-dead-pixel:unlock", HTTPVerb.POST, args, stats.fbActivityCallback);
		}

		putBack();
		hideHatDesc();
		img2.gameObject.SetActive(false);
		title.text = Language.Get("WORLDS_UNLOCK_TITLE");
		title.Commit();
		// A negative id shows the world in interID again.
		if (id >= 0)
			interID = id;
		lines[0].transform.parent = top;
		LanguageCode lc = Language.CurrentLanguage();
		// In these five languages the mission line sits 40 units lower.
		if (lc == LanguageCode.FR
			|| lc == LanguageCode.DE
			|| lc == LanguageCode.ES
			|| lc == LanguageCode.IT
			|| lc == LanguageCode.PT)
			lines[0].transform.localPosition = new Vector3(0, -90, -0.1f);
	else
		lines[0].transform.localPosition = new Vector3(0, -50, -0.1f);
		lines[0].text = string.Format(Language.Get("BONUS_UNLOCKED_MISSIONS"),
				ColorManager.sets[interID].mission);
		lines[0].color = Color.black;
		lines[0].Commit();
		lines[0].gameObject.SetActive(true);

		lines[2].transform.parent = transform;
		lines[2].transform.localPosition = new Vector3(0, -60, -0.1f);
		lines[2].text = Language.Get(ColorManager.sets[interID].name);
		lines[2].color = ColorManager.sets[interID].evenColor;
		lines[2].font = title.font;
		lines[2].Commit();
		lines[2].gameObject.SetActive(true);

		img.collection = img1s[0];
		img.spriteId = 82;
		img.scale = Vector3.one;
		img.color = Color.black;
		img.gameObject.SetActive(true);
 
		lines[1].transform.parent = transform;
		lines[1].transform.localPosition = new Vector3(0, -130, -0.1f);
		lines[1].text = Language.Get("MUSIC_TRACK");
		lines[1].color = Color.black;
		lines[1].scale = new Vector3(0.75f, 0.75f, 1.0f);
		lines[1].Commit();
		lines[1].gameObject.SetActive(true);

		// Puts the icon left of the centred track label. For example, a label width of 120 gives x
		// = -15 - 60 = -75.
		img.transform.localPosition = new Vector3(-15 - (Mathf.Floor(lines[1].myLineWidth / 2)), -130, -0.5f);
		
		lines[3].transform.parent = transform;
		lines[3].transform.localPosition = new Vector3(0, -160, -0.1f);
		lines[3].text = Language.Get("TRACKNAME_" + interID).Replace('\n', ' ');
		lines[3].color = ColorManager.sets[interID].evenColor;
		lines[3].Commit();
		lines[3].gameObject.SetActive(true);

		buttons[0].gameObject.SetActive(false);
		buttons[1].gameObject.SetActive(false);

		tk2dTextMesh mesh = mainButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();
		mesh.text = Language.Get("BUY");
		if (lc == LanguageCode.FR || lc == LanguageCode.IT || lc == LanguageCode.PT)
			mesh.scale = new Vector3(0.6f, 0.6f, 1.0f);
		else if (lc == LanguageCode.ES)
			mesh.scale = new Vector3(0.5f, 0.5f, 1.0f);
		mesh.Commit();
		mainButton.messageName = "clickGoToWorldShop";
		mainButton.targetObject = gameObject;
		// Moves the label left to leave room for the coin cost beside it.
		mainButton.transform.GetChild(0).localPosition = new Vector3(-100, 5, -0.2f);

		coinCost.text = ColorManager.sets[interID].cost.ToString();
		coinCost.Commit();
		coinCost.transform.GetChild(0).localPosition = new Vector3(-40 - coinCost.myLineWidth / 2, 0, 0);
		coinCost.gameObject.SetActive(true);

		lineHolder.gameObject.SetActive(true);
		lineHolder.localPosition = Vector3.zero;
		// Starts the preview 80 units up from the popup's centre.
		lineHolder.Translate(0, 80, -0.2f);
		// One row of 14 pixels, at x = 5 + (i - 7) * 10, which runs from -65 to 65. The two end
		// pixels are 12 tall and the others 14, and the colours alternate between the world's odd
		// and even colours.
		for (int i = 0; i < 14; ++i)
		{
			Transform tr = GridData.pool.Pop();
			tr.parent = lineHolder;
			tr.localPosition = new Vector3(5 + (i - 7) * 10, 0, 0);
			tr.localScale = new Vector3(1, (i == 0 || i == 13) ? 12 : 14, 1);
			tr.GetComponent<tk2dSprite>().color = (i % 2 == 0) ? ColorManager.sets[interID].oddColor : ColorManager.sets[interID].evenColor;
			tr.gameObject.SetActive(true);
		}
		// A 4 by 4 block without its corners: rows 0 and 3 use x 1 to 2 and rows 1 and 2 use x 0
		// to 3, so 12 pixels in all. Each pixel sits between -15 and 15 on both axes and takes its
		// colour from coloredColor by row and column parity.
		for (int y = 0; y < 4; ++y)
		{
			int max = 4;
			int start = 0;
			if (y == 0 || y == 3)
			{
				max = 3;
				start = 1;
			}
			for (int x = start; x < max; ++x)
			{
				Transform tr = GridData.pool.Pop();
				tr.parent = lineHolder;
				tr.localPosition = new Vector3(5 + (y - 2) * 10, (x - 2) * 10 + 5, -0.2f);
				tr.GetComponent<tk2dSprite>().color = ColorManager.sets[interID].coloredColor[y % 2, x % 2];
				tr.gameObject.SetActive(true);
			}
		}
	}

	public void	prepareCollectible()
	{
		putBack();
		hideHatDesc();
		img.gameObject.SetActive(false);
		img2.gameObject.SetActive(false);
		title.text = Language.Get("COLLECTIBLE_UNLOCK_TITLE");
		title.Commit();
		lines[0].gameObject.SetActive(false);
		lines[1].gameObject.SetActive(false);

		lines[2].transform.parent = transform;
		lines[2].transform.localPosition = new Vector3(0, -150, -0.1f);
		lines[2].text = Language.Get("COLLECTIBLE_" + ColorManager.aktual);
		lines[2].color = ColorManager.okColor;
		lines[2].font = title.font;
		lines[2].Commit();
		lines[2].gameObject.SetActive(true);

		lines[3].transform.parent = transform;
		lines[3].transform.localPosition = new Vector3(0, -210, -0.1f);
		lines[3].text = Language.Get("COLLECTIBLE_UNLOCK_DESC");
		lines[3].color = Color.black;
		lines[3].Commit();
		lines[3].gameObject.SetActive(true);

		buttons[0].gameObject.SetActive(false);
		buttons[1].gameObject.SetActive(false);

		tk2dTextMesh mesh = mainButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();
		mesh.text = Language.Get("COLLECTIBLES");
		mesh.Commit();
		mainButton.messageName = "clickGoToCollectible";
		mainButton.targetObject = gameObject;

		// A negative first line sends the next putBack to the loose-children branch, since this
		// preview does not use list.
		list.First.Value.id = -1;
		Transform scroller = stats.menuManager.collectibleMenu.GetComponent<CollectibleMenu>().scroller.transform;
		lineHolder.gameObject.SetActive(true);
		Vector3 pos = Vector3.zero;
		for (int i = 0; i < scroller.childCount; ++i)
		{
			CollectibleItem tm = scroller.GetChild(i).GetComponent<CollectibleItem>();
			// Only the first collectible whose colorId equals ColorManager.aktual is copied; the
			// break ends the search.
			if (ColorManager.aktual == tm.colorId)
			{
				tm.preparDraw();
				lineHolder.localPosition = new Vector3(0, 0, -0.5f);
				float minX = float.MaxValue;
				float maxX = float.MinValue;
				float minY = float.MaxValue;
				float maxY = float.MinValue;
				// Gem 0 is the gem transform itself, and gem j is the gem's child j - 1. GEMLIMIT
				// for the colour gives how many are copied.
				for (int j = 0; j < CollectibleItem.GEMLIMIT[tm.colorId]; ++j)
				{
					Transform gm = GridData.pool.Pop();
					gm.gameObject.SetActive(true);
					Transform t;
					if (j == 0)
						t = tm.gem.transform;
				else
						t = tm.gem.transform.GetChild(j - 1);
					gm.parent = lineHolder;
					gm.localPosition = t.localPosition;
					// The first gem's position, with z set to 0, becomes the offset for the rest.
					// The child gems are stored relative to the gem, so each one is moved by that
					// offset.
					if (j == 0)
					{
						pos = gm.localPosition;
						pos.z = 0.0f;
						gm.localPosition = pos;
					}
				else
						gm.Translate(pos);
					// Keeps the bounding box of the copied gems so that the preview can be shifted
					// after scaling.
					if (gm.localPosition.x < minX)
						minX = gm.localPosition.x;
					if (gm.localPosition.y < minY)
						minY = gm.localPosition.y;
					if (gm.localPosition.x > maxX)
						maxX = gm.localPosition.x;
					if (gm.localPosition.y > maxY)
						maxY = gm.localPosition.y;
					// Pure white or the odd colour becomes the odd colour. The transparent white
					// or the even colour becomes the even colour, and any other colour becomes
					// black.
					if (t.GetComponent<tk2dSprite>().color == Color.white || t.GetComponent<tk2dSprite>().color == ColorManager.oddColor)
						gm.GetComponent<tk2dSprite>().color = ColorManager.oddColor;
				else	if (t.GetComponent<tk2dSprite>().color == ColorManager.whitetransparent || t.GetComponent<tk2dSprite>().color == ColorManager.evenColor)
						gm.GetComponent<tk2dSprite>().color = ColorManager.evenColor;
				else
						gm.GetComponent<tk2dSprite>().color = Color.black;
				}
				// At scale 2 the box centre in the parent lies at minX + maxX. For example, minX
				// -20 and maxX 40 put it at 20, so shifting by -20 brings it to x = 0.
				lineHolder.localScale = new Vector3(2,2,1);
				lineHolder.Translate(-(maxX + minX), (maxY + minY) / 2, 0);
				break ;
			}
		}
	}

	public void	prepareShape(int id, int num)
	{
		putBack();
		hideHatDesc();
		// -1 marks that no world, hat or bonus is being shown.
		interID = -1;

		// A negative id shows interID2 again and posts nothing; otherwise the new shape is stored
		// and a Graph API unlock action is posted.
		if (id < 0)
			id = interID2;
	else
	{
		interID2 = id;

		if (FacebookAndroid.isSessionValid())
		{
			Dictionary<string, object> args = new Dictionary<string, object>();
			args.Add("shop_item", "https://game.example/mega-dead-pixel/fb/object.php?object=shop-item/shape/" + interID2);

			Facebook.instance.graphRequest("me/mega-dead-pixel:unlock", HTTPVerb.POST, args, stats.fbActivityCallback);
		}
	}

		img.gameObject.SetActive(false);
		img2.gameObject.SetActive(false);
		title.text = Language.Get("SHAPES_UNLOCK_TITLE");
		title.Commit();
		lines[0].transform.parent = top;
		LanguageCode lc = Language.CurrentLanguage();
		if (lc == LanguageCode.FR
			|| lc == LanguageCode.DE
			|| lc == LanguageCode.ES
			|| lc == LanguageCode.PT)
			lines[0].transform.localPosition = new Vector3(0, -90, -0.1f);
	else
		lines[0].transform.localPosition = new Vector3(0, -50, -0.1f);
		lines[0].text = string.Format(Language.Get("BONUS_UNLOCKED_MISSIONS"),  
						gridObjectGenerator.gridObjects[interID2].missionToUnlock);
		lines[0].color = Color.black;
		lines[0].Commit();
		lines[0].gameObject.SetActive(true);

		lines[1].gameObject.SetActive(false);
		lines[2].gameObject.SetActive(false);
	// The description line is only filled when num is above zero. The singular OBSTACLE word is
	// used for one and SHAPES for more.
	if (num > 0)
	{
		lines[3].transform.parent = transform;
		lines[3].transform.localPosition = new Vector3(0, -180, -0.1f);
		lines[3].text = string.Format(Language.Get("SHAPES_UNLOCK_DESCRIPTION"), num, (num > 1) ? Language.Get("SHAPES") : Language.Get("OBSTACLE"));
		lines[3].color = Color.black;
		lines[3].Commit();
		lines[3].gameObject.SetActive(true);
	}

		buttons[0].gameObject.SetActive(false);
		buttons[1].gameObject.SetActive(false);

		lineHolder.gameObject.SetActive(true);

		LinkedListNode<GridManager.Line> line = list.First;
		// The shape's generator fills list from its first line and returns yp, which sets the
		// preview's vertical offset below.
		int yp = gridObjectGenerator.gridObjects[interID2].genFce(line, 1, 0);
		for (int i = 0; i < 15; ++i)
		{
			if (line.Value.id < 0)
				break ;
			// Each used line first places its obstacles. Then cells that already have a sprite are
			// moved under lineHolder, and uncolored cells with no sprite take one from the pool.
			line.Value.setObstacles();
			for (int n = 0; n < ShopItem.InLine; ++n)
			{
				if (line.Value.objects[n].sprite != null)
				{
					line.Value.objects[n].sprite.parent = lineHolder;
					// Cells sit 10 units apart from x = 5, at the y that Awake gave their line.
					line.Value.objects[n].sprite.localPosition = new Vector3(5 + n * 10, line.Value.yPos, -0.5f);
					line.Value.objects[n].Set(GridData.GridDataType.uncolored, line.Value.objects[n].id, true);
				}
			else	if (line.Value.objects[n].type == GridData.GridDataType.uncolored)
				{
					line.Value.objects[n].sprite = GridData.pool.Pop();
					line.Value.objects[n].sprite.gameObject.SetActive(true);
					line.Value.objects[n].sprite.parent = lineHolder;
					line.Value.objects[n].sprite.localPosition = new Vector3(5 + n * 10, line.Value.yPos, -0.5f);
					line.Value.objects[n].Set(GridData.GridDataType.uncolored, line.Value.objects[n].id, true);
				}
			}
			line = line.Next;
		}
		// Shifts the preview left by (w - 1) * 10 and up by 80 + (yp - 1) * 10. For example, w = 3
		// and yp = 1 give (-20, 80), and the preview is then doubled in size.
		lineHolder.localPosition = new Vector3(-(list.First.Value.w - 1) * 10.0f, 80 + (yp - 1) * 10, 0);
		lineHolder.localScale = new Vector3(2,2,1);

		tk2dTextMesh mesh = mainButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();
		// A num of exactly 1 offers a direct purchase with a coin price. Any other num sends the
		// player to the shape shop, and the label stays centred as hideHatDesc left it.
		if (num == 1)
		{
			mesh.text = Language.Get("BUY");
			if (lc == LanguageCode.FR || lc == LanguageCode.IT || lc == LanguageCode.PT)
				mesh.scale = new Vector3(0.6f, 0.6f, 1.0f);
			else if (lc == LanguageCode.ES)
				mesh.scale = new Vector3(0.5f, 0.5f, 1.0f);
			mesh.Commit();
			mainButton.messageName = "clickBuyShape";
			mainButton.transform.GetChild(0).localPosition = new Vector3(-100, 5, -0.2f);

			coinCost.text = gridObjectGenerator.gridObjects[interID2].cost.ToString();
			coinCost.Commit();
			coinCost.transform.GetChild(0).localPosition = new Vector3(-40 - coinCost.myLineWidth / 2, 0, 0);
			coinCost.gameObject.SetActive(true);
		}
	else
		{
			mesh.text = Language.Get("UNLOCKED_SHOP");
			mesh.Commit();
			mainButton.messageName = "clickGetShape";
		}
		mainButton.targetObject = gameObject;
	}

	public void	prepareHat(int id)
	{
		// Unlike the other prepare methods, this one calls hideHatDesc before putBack. A negative
		// id shows interID again, and other ids post a Graph API unlock action.
		hideHatDesc();
		if (id < 0)
			id = interID;
		else
		{

			if (FacebookAndroid.isSessionValid())
			{
				Dictionary<string, object> args = new Dictionary<string, object>();
				args.Add("shop_item", "https://game.example/mega-dead-pixel/fb/object.php?object=shop-item/hat/" + id);

				Facebook.instance.graphRequest("me/mega-dead-pixel:unlock", HTTPVerb.POST, args, stats.fbActivityCallback);
			}
		}
		interID = id;
		putBack();
		lineHolder.gameObject.SetActive(false);
		img.collection = img1s[0];
		img.spriteId = stats.hats.sprites[id];
		img.scale = new Vector3(15, 15, 1);
		img.color = Color.white;
		img.transform.localPosition = new Vector3(0, 80, -0.5f);
		img.gameObject.SetActive(true);
		// The second image is shown only when the hat has an extra sprite, that is, when the hats
		// entry is not -1.
		img2.gameObject.SetActive(stats.hats.hats[id] != -1);
		img2.spriteId = stats.hats.hats[id];
		title.text = Language.Get("HAT_UNLOCKED_TITLE");
		title.Commit();
		lines[0].transform.parent = top;
		if (Language.CurrentLanguage () == LanguageCode.ES)
			lines[0].transform.localPosition = new Vector3(0, -90, -0.1f);
	else
		lines[0].transform.localPosition = new Vector3(0, -50, -0.1f);
		lines[0].text = string.Format(Language.Get("BONUS_UNLOCKED_MISSIONS"),  
						stats.hats.missionsToUnlock[id]);
		lines[0].color = Color.black;
		lines[0].Commit();
		lines[0].gameObject.SetActive(true);

		lines[1].gameObject.SetActive(false);

		lines[2].transform.parent = transform;
		lines[2].transform.localPosition = new Vector3(0, -50,-0.1f);
		lines[2].text = Language.Get(stats.hats.names[id]);
		lines[2].color = ColorManager.okColor;
		lines[2].font = title.font;
		lines[2].Commit();
		lines[2].gameObject.SetActive(true);

		lines[3].gameObject.SetActive(false);

		buttons[0].gameObject.SetActive(false);
		buttons[1].gameObject.SetActive(false);

		int num = 0;
		// The positive, negative and neutral descriptions fill stats.hats.descs in that order. num
		// is the running index across all three loops.
		int all = stats.hats.positiveEffects[id] + stats.hats.negativeEffects[id] + stats.hats.neutralEffects[id];
		// p is the running y cursor, and ph keeps where the first group ended. ph2 turns true once
		// the descriptions switch to a second group that starts again at -60. findPos records the
		// index at which the switch happened.
		float p = -60;
		float ph = p;
		bool ph2 = false;
		int findPos = -1;
		for (int i = 0; i < stats.hats.positiveEffects[id]; ++i)
		{
			tk2dTextMesh t = stats.hats.descs[num];
			t.transform.GetChild(0).GetComponent<tk2dSprite>().spriteId = 127;
			t.transform.GetChild(0).GetComponent<tk2dSprite>().color = Color.white;
			t.text = Language.Get("HAT_" + id + "_POSITIVE_DESC_" + i);
			t.color = Color.black;
			t.Commit();
			t.transform.parent = transform;
			// Each entry is placed at p - 40, or at p - 50 when its text is taller than 25. The
			// cursor then drops by 40, or by 60 for tall text. For example, starting from -60, a
			// short entry lands at -100 and a tall entry after it at -150, leaving p at -160.
			float pp = 40.0f;
			if (t.myTextHeight > 25.0f)
				pp = 50.0f;
			t.transform.localPosition = new Vector3(-220, p - pp, -0.2f);
			if (t.myTextHeight > 25.0f)
				pp = 60.0f;
			p -= pp;
			t.gameObject.SetActive(true);
			// With more than four effects in total, the entries are split into two groups that
			// share the same top position, and startOff is told which group each entry belongs to.
			// With four or fewer, every entry's blinking is stopped.
			if (all > 4)
			{
				t.transform.GetChild(0).GetComponent<AplhaBlick>().startOff(ph2);
				// Example: with 3 positives and 2 other effects (all = 5), entries 0 and 1 fail
				// the test. Entry 2 passes because 2 + 2 is not 3, so the switch comes right after
				// entry 2 is placed.
				if ((num >= 2 && (num + 2 != stats.hats.positiveEffects[id] || all <= 6)) || (num == stats.hats.positiveEffects[id] - 1 && stats.hats.positiveEffects[id] <= 2 && (stats.hats.negativeEffects[id] + stats.hats.neutralEffects[id] <= 3
						&& stats.hats.positiveEffects[id] + stats.hats.negativeEffects[id] + stats.hats.neutralEffects[id] > 3)))
				{
					if (!ph2)
					{
						ph = p;
						p = -60.0f;
						ph2 = true;
						if (num == 1)
						{
							stats.hats.descs[0].transform.Translate(0, -30, 0);
							stats.hats.descs[1].transform.Translate(0, -40, 0);
						}
						// When the switch comes after three entries and there are fewer than eight
						// in total, those three move down by 20, or by 15 when the first group
						// already reached -280.
						if (num == 2 && all < 8)
						{
							float mp = -20;
							if (ph <= -280)
								mp = -15;
							stats.hats.descs[0].transform.Translate(0, mp, 0);
							stats.hats.descs[1].transform.Translate(0, mp, 0);
							stats.hats.descs[2].transform.Translate(0, mp, 0);
						}
						findPos = num;
					}
				}
			}
		else
			{
				t.transform.GetChild(0).GetComponent<AplhaBlick>().stopBlick();
			}
			++num;
		}
		for (int i = 0; i < stats.hats.negativeEffects[id]; ++i)
		{
			tk2dTextMesh t = stats.hats.descs[num];
			t.transform.GetChild(0).GetComponent<tk2dSprite>().spriteId = 128;
			t.transform.GetChild(0).GetComponent<tk2dSprite>().color = Color.white;
			t.text = Language.Get("HAT_" + id + "_NEGATIVE_DESC_" + i);
			t.color = Color.black;
			t.Commit();
			t.transform.parent = transform;
			float pp = 40.0f;
			if (t.myTextHeight > 25.0f)
				pp = 50.0f;
			t.transform.localPosition = new Vector3(-220, p - pp, -0.2f);
			if (t.myTextHeight > 25.0f)
				pp = 60.0f;
			p -= pp;
			t.gameObject.SetActive(true);

			if (all > 4)
			{
				t.transform.GetChild(0).GetComponent<AplhaBlick>().startOff(ph2);
				// Among negatives, the switch can only happen after the entry with overall index
				// 2. The first three entries then move down as in the positive case.
				if (num == 2 && !ph2)
				{
					ph = p;
					p = -60.0f;
					ph2 = true;
					findPos = num;
					if (num == 2)
					{
						float mp = -20;
						if (ph <= -280)
							mp = -15;
						stats.hats.descs[0].transform.Translate(0, mp, 0);
						stats.hats.descs[1].transform.Translate(0, mp, 0);
						stats.hats.descs[2].transform.Translate(0, mp, 0);
					}
				}
			}
		else
			{
				t.transform.GetChild(0).GetComponent<AplhaBlick>().stopBlick();
			}
			++num;
		}
		// Exactly four negatives put the cursor back to where the first group ended and flip the
		// group flag for the neutral entries.
		if (stats.hats.negativeEffects[id] == 4)
		{
			p = ph;
			ph2 = !ph2;
		}
		for (int i = 0; i < stats.hats.neutralEffects[id]; ++i)
		{
			tk2dTextMesh t = stats.hats.descs[num];
			t.transform.GetChild(0).GetComponent<tk2dSprite>().spriteId = 27;
			t.transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(0.4f, 0.4f, 0.4f);
			t.text = Language.Get("HAT_" + id + "_NEUTRAL_DESC_" + i);
			t.color = new Color(0.4f, 0.4f, 0.4f);
			t.Commit();
			t.transform.parent = transform;
			float pp = 40.0f;
			if (t.myTextHeight > 25.0f)
				pp = 50.0f;
			t.transform.localPosition = new Vector3(-220, p - pp, -0.2f);
			if (t.myTextHeight > 25.0f)
				pp = 60.0f;
			p -= pp;
			t.gameObject.SetActive(true);

			if (all > 4)
			{
				t.transform.GetChild(0).GetComponent<AplhaBlick>().startOff(ph2);
				// A neutral entry at index 2 starts the second group but moves none of the entries
				// above it.
				if (num == 2 && !ph2)
				{
					p = -60.0f;
					ph2 = true;
					findPos = num;
				}
			}
		else
			{
				t.transform.GetChild(0).GetComponent<AplhaBlick>().stopBlick();
			}
			++num;
		}
		// If the switch came two or three entries before the end, the trailing descriptions are
		// moved down by the fixed amounts shown.
		if (findPos + 2 == num)
		{
			stats.hats.descs[num - 1].transform.Translate(0, -30, 0);
			stats.hats.descs[num].transform.Translate(0, -40, 0);
		}
		if (findPos + 3 == num)
		{
			float mp = -20;
			if (p <= -280)
				mp = -15;
			stats.hats.descs[num - 2].transform.Translate(0, mp, 0);
			stats.hats.descs[num - 1].transform.Translate(0, mp, 0);
			stats.hats.descs[num].transform.Translate(0, mp, 0);
		}

		tk2dTextMesh mesh = mainButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();
		LanguageCode lc = Language.CurrentLanguage();
		if (lc == LanguageCode.FR || lc == LanguageCode.IT || lc == LanguageCode.PT)
			mesh.scale = new Vector3(0.6f, 0.6f, 1.0f);
		else if (lc == LanguageCode.ES)
			mesh.scale = new Vector3(0.5f, 0.5f, 1.0f);
		mesh.text = Language.Get("BUY");
		mesh.Commit();
		mainButton.transform.GetChild(0).localPosition = new Vector3(-100, 5, -0.2f);
		mainButton.messageName = "clickGoToHatsShop";
		mainButton.targetObject = gameObject;

		// interID equals id at this point, so the price is for the hat shown.
		coinCost.text = stats.hats.costs[interID].ToString();
		coinCost.Commit();
		coinCost.transform.GetChild(0).localPosition = new Vector3(-40 - coinCost.myLineWidth / 2, 0, 0);
		coinCost.gameObject.SetActive(true);
	}

	public void	prepareBonus(int id)
	{
		// Posts a Graph API unlock action whose object names the bonus and its next level,
		// allowedBonuses + 1.
		if (FacebookAndroid.isSessionValid())
		{
			Dictionary<string, object> args = new Dictionary<string, object>();
			args.Add("shop_item", "https://game.example/mega-dead-pixel/fb/object.php?object=shop-item/bonus/" +
					id + "/" + (gridObjectGenerator.allowedBonuses[id] + 1));

			Facebook.instance.graphRequest("me/mega-dead-pixel:unlock", HTTPVerb.POST, args, stats.fbActivityCallback);
		}

		hideHatDesc();
		putBack();
		lineHolder.gameObject.SetActive(false);
		interID = id;
		interID2 = 0;

		// interID2 becomes the highest level whose missionLock has already been reached. The scan
		// stops at the first locked level. For example, a missionLock row of 0, 10, 25 with 12
		// finished missions gives interID2 = 1.
		for (int i = 0; i < BonusItem.maxBonusIndividualLevel[interID]; ++i)
		{
			if (BonusItem.missionLock[interID, i] <= stats.finishedMissions)
				interID2 = i;
		else
			break ;
		}

		img.collection = img1s[0];
		img.spriteId = BonusItem.spriteIds[id];
		img.scale = new Vector3(3, 3, 1);
		img.color = Color.black;
		img.transform.localPosition = new Vector3(0, 80, -0.5f);
		img.gameObject.SetActive(true);

		LanguageCode lc = Language.CurrentLanguage();
		// A level above 0 counts as an upgrade: the title changes, the arrows restart and the line
		// states the new level number, interID2 + 1.
		if (interID2 > 0)
		{
			title.text = Language.Get("BONUS_UNLOCKED_TITLE2");
			for (int i = 0; i < arrows.Length; ++i)
				arrows[i].restart();
		// For bonus 1 in English, the name is shortened to its first word followed by the first
		// letters of its second and third words. For example, "Alpha Beta Gamma" becomes "Alpha
		// BG". This needs at least three words.
		if (interID == 1 && lc == LanguageCode.EN)
		{
			string str0 = Language.Get(BonusItem.bonusNames[interID]);
			string []names = str0.Split(' ');
			str0 = names[0] + " " + names[1][0] + names[2][0];
			lines[2].text = string.Format(Language.Get("BONUS_UNLOCK_UPGRADE"), str0, interID2 + 1);
		}
	else
			lines[2].text = string.Format(Language.Get("BONUS_UNLOCK_UPGRADE"), Language.Get(BonusItem.bonusNames[interID]), interID2 + 1);
		}
	else
		{
			title.text = Language.Get("BONUS_UNLOCKED_TITLE");
			lines[2].text = Language.Get(BonusItem.bonusNames[interID]);
		}
		title.Commit();
		lines[0].transform.parent = top;
		// The mission line sits lower for upgrades in French, German and Italian, and for first
		// unlocks in Spanish.
		if ((interID2 > 0 && (lc == LanguageCode.FR || lc == LanguageCode.DE || lc == LanguageCode.IT))
				|| (interID2 <= 0 && lc == LanguageCode.ES))
			lines[0].transform.localPosition = new Vector3(0, -90, -0.1f);
	else
		lines[0].transform.localPosition = new Vector3(0, -50, -0.1f);
		lines[0].text = string.Format(Language.Get("BONUS_UNLOCKED_MISSIONS"),  
						BonusItem.missionLock[interID, interID2]);
		lines[0].color = Color.black;
		lines[0].Commit();
		lines[0].gameObject.SetActive(true);

		lines[1].gameObject.SetActive(false);

		lines[2].transform.parent = transform;
		lines[2].transform.localPosition = new Vector3(0, -110, -0.1f);

		lines[2].color = ColorManager.okColor;
		lines[2].font = title.font;
		lines[2].Commit();
		if (lc == LanguageCode.FR
			|| lc == LanguageCode.DE
			|| lc == LanguageCode.IT
			|| lc == LanguageCode.ES
			|| lc == LanguageCode.PT
			|| lc == LanguageCode.JA
			|| lc == LanguageCode.ZH
			|| lc == LanguageCode.ZZ)
		{
			// hideHatDesc scaled this line to 1.25. If that makes it plus a 30-unit margin wider
			// than the camera's scaled resolution, it is drawn at scale one instead.
			if (lines[2].myLineWidth + 30 > stats.menuManager.gameManager.cam.ScaledResolution.x)
			{
				lines[2].scale = Vector3.one;
				lines[2].Commit();
			}
		}
		lines[2].gameObject.SetActive(true);

		lines[3].transform.parent = transform;
		lines[3].transform.localPosition = new Vector3(0, -180, -0.1f);
		// The description key ends in _DESC_UNLOCK for level 0, and in _DESC_ followed by the
		// level number otherwise.
		lines[3].text = Language.Get(BonusItem.bonusNames[interID] + "_DESC_" +
				((interID2 == 0) ? "UNLOCK" : interID2.ToString()));
		lines[3].color = Color.black;
		lines[3].Commit();
		lines[3].gameObject.SetActive(true);

		img2.gameObject.SetActive(false);

		buttons[0].gameObject.SetActive(false);
		buttons[1].gameObject.SetActive(false);

		tk2dTextMesh mesh = mainButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();

		// When the next level to buy equals the level just reached, a plain BUY label is shown.
		// Otherwise the label moves up and its child line shows which level is for sale. Both
		// cases price the next purchasable level, allowedBonuses.
		if (gridObjectGenerator.allowedBonuses[interID] == interID2)
		{
			mainButton.transform.GetChild(0).localPosition = new Vector3(-100, 5, -0.2f);
			coinCost.text = BonusItem.costs[interID, gridObjectGenerator.allowedBonuses[interID]].ToString();
			coinCost.Commit();
			coinCost.transform.GetChild(0).localPosition = new Vector3(-40 - coinCost.myLineWidth / 2, 0, 0);
			coinCost.gameObject.SetActive(true);

			mesh.text = Language.Get("BUY");
		}
	else
		{
			mainButton.transform.GetChild(0).localPosition = new Vector3(-90, 15, -0.2f);
			coinCost.text = BonusItem.costs[interID, gridObjectGenerator.allowedBonuses[interID]].ToString();
			coinCost.Commit();
			coinCost.transform.GetChild(0).localPosition = new Vector3(-40 - coinCost.myLineWidth / 2, 0, 0);
			coinCost.gameObject.SetActive(true);

			mesh.text = Language.Get("BUY");

			tk2dTextMesh mesh2 = mesh.transform.GetChild(0).GetComponent<tk2dTextMesh>();
			mesh2.text = string.Format(Language.Get("BUY_LEVEL"), gridObjectGenerator.allowedBonuses[interID] + 1);
			mesh2.Commit();
			mesh2.gameObject.SetActive(true);
		}
		if (lc == LanguageCode.FR || lc == LanguageCode.IT || lc == LanguageCode.PT)
			mesh.scale = new Vector3(0.6f, 0.6f, 1.0f);
		else if (lc == LanguageCode.ES)
			mesh.scale = new Vector3(0.5f, 0.5f, 1.0f);
		mesh.Commit();
		mainButton.messageName = "clickGoToBonusShop";
		mainButton.targetObject = gameObject;
	}

	public void	preparPixelwall()
	{
		hideHatDesc();
		putBack();
		lineHolder.gameObject.SetActive(false);
		// The level count is capped at the length of limitToPassLevel. It is then used as num - 1
		// to index the thresholds, so it is expected to be at least 1.
		int num = stats.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().completedLevels;
		if (num > PixelWallMenu.limitToPassLevel.Length)
				num = PixelWallMenu.limitToPassLevel.Length;
		interID = num - 1;
		title.text = string.Format(Language.Get("PIXELWALL_COMPLETE_TITLE"), num);
		title.Commit();

		if (FacebookAndroid.isSessionValid())
		{
			Dictionary<string, object> args = new Dictionary<string, object>();
			args.Add("pixels_needed", PixelWallMenu.limitToPassLevel[num - 1].ToString());
			args.Add("pixel_wall_level", "https://game.example/mega-dead-pixel/fb/object.php?object=pixel-wall-level/" + num);

			Facebook.instance.graphRequest("me/mega-dead-pixel:reach", HTTPVerb.POST, args, stats.fbActivityCallback);
		}

		lines[0].transform.parent = top;
		lines[0].transform.localPosition = new Vector3(0, -70, -0.1f);
		lines[0].text = string.Format(Language.Get("PIXELWALL_UNLOCK_PAINTED"), PixelWallMenu.limitToPassLevel[num - 1]);
		lines[0].color = Color.black;
		lines[0].Commit();
		lines[0].gameObject.SetActive(true);

		lines[1].transform.parent = top;
		lines[1].transform.localPosition = new Vector3(0, -100, -0.1f);
		lines[1].text = Language.Get("PIXELWALL_UNLOCK_WALLPAPER");
		lines[1].color = new Color(0.54f, 0.54f, 0.54f);
		lines[1].scale = new Vector3(1.25f, 1.25f, 1);
		lines[1].Commit();
		lines[1].gameObject.SetActive(true);

		lines[2].transform.parent = transform;
		lines[2].transform.localPosition = new Vector3(0, -130, -0.1f);
		string replace = string.Empty;
		// Shapes tied to a pixel-wall level are found by a missionToUnlock equal to minus the
		// level number. The first match becomes interID2, which the discounted purchase uses.
		for (int i = 0; i < gridObjectGenerator.gridObjects.Count; ++i)
		{
			if (gridObjectGenerator.gridObjects[i].missionToUnlock == -num)
			{
				interID2 = i;
				replace = Language.Get(gridObjectGenerator.gridObjects[i].name);
				break ;
			}
		}

		lines[2].text = string.Format(Language.Get("PIXELWALL_UNLOCK_SHAPE"), replace);
		lines[2].color = Color.black;
		lines[2].font = lines[0].font;
		lines[2].Commit();
		lines[2].gameObject.SetActive(true);

		lines[3].transform.parent = transform;
		lines[3].transform.localPosition = new Vector3(0, -210, -0.1f);
		// The discount line is formatted with 50, the same half price charged below.
		lines[3].text = string.Format(Language.Get("BUY_DISCOUNTED"), 50f);
		lines[3].color = ColorManager.okColor;
		lines[3].Commit();
		lines[3].gameObject.SetActive(true);

		img.collection = img1s[1];
		// The level picture is sprite 13 + num. When bit 0 of versionData is clear, levels 10 and
		// 11 use sprites 24 and 23 instead.
		img.spriteId = 13 + num;
		if ((stats.versionData & 1) < 1)
		{
			if (num == 10)
				img.spriteId = 24;
			if (num == 11)
				img.spriteId = 23;
		}
		img.scale = new Vector3(12, 12, 1);
		img.color = Color.white;
		img.transform.localPosition = new Vector3(0, 50, -0.5f);
		img.gameObject.SetActive(true);
		img2.gameObject.SetActive(false);

		// Only this popup shows buttons[0].
		buttons[0].gameObject.SetActive(true);
		buttons[1].gameObject.SetActive(false);

		tk2dTextMesh mesh = noButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();
		mesh.text = Language.Get("OK");
		mesh.font = font1;
		mesh.Commit();

		mesh = mainButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();
		mesh.text = Language.Get("BUY");
		LanguageCode lc = Language.CurrentLanguage();
		if (lc == LanguageCode.FR || lc == LanguageCode.IT || lc == LanguageCode.PT)
			mesh.scale = new Vector3(0.6f, 0.6f, 1.0f);
		else if (lc == LanguageCode.ES)
			mesh.scale = new Vector3(0.5f, 0.5f, 1.0f);
		mesh.Commit();
		// clickBuyPixelwallShape opens a temporary discount window before buying, so the purchase
		// runs at the reduced price.
		mainButton.messageName = "clickBuyPixelwallShape";
		mainButton.targetObject = gameObject;
		mainButton.transform.GetChild(0).localPosition = new Vector3(-100, 5, -0.2f);

		// Half the shape's cost, rounded with Mathf.Round, which sends halves to the even number.
		// For example, a cost of 125 gives 62.5, which is shown as 62.
		coinCost.text = Mathf.Round(gridObjectGenerator.gridObjects[interID2].cost * 0.5f).ToString();
		coinCost.Commit();
		coinCost.transform.GetChild(0).localPosition = new Vector3(-40 - coinCost.myLineWidth / 2, 0, 0);
		coinCost.gameObject.SetActive(true);

		noButton.messageName = "initEndGameMenu";
		noButton.targetObject = stats.menuManager.gameObject;
	}

	private void Update()
	{
	}
}

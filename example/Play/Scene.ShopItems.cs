// The shops' items and buttons: the shop main menu's buttons to the shapes, hats, worlds and upgrades
// with their "to buy" counters, the six start sizes, the shape items and tabs, the world buttons, the
// hat rows, the upgrade rows, the shape creator's grid and its button, and the prices and missions the
// inspector gives the start sizes and the hats.
using UnityEngine;

public static partial class Scene
{
    static void ShopItems(Transform camera, Transform menuRoot)
    {
        // the coins in the top bars that a menu help dialog moves
        foreach (string coins in new[] { "mainMenu/Align-TOP/Right/CoinIco", "mainMenu/Align-TOP/Right/CoinText", "sizeSelectMenu/Top/Right/CoinIco",
            "sizeSelectMenu/Top/Right/CoinTextStartPlay", "endLevelMenu/TOP/Right/CoinIco", "endLevelMenu/TOP/Right/CoinText" })
        {
            Path(camera, coins);
        }

        // the shop's counters: on the main menu's and the end screen's shop buttons, and on each shop's button
        named["shopLabel0"] = Path(camera, "mainMenu/shop/toBuy");
        named["shopAvaliableToBuy0"] = Path(camera, "mainMenu/shop/toBuy/count", typeof(tk2dTextMesh));
        named["shopLabel5"] = Path(camera, "endLevelMenu/shop/toBuy");
        named["shopAvaliableToBuy5"] = Path(camera, "endLevelMenu/shop/toBuy/count", typeof(tk2dTextMesh));
        string[] shops = { "shapeShop", "initShapeShop", "hatsShop", "initHatsShop", "colorShop", "initColorShop", "bonusShop", "initBonusShop" };
        for (int i = 0; i < shops.Length; i += 2)
        {
            Transform shop = Button(camera, "shopMainMenu/holder/" + shops[i], menuRoot, shops[i + 1], typeof(tk2dSprite));
            named["shopLabel" + (i / 2 + 1)] = Path(shop, "toBuy");
            named["shopAvaliableToBuy" + (i / 2 + 1)] = Path(shop, "toBuy/count", typeof(tk2dTextMesh));
        }

        Transform size = camera.FindChild("sizeSelectMenu");
        lengths["startPlayMenu.buttons"] = 6;
        extras["startPlayMenu.buttons"] = new[] { typeof(tk2dButton) };
        extras["startPlayMenu.button"] = new[] { typeof(tk2dButton) };
        for (int i = 0; i < 6; i++)
        {
            Path(size, "buttons" + i + "/downButton/costText", typeof(tk2dTextMesh));
        }
        Path(size, "button/prevCoins", typeof(tk2dTextMesh));
        Button(size, "Left/buttonBack", menuRoot, "initPrevMenu");   // back to the screen it came from (the back key finds it too)

        Transform shapes = camera.FindChild("shapeShopMenu");
        named["ShopScript.scroller"] = Path(shapes, "holder", typeof(MenuScroller));
        unset.Add("ShopScript.categoryBG");
        unset.Add("ShopScript.categoryText");
        unset.Add("ShopScript.categoryProgres");
        unset.Add("ShopScript.booster");
        for (int i = 0; i < 3; i++)
        {
            GameObject bg = new GameObject("categoryBG");
            bg.transform.parent = shapes.FindChild("holder");
            Path(bg.transform, "text", typeof(tk2dTextMesh));
            Path(bg.transform, "progres", typeof(tk2dTextMesh));
            Path(bg.transform, "booster", typeof(tk2dSprite));
        }
        Button(shapes, "defaultSprite", shapes, "setDefaultCreated", typeof(tk2dSlicedSprite)).GetComponent<tk2dButton>().messageParam = "d";
        Button(shapes, "createdSprite", shapes, "setDefaultCreated", typeof(tk2dSlicedSprite)).GetComponent<tk2dButton>().messageParam = "c";
        Path(shapes, "defaultSprite/defaultText", typeof(tk2dTextMesh));
        Path(shapes, "createdSprite/createdtText", typeof(tk2dTextMesh));
        Transform item = prefabs["ShopScript.prefab"];
        Button(item.parent, item.name, item, "buyTouch");
        foreach (string part in new[] { "buy/CoinText", "name", "pixels", "discountBG/left" })
        {
            Path(item, part, typeof(tk2dTextMesh));
        }
        Path(item, "buy", typeof(tk2dSprite));
        foreach (string part in new[] { "buy/CoinIco", "Painted", "questionMark" })
        {
            Path(item, part);
        }
        unset.Add("ShopItem.buyText");

        Transform creator = camera.FindChild("shapeCreator");
        named["shapeCreatorButton"] = Button(camera, "pixelBook/holder/button-CreateShape", creator, "open", typeof(ShopAligner));
        Path(camera, "pixelBook/holder/button-CreateShape/ico");
        extras["ShapeCreator.cell"] = new[] { typeof(tk2dButton) };
        Button(creator, "saveButton", creator, "save");

        Transform worlds = camera.FindChild("colorShop");
        named["ColorShop.scroller"] = Path(worlds, "holder", typeof(MenuScroller));
        Transform world = Path(worlds, "holder/world", typeof(ColorButton));
        Button(worlds, "holder/world", world, "Click");
        unset.Add("ColorButton.buyText");
        lengths["AudioPlayer.menuMusic"] = 9;
        lengths["AudioPlayer.gameMusic"] = 9;

        Transform hats = camera.FindChild("hatsShopMenu");
        named["HatCollection.scroller"] = Path(hats, "holder", typeof(MenuScroller));
        Path(hats, "des", typeof(tk2dTextMesh));
        Path(hats, "des/ico", typeof(tk2dSprite), typeof(AplhaBlick));
        Transform hat = prefabs["HatCollection.prefab"];
        Button(hat.parent, hat.name, hat, "ShowHide");
        Button(hat, "button", hat, "Click", typeof(tk2dSprite));
        unset.Add("HatScript.buttonLabel");

        Transform upgrade = camera.FindChild("bonusShop/holder/bonus0");
        Path(upgrade, "infoHolder/descText", typeof(tk2dTextMesh));
    }

    static void ShopItemsValues()
    {
        stats.dialog.question.inlineStyling = true;   // the names a shop asks about are in the second colour
        stats.dialog.appendix.inlineStyling = true;   // so are the upgrade a reminder offers and the global wall's coins

        // start sizes 1..6: the price of a run at that size and the missions that unlock it (below 0: the pixel wall)
        int[] costs = { 0, 25, 50, 100, 200, 400 };
        int[] missions = { 0, 3, 8, 15, 25, -2 };
        startPlayMenu start = menu.sizeSelectMenu.GetComponent<startPlayMenu>();
        for (int i = 0; i < 6; i++)
        {
            selectSizeButton b = start.buttons[i];
            b.size = i + 1;
            b.cost = costs[i];
            b.mission = missions[i];
            b.GetComponent<tk2dButton>().targetObject = start.gameObject;
            b.GetComponent<tk2dButton>().messageName = "start" + (i + 1);
        }
        start.button.GetComponent<tk2dButton>().targetObject = start.gameObject;
        start.button.GetComponent<tk2dButton>().messageName = "startPrevious";

        ShopScript shapes = menu.shapeShopMenu.GetComponent<ShopScript>();
        shapes.categoryBG = new Transform[3];
        shapes.categoryText = new tk2dTextMesh[3];
        shapes.categoryProgres = new tk2dTextMesh[3];
        shapes.booster = new tk2dSprite[3];
        for (int i = 0, n = 0; i < shapes.holder.childCount; i++)
        {
            Transform bg = shapes.holder.GetChild(i);
            if (bg.name != "categoryBG") continue;
            shapes.categoryBG[n] = bg;
            shapes.categoryText[n] = bg.FindChild("text").GetComponent<tk2dTextMesh>();
            shapes.categoryProgres[n] = bg.FindChild("progres").GetComponent<tk2dTextMesh>();
            shapes.booster[n++] = bg.FindChild("booster").GetComponent<tk2dSprite>();
        }

        // the hats from the fourth on wait for missions, three hats a step of five
        HatCollection hats = stats.hats;
        for (int i = 0; i < hats.missionsToUnlock.Length; i++)
        {
            hats.missionsToUnlock[i] = 5 * (i / 3);
        }
    }
}

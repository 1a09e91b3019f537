// The scene's screens: children of the camera, each with the anchor and moveControl that MenuManager
// moves, and its own script; the top bar and the buy text that MenuManager pools.
using System;
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Runs first among the groups in Build, so the screens, the main menu and the missions holder
    /// exist before later groups find them by path. It only creates objects and fills the tables;
    /// the wiring that reads them comes later in Build.
    /// </summary>
    static void Screens(Transform camera, Transform menuRoot)
    {
        // Only the first script type goes through Main, so MainMenuUpdater becomes the instance
        // that every field of that type gets. moveStarter is only added.
        Screen(camera, "mainMenu", typeof(MainMenuUpdater), typeof(moveStarter));
        Screen(camera, "endLevelMenu", typeof(PauseScript), typeof(moveStarter));
        // With no scripts, this screen gets just its anchor, its moveControl and its named entry.
        Screen(camera, "highScoreMenu");
        Button(camera, "highScoreMenu", menuRoot, "initEndGameMenu");   // tapped anywhere, it goes on to the end screen (as the back key)
        Screen(camera, "shapeShopMenu", typeof(ShopScript));
        Screen(camera, "sizeSelectMenu", typeof(startPlayMenu));
        Screen(camera, "optionsMenu", typeof(OptionsMenu));
        Screen(camera, "shopMainMenu", typeof(ShopMain));
        Screen(camera, "coinShopMenu", typeof(BuyCoinMenu));
        Screen(camera, "hatsShopMenu", typeof(HatCollection));
        Screen(camera, "pixelWallMenu", typeof(PixelWallMenu));
        Screen(camera, "credistMenu");
        Screen(camera, "colorShop", typeof(ColorShop));
        Screen(camera, "bonusShop", typeof(BonussesShop));
        Screen(camera, "pixelBook", typeof(PixelBookMenu));
        Screen(camera, "statsMenu", typeof(StatsMenu));
        Screen(camera, "collectibleMenu", typeof(CollectibleMenu));
        Screen(camera, "wallpapersMenu", typeof(WallpaperMenu));
        Screen(camera, "wallpaperShow", typeof(WallPaperGenerator));
        Screen(camera, "pixelWallsMenu", typeof(PixelWallSelect));
        Screen(camera, "unlockMenu", typeof(UnlockMenu));
        Screen(camera, "leaderboardMenu", typeof(LeaderboardMenu));
        Screen(camera, "megatokenMenu", typeof(megatokenMenu));
        Screen(camera, "shapeCreator", typeof(ShapeCreator));

        Transform main = camera.FindChild("mainMenu");
        Button(main, "play", menuRoot, "initSizeSelect", typeof(tk2dSprite));
        Button(main, "shop", menuRoot, "initShopMain", typeof(tk2dSprite));
        Button(main, "options", menuRoot, "initOptionsMenu", typeof(tk2dSprite));
        Button(main, "nearDown-control/WallButton", menuRoot, "initPixelBook", typeof(tk2dSprite));
        Path(main, "nearDown-control/WallButton/newLabel", typeof(tk2dSprite));
        Button(main, "nearDown-control/Facebook", menuRoot, "initLeaderboard", typeof(tk2dSprite));
        Path(main, "nearDown-control/Facebook/leaderboardHint", typeof(tk2dSprite));

        // the missions panel: its parent is moved with the menus
        extras["moveControl"] = new[] { typeof(tk2dCameraAnchor) };
        // The extras entry just above is keyed by a type name. Wire looks it up for every
        // moveControl, so any moveControl made elsewhere also gets an anchor.
        Transform missions = Path(camera, "missions", typeof(tk2dCameraAnchor), typeof(moveControl));
        Transform holder = Path(missions, "holder");
        // MissionInMenusHolder becomes the scene's one instance. Its arrays are searched below
        // holder, because Make starts from the owner's object.
        Main(holder, typeof(MissionInMenusHolder), typeof(TransformXMove));
        named["endMenu"] = Path(camera, "endLevelMenu/missions");
        extras["textTransform"] = new[] { typeof(tk2dButton) };
        // Wire makes the missions array three long and names element i "missions"+i. Below can
        // then find the panels made in the loop: element 2 resolves to holder/missions2.
        lengths["missions"] = 3;
        lengths["missionSkipButtons"] = 3;
        // No arrow objects are made here, so Make's search below holder finds none and creates
        // arrow0 and arrow1 as plain children.
        lengths["MissionInMenusHolder.arrow"] = 2;
        for (int i = 0; i < 3; i++)
        {
            // TransformXMove's button, child1 and child2 are in unset, so wiring leaves them for
            // the script to set.
            Transform panel = Path(holder, "missions" + i, typeof(TransformXMove), typeof(tk2dButton));
            Path(panel, "desc", typeof(tk2dTextMesh));
            Path(panel, "reward", typeof(tk2dTextMesh));
            Path(panel, "ico", typeof(tk2dSprite), typeof(Scaler));
            Path(panel, "coin", typeof(tk2dSprite));
            Path(panel, "hint/txt", typeof(tk2dTextMesh));
            Path(panel, "hint", typeof(AplhaBlick));
        }
        // Lookup falls back to the bare field name, so a field named pause on any script resolves
        // to this object.
        named["pause"] = Path(camera, "pause", typeof(BoxCollider));

        Path(camera, "collectibleMenu/scroller/prefab/reward/coin", typeof(tk2dSprite));
        Path(camera, "collectibleMenu/scroller/prefab", typeof(CollectibleItem), typeof(tk2dButton));
        // Both field names point at the same scroller, so array elements of either field are
        // searched and made under it.
        named["holderInCollectibleMenu"] = named["holderInCollectibles"] = camera.FindChild("collectibleMenu/scroller");
        // The key is a type name, so Wire adds these to the WallPaperGenerator's own object when
        // it reaches it.
        extras["WallPaperGenerator"] = new[] { typeof(MeshFilter), typeof(MeshRenderer) };

        // Prefab registers the object under its key. Make then hands MenuManager's topMenuPrefab
        // field this object instead of searching below the menu.
        TopMenu(Prefab("MenuManager.topMenuPrefab", "zTopMenuHolder"));
        Prefab("MenuManager.buyText", "zBuyText", typeof(tk2dTextMesh));
        Prefab("MainMenuUpdater.playerPrefab", "MenuPlayer", typeof(TransformYMove), typeof(tk2dSprite));
        Prefab("MainMenuUpdater.animPrefab", "MenuAnim", typeof(tk2dAnimatedSprite));
    }

    /// <summary>
    /// Runs after both WireAll passes, so the values set here override what wiring filled in.
    /// </summary>
    static void ScreensValues()
    {
        // the friends' board is on the end screen: the main menu's moveStarter has none to draw
        menu.mainMenu.GetComponent<moveStarter>().fbldb = null;
        // Wiring created the about object, so it exists here; it is deactivated before the roots
        // wake.
        menu.optionsMenu.GetComponent<OptionsMenu>().about.gameObject.SetActive(false);
    }

    // A screen: Camera/<field> for MenuManager's field of that name, its script the scene's one instance.
    static void Screen(Transform camera, string field, params Type[] scripts)
    {
        // Path adds only the missing components, so a screen met again keeps one anchor and one
        // moveControl.
        Transform t = Path(camera, field, typeof(tk2dCameraAnchor), typeof(moveControl));
        named[field] = t;
        for (int i = 0; i < scripts.Length; i++)
        {
            if (i == 0) Main(t, scripts[i]);
            else t.gameObject.AddComponent(scripts[i]);
        }
    }

    // The top bar MenuManager puts on a screen: title, description, back and hint buttons, coins.
    static void TopMenu(Transform top)
    {
        Path(top, "Title", typeof(tk2dTextMesh));
        Path(top, "descText", typeof(tk2dTextMesh));
        // Path makes the missing parents on the way, so Left and Right are created as plain
        // objects holding the buttons.
        Path(top, "Left/buttonBack", typeof(tk2dButton), typeof(tk2dSprite));
        Path(top, "Right/hintButton", typeof(tk2dButton), typeof(tk2dSprite));
        Path(top, "Right/Coin", typeof(tk2dButton), typeof(tk2dSprite));
        Path(top, "Right/CoinText-Prefab", typeof(tk2dTextMesh));
    }
}

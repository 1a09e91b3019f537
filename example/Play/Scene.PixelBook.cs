// The pixel book's part of the scene: its buttons (pixel walls, global wall, collectibles, wallpapers)
// with their new labels, the pixel wall screen, the first item of the walls', collectibles' and
// wallpapers' lists (the code clones the others), the wallpaper screen, the end screen's pixel wall
// button, and the unlock screen's buttons with their labels, as a completed wall shows them.
using UnityEngine;

public static partial class Scene
{
    static void PixelBook(Transform camera, Transform menuRoot)
    {
        Transform book = camera.FindChild("pixelBook");
        Transform holder = Path(book, "holder", typeof(MenuScroller));
        Transform walls = Button(holder, "pixelWallsButton", menuRoot, "initPixelWallsSelectMenu");
        Transform wallpapers = Button(holder, "wallpapersButton", menuRoot, "initWallpapersMenu");
        Transform collectibles = Button(holder, "collectiblesButton", menuRoot, "initCollectibleMenu");
        Label(walls, "PIXELWALLS");
        Label(Button(holder, "globalWallButton", book, "clickGlobalWall"), "MENU_GLOBAL_WALL");
        Label(collectibles, "COLLECTIBLES");
        Label(wallpapers, "WALLPAPERS");
        named["PixelBookMenu.collectibleButtom"] = collectibles;
        named["PixelBookMenu.wallpaperButton"] = wallpapers;
        named["PixelBookMenu.news0"] = Path(walls, "newLabel");
        named["PixelBookMenu.news1"] = Path(wallpapers, "newLabel");
        named["PixelBookMenu.news2"] = Path(collectibles, "newLabel");
        Button(camera, "endLevelMenu/pixelWallButton", stats.transform, "pixelwallButtonClick");

        Transform wall = camera.FindChild("pixelWallMenu");
        Label(Button(wall, "Left/buttonBack", wall, "back"), "BACK");
        Button(wall, "collectButton", wall, "collectTears", typeof(tk2dSprite));

        Transform select = camera.FindChild("pixelWallsMenu");
        named["PixelWallSelect.button"] = Path(select, "wall1", typeof(tk2dButton));
        Path(select, "wall1/name", typeof(tk2dTextMesh));
        Path(select, "wall1/condition", typeof(tk2dTextMesh));
        Path(select, "wall1/newLabel");

        Transform item = camera.FindChild("collectibleMenu/scroller/prefab");
        Target(item, "click");
        Button(item, "collectButton", item, "collect", typeof(tk2dSprite));
        Path(item, "BG", typeof(tk2dSprite));
        Path(item, "reward", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().inlineStyling = true;   // its coins in the second colour

        Transform paper = Path(camera, "wallpapersMenu/holder/button", typeof(WallpaperButton));
        Target(paper, "Click");
        extras["WallpaperButton.gem"] = new[] { typeof(tk2dSprite) };

        Transform show = camera.FindChild("wallpaperShow");
        Transform back = Button(show, "Left/buttonBack", menuRoot, "initPrevMenu");
        Label(back, "BACK");
        named["WallPaperGenerator.backButton"] = back;
        // the back button slides in from the left and stays, as the code has the save button do from the right
        TransformXMove slide = back.gameObject.AddComponent<TransformXMove>();
        slide.baseXpos = -200;
        slide.targetXpos = 120;
        slide.offXpos = 110;
        named["WallPaperGenerator.saveButton"] = Button(show, "saveButton", show, "save");
        named["WallPaperGenerator.missionLeftHolder"] = camera.FindChild("missions/holder");
        extras["WallPaperGenerator.gemHolder"] = new[] { typeof(tk2dSprite) };

        Transform unlock = camera.FindChild("unlockMenu");
        lengths["UnlockMenu.lines"] = 4;
        lengths["UnlockMenu.buttons"] = 2;
        lengths["UnlockMenu.img1s"] = 2;
        Path(unlock, "mainButton/text", typeof(tk2dTextMesh));
        Path(unlock, "mainButton/text/level", typeof(tk2dTextMesh));
        Path(unlock, "noButton/text", typeof(tk2dTextMesh));
        Path(unlock, "coinCost/coin", typeof(tk2dSprite));
    }

    // The item's own button, that tells the item itself.
    static void Target(Transform item, string message)
    {
        tk2dButton b = item.GetComponent<tk2dButton>() ?? item.gameObject.AddComponent<tk2dButton>();
        b.targetObject = item.gameObject;
        b.messageName = message;
    }
}

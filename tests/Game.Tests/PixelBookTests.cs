/*
 * Sets up a player's painted pixels, completed walls and collected gems while a launch past the
 * tutorial is being made, then walks the pixel book's screens with taps, checking exact texts,
 * menus, rewards and files. Most tests relaunch afterwards to show that what changed was saved.
 * Tap fails at once on a refused tap and waits 2 units after each success. Shows needs an exact
 * "path: text" entry, unlike a suffix match. A locked button is proved by comparing the exact
 * message Host.Tap returns for an inactive button.
 */
using System;
using System.IO;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

// The pixel book: the painted pixels climb the pixel walls (a wall passed in a run is
// shown after it and unlocks its wallpaper, its shape, and at wall 10 a world and a hat), the walls'
// list, the collectibles' rewards, the wallpapers written and saved to the gallery, and the global
// wall, which needs Facebook and the game's server.
public class PixelBookTests : IDisposable
{
    readonly Game game = new Game();

    public void Dispose()
    {
        game.Dispose();
    }

    static PixelWallMenu Wall
    {
        // The component is looked up on each access, so it follows the current launch's scene.
        get { return Scene.menu.pixelWallMenu.GetComponent<PixelWallMenu>(); }
    }

    // A player past the first run with these painted pixels on the walls (walls of them completed),
    // at the next launch, on the main menu.
    void Player(int pixels, int walls, int gems = 0)
    {
        // The setup callback runs inside StartPastTheTutorial, before the tests read the main
        // menu. The pixel total and the completed walls are set before addPixelsFromEndGame is
        // called.
        game.StartPastTheTutorial(() =>
        {
            Scene.stats.starSizeDisplayed = true;
            Scene.menu.isSeeMenuTutorial = -1;
            Scene.stats.allColoretPixels = pixels;
            Wall.completedLevels = walls;
            Wall.addPixelsFromEndGame();
            // Gems go to the first world's set only, and default to none.
            ColorManager.sets[0].collectibleCollected = gems;
        });
    }

    // Taps one after the other, each time until the screen has come.
    static void Tap(params string[] paths)
    {
        foreach (string path in paths)
        {
            // Asserting each tap stops the sequence at the first path that could not be tapped.
            Assert.Null(Host.Tap(path));
            Host.Wait(2);
        }
    }

    static void Shows(params string[] texts)
    {
        foreach (string text in texts)
        {
            Assert.Contains(text, Host.Texts());
        }
    }

    [Fact]
    public void ARunPastWallTenCompletesItShowsItAndUnlocksItsWallpaperShapeHatAndWorld()
    {
        // 149990 pixels is 10 short of the 150000 named on the unlock screen, so a single run must
        // cross into wall 10.
        Player(149990, 9);
        // The world and hat in use before the run are the ones expected in slot 9 of the
        // completion arrays, which is wall 10 with zero-based indexes.
        int world = ColorManager.aktual, hat = Scene.stats.hats.equiped;
        Tap("Camera/mainMenu/play");
        // The loop advances 10 frames at a time until a menu appears, and gives up after 600
        // steps.
        for (int s = 0; s < 600 && Scene.menu.activeMenu == MenuManager.menus.none; s++) Host.Frames(10);
        Assert.True(Scene.stats.allColoretPixels >= 150000);
        Host.Key("Escape");   // from the best score to the end screen: the wall comes first
        Host.Wait(1);
        Shows("Camera/pixelWallMenu/title: PIXEL WALL 10");
        Host.Wait(6);
        Assert.Equal(10, Wall.completedLevels);
        Assert.Equal(world, PixelWallMenu.colorIdWhenWallCompleted[9]);
        Assert.Equal(hat, PixelWallMenu.hatsIdWhenWallCompleted[9]);
        Shows("Camera/unlockMenu/title: PIXEL WALL 10 COMPLETE!", "Camera/unlockMenu/top/lines0: YOU HAVE PAINTED 150000 PIXELS",
            "Camera/unlockMenu/top/lines1: NEW WALLPAPER IN THE PIXEL BOOK", "Camera/unlockMenu/lines2: NEW SHAPE: SUBMARINE");
        // Each no-button tap moves on to the next unlock, in order: shape, hat, then world, and
        // last the end screen.
        Tap("Camera/unlockMenu/noButton");
        Shows("Camera/unlockMenu/title: NEW HAT!", "Camera/unlockMenu/lines2: PIXELBERG");
        Tap("Camera/unlockMenu/noButton");
        Shows("Camera/unlockMenu/title: NEW WORLD!", "Camera/unlockMenu/lines2: VIOLET HILL");
        Tap("Camera/unlockMenu/noButton");
        Assert.Equal(MenuManager.menus.endGameMenu, Scene.menu.activeMenu);
        Host.Key("Escape");   // past the missions' level to the board: the wall bar fills on
        Host.Wait(2);
        Shows("Camera/endLevelMenu/Filler/text: PIXEL WALL 11");   // wall 10 is full: the bar goes on to the eleventh
        Assert.Empty(EngineHost.Exceptions);

        Host.Quit();
        game.Start();
        // After the relaunch the completed walls and the recorded world read back unchanged.
        Assert.Equal(10, Wall.completedLevels);
        Assert.Equal(world, PixelWallMenu.colorIdWhenWallCompleted[9]);
    }

    [Fact]
    public void TheWallsListShowsEachWallsProgressOpensTheReachedOnesAndMarksANewWallUntilItIsSeen()
    {
        Player(1500, 1);
        Assert.True(Host.Find("Camera/mainMenu/nearDown-control/WallButton/newLabel").activeSelf);
        Tap("Camera/mainMenu/nearDown-control/WallButton");
        Assert.True(Host.Find("Camera/pixelBook/holder/pixelWallsButton/newLabel").activeSelf);
        Tap("Camera/pixelBook/holder/pixelWallsButton");
        // With 1500 pixels, wall 1 takes 1000 and leaves 500 toward wall 2's 2000. Wall 3 stays
        // locked until wall 2 is filled.
        Shows("Camera/pixelWallsMenu/wall1/condition: YOU HAVE PAINTED 1000 PIXELS", "Camera/pixelWallsMenu/wall2/condition: 500 / 2000",
            "Camera/pixelWallsMenu/wall3/condition: FILL PIXEL WALL 2 (3000 PIXELS) TO UNLOCK");
        Assert.True(Host.Find("Camera/pixelWallsMenu/wall1/newLabel").activeInHierarchy);
        Assert.Equal("the button at Camera/pixelWallsMenu/wall3 is inactive", Host.Tap("Camera/pixelWallsMenu/wall3"));

        Tap("Camera/pixelWallsMenu/wall2");
        Assert.Equal(MenuManager.menus.pixelWall, Scene.menu.activeMenu);
        Shows("Camera/pixelWallMenu/title: PIXEL WALL 2", "Camera/pixelWallMenu/progress: 500 / 2000", "Camera/pixelWallMenu/info: NEW SHAPE: HOURGLASS");
        Host.Key("Escape");
        Host.Wait(2);
        Tap("Camera/pixelWallsMenu/wall1");
        Shows("Camera/pixelWallMenu/progress: 1000 / 1000");
        Tap("Camera/pixelWallMenu/Left/buttonBack");
        // Opening wall 1 and coming back clears its new mark. The pixel book's mark goes once the
        // list is left.
        Assert.False(Host.Find("Camera/pixelWallsMenu/wall1/newLabel").activeInHierarchy);
        Host.Key("Escape");
        Host.Wait(2);
        Assert.False(Host.Find("Camera/pixelBook/holder/pixelWallsButton/newLabel").activeSelf);
        Assert.Empty(EngineHost.Exceptions);

        // Prefs are saved explicitly before quitting, so the cleared mark can be checked after the
        // relaunch.
        Scene.stats.savePrefs();
        Host.Quit();
        game.Start();
        Tap("Camera/mainMenu/nearDown-control/WallButton", "Camera/pixelBook/holder/pixelWallsButton");
        Assert.False(Host.Find("Camera/pixelWallsMenu/wall1/newLabel").activeInHierarchy);
    }

    [Fact]
    public void ACompletedTreasurePaysItsRewardOnceAndALockedWorldsTreasureSendsToTheWorldShop()
    {
        // Setting the gems to the first world's limit makes its treasure complete, which is why
        // the row shows 74 / 74.
        Player(1500, 1, CollectibleItem.GEMLIMIT[0]);
        int coins = Scene.stats.coins;
        Tap("Camera/mainMenu/nearDown-control/WallButton", "Camera/pixelBook/holder/collectiblesButton");
        Shows("Camera/collectibleMenu/scroller/prefab(Clone)/complete: 74 / 74");
        Tap("Camera/collectibleMenu/scroller/prefab(Clone)/collectButton");
        // Collecting adds that set's reward once, and afterwards the collect button is inactive.
        Assert.Equal(coins + ColorManager.sets[0].reward, Scene.stats.coins);
        Shows("Camera/collectibleMenu/scroller/prefab(Clone)/reward: COMPLETE");
        Assert.Equal("the button at Camera/collectibleMenu/scroller/prefab(Clone)/collectButton is inactive",
            Host.Tap("Camera/collectibleMenu/scroller/prefab(Clone)/collectButton"));

        Tap("Camera/collectibleMenu/scroller/prefab");   // the last world's treasure waits for wall 10
        Shows("Camera/dialog/question: FILL PIXEL WALL 10 TO UNLOCK THIS TREASURE.");
        Tap("Camera/dialog/okButton", "Camera/collectibleMenu/scroller/prefab(Clone)#3");
        Shows("Camera/dialog/question: THIS TREASURE FALLS ONLY IN THE WORLD CITY. GET THAT WORLD IN THE SHOP FIRST.");
        Tap("Camera/dialog/okButton");
        // The okay on the locked world's dialog leads to the colors menu, where that world can be
        // got.
        Assert.Equal(MenuManager.menus.colors, Scene.menu.activeMenu);
        Assert.Empty(EngineHost.Exceptions);

        Host.Quit();
        game.Start();
        // After the relaunch the coins still show only one reward and the button stays hidden, so
        // the reward is not paid again.
        Assert.Equal(coins + ColorManager.sets[0].reward, Scene.stats.coins);
        Tap("Camera/mainMenu/nearDown-control/WallButton", "Camera/pixelBook/holder/collectiblesButton");
        Assert.False(Host.Find("Camera/collectibleMenu/scroller/prefab(Clone)/collectButton").activeInHierarchy);
        Assert.Equal(coins + ColorManager.sets[0].reward, Scene.stats.coins);
    }

    [Fact]
    public void AnUnlockedWallpaperIsWrittenAsAPngAndSavedToTheGalleryALockedOneIsRefused()
    {
        Player(1500, 1);
        Tap("Camera/mainMenu/nearDown-control/WallButton", "Camera/pixelBook/holder/wallpapersButton");
        // The locked wallpapers show their unlock conditions and refuse taps, and the wallpapers
        // menu stays active.
        Shows("Camera/wallpapersMenu/holder/button(Clone)#1/condition: FILL PIXEL WALL 2 (3000 PIXELS) TO UNLOCK",
            "Camera/wallpapersMenu/holder/button(Clone)/condition: COMPLETE THE PEARL TO UNLOCK");
        Assert.Equal("the button at Camera/wallpapersMenu/holder/button(Clone)#1 is inactive", Host.Tap("Camera/wallpapersMenu/holder/button(Clone)#1"));
        Assert.Equal(MenuManager.menus.wallpapers, Scene.menu.activeMenu);

        Tap("Camera/wallpapersMenu/holder/button");
        Host.Wait(2);
        Shows("Camera/wallpaperShow/rankName: NEWBIE", "Camera/wallpaperShow/acheave: OVER 1000 PIXELS PAINTED");
        string png = Path.Combine(Application.persistentDataPath, "wallpaper-pixelWall1.png");
        // The picture is written into persistentDataPath as soon as the wallpaper is shown. Only
        // its first four bytes are compared against a fixed header.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png)[0..4]);
        Tap("Camera/wallpaperShow/saveButton");
        // Saving copies the picture into a Gallery folder under persistentDataPath, and on success
        // no dialog appears.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Gallery", "wallpaper-pixelWall1.png")));
        Assert.DoesNotContain(Host.Texts(), t => t.StartsWith("Camera/dialog/question"));

        Host.Key("Escape");   // back to the list; made again, with its picture gone, it can't be saved
        Host.Wait(2);
        Tap("Camera/wallpapersMenu/holder/button");
        Host.Wait(2);
        // The picture is deleted after the wallpaper is shown again, so saving finds no file and
        // shows the failure dialog.
        File.Delete(png);
        Tap("Camera/wallpaperShow/saveButton");
        Shows("Camera/dialog/question: THE WALLPAPER COULD NOT BE SAVED.");
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheGlobalWallAsksForFacebookFirstAndWithNoConnectionShowsItsOfflineStateWithoutChangingProgress()
    {
        Player(1500, 1);
        int coins = Scene.stats.coins;
        Tap("Camera/mainMenu/nearDown-control/WallButton", "Camera/pixelBook/holder/globalWallButton");
        Shows("Camera/dialog/question: CONNECT TO FACEBOOK AND GET MORE OUT OF THE GAME:");
        Tap("Camera/dialog/fbOkButton");   // no session can be had: the login fails
        Shows("Camera/dialog/question: COULD NOT CONNECT TO FACEBOOK. PLEASE TRY AGAIN LATER.");
        Tap("Camera/dialog/okButton");
        Assert.Equal(MenuManager.menus.pixelBook, Scene.menu.activeMenu);

        Scene.stats.goToGlobalpixelwall(0, string.Empty);   // the global wall's reminder opens it
        Host.Wait(2);
        Assert.Equal(MenuManager.menus.pixelWall, Scene.menu.activeMenu);
        // With no connection, the global wall shows its offline message and hides the collect
        // button.
        Shows("Camera/pixelWallMenu/title: GLOBAL WALL", "Camera/pixelWallMenu/progress: THE GLOBAL WALL NEEDS AN INTERNET CONNECTION.");
        Assert.False(Host.Find("Camera/pixelWallMenu/collectButton").activeInHierarchy);
        // Collecting with no global data changes nothing: the progress stays 0, the completed
        // walls stay at 1 and the coins are unchanged.
        Wall.collectTears();
        Assert.Equal(0, Wall.globalDataProgres);
        Assert.Equal(1, Wall.completedLevels);
        Assert.Equal(coins, Scene.stats.coins);
        Tap("Camera/pixelWallMenu/Left/buttonBack");
        Assert.Equal(MenuManager.menus.pixelBook, Scene.menu.activeMenu);
        Assert.Empty(EngineHost.Exceptions);
    }
}

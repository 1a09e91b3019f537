using System;
using System.Collections.Generic;
using AssemblyCSharp;
using Prime31;
using UnityEngine;
using Xunit;

// Between runs: what a run unlocked shown after it, the end screen's reminders of the shops and its promo box,
// a shop's help on the first visit, the welcome back after a week away with the notification that
// calls the player back, and the save of everything that the next start reads back.
public class BetweenRunsTests : IDisposable
{
    /// <summary>
    /// A fresh Game for each test; Dispose resets the engine and deletes the save folder, so no
    /// test sees another's saved data.
    /// </summary>
    readonly Game game = new Game();

    public void Dispose()
    {
        game.Dispose();
    }

    static StatsManager Stats
    {
        get { return Scene.stats; }
    }

    static bool DialogShows(string title)
    {
        // The active dialog alone is not enough: its title must match too, so a dialog with
        // another title does not count.
        return Stats.dialog.gameObject.activeSelf && Host.Texts().Contains("Camera/dialog/titleText: " + title);
    }

    // The pixel falls into a wall of shapes; past the new best's screen, if any, to what comes next.
    static void Die()
    {
        RunTests.Wall(RunTests.ClearedLineBelow(3));
        // At most 6000 frames, so a run that never ends fails the test instead of hanging it; the
        // loop stops at the first menu shown.
        for (int f = 0; f < 6000 && Scene.menu.activeMenu == MenuManager.menus.none; f++) Host.Frames(1);
        // The high-score screen comes only after a new best; Escape passes it.
        if (Scene.menu.activeMenu == MenuManager.menus.highScoreMenu) Host.Key("Escape");
        Host.Wait(3);
    }

    [Fact]
    public void WhatARunUnlockedShowsOnceAfterItWithItsButtonAndNoGoesOnToTheEndScreen()
    {
        game.StartFirstRun();
        Stats.finishedMissions = 4;   // the run's mission is the fifth: a hat and a power-up wait for it
        Stats.colorObject(1, 100, "BOX", 5, false, true);   // the mission: 100 pixels in a run
        Die();
        Assert.Equal(MenuManager.menus.unlockShow, Scene.menu.activeMenu);
        Assert.Contains("Camera/unlockMenu/title: NEW HAT!", Host.Texts());
        Assert.Contains("Camera/unlockMenu/top/lines0: UNLOCKED AFTER 5 MISSIONS", Host.Texts());
        // Tap gives null when it reached its target; the tests assert that throughout, and NotNull
        // where a button must refuse.
        Assert.Null(Host.Tap("Camera/unlockMenu/noButton"));
        Host.Wait(2);
        Assert.Contains("Camera/unlockMenu/title: NEW POWER-UP!", Host.Texts());
        Assert.Contains("Camera/unlockMenu/lines2: MEGABOMB", Host.Texts());

        // Enough coins to buy the power-up just shown, so the shop's buy dialog can go through.
        Stats.addCoin(150);
        Assert.Null(Host.Tap("Camera/unlockMenu/mainButton"));   // buy it, through the shop's own dialog
        Assert.Null(Host.Tap("Camera/dialog/okButton"));
        Host.Wait(3);
        // The purchase shows up at once in allowedBonuses[0].
        Assert.Equal(1, gridObjectGenerator.allowedBonuses[0]);
        Assert.Equal(MenuManager.menus.endGameMenu, Scene.menu.activeMenu);   // bought: back to the end screen

        Assert.Null(Host.Tap("Camera/endLevelMenu/againButton"));
        Host.Wait(3);
        Die();
        // This second death unlocks nothing, so the end screen comes straight, with no unlock
        // screen first.
        Assert.Equal(MenuManager.menus.endGameMenu, Scene.menu.activeMenu);   // nothing new: no unlock screen
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AShopsReminderShowsOnceOnTheEndScreenAndTheNextRunsTheNextShops()
    {
        game.StartFirstRun();
        Stats.finishedMissions = 28;
        Stats.addCoin(5000);
        Stats.deathsFromBoughtShape = 9;   // this run is the tenth without a bought shape
        // Both counters are due after this death, but only the shape's reminder shows now; the
        // hats' one waits for the next run.
        Stats.lastDeathHatShow = 9;
        Die();
        Host.Wait(2);
        Assert.True(DialogShows("THE BIGGER, THE BETTER"));   // a big shape that the player can have now
        gridObjectGenerator.GridObject shape = gridObjectGenerator.gridObjects[Stats.showShapeDialog];
        Assert.True(shape.category == gridObjectGenerator.GridObject.Category.big && !shape.bought && shape.missionToUnlock == 28);
        Assert.Contains(Host.Texts(), t => t.StartsWith("Camera/dialog/appendix: " + shape.name));
        Assert.Null(Host.Tap("Camera/dialog/cancelButton"));   // later
        Host.Wait(3);
        Assert.False(Stats.dialog.gameObject.activeSelf);
        // -1 means no shape reminder is pending, so the next end screen does not show it again.
        Assert.Equal(-1, Stats.showShapeDialog);

        Assert.Null(Host.Tap("Camera/endLevelMenu/againButton"));
        Host.Wait(3);
        Die();   // a reminder a run: the hats' waited for this one
        Host.Wait(2);
        Assert.True(DialogShows("HATS"));
        Assert.Null(Host.Tap("Camera/dialog/cancelButton"));
        Host.Wait(3);
        Assert.False(Stats.dialog.gameObject.activeSelf);
        // Shown, the hats' counter starts again from 0.
        Assert.Equal(0, Stats.lastDeathHatShow);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ThePromoBoxOffersAFilledWallsShapeAtHalfPriceAsItsShopTileShowsAndCharges()
    {
        game.StartPastTheTutorial(() =>
        {
            Stats.allColoretPixels = 1500;   // pixel wall 1 filled: its shape, KEY (60 coins), waits in the shop
            PixelWallMenu wall = Scene.menu.pixelWallMenu.GetComponent<PixelWallMenu>();
            wall.completedLevels = 1;
            wall.addPixelsFromEndGame();
            Stats.deathCounter = 2;   // the third death's end screen offers a shape
            Stats.addCoin(100);
        });
        Assert.Null(Host.Tap("Camera/mainMenu/play"));
        Host.Wait(3);
        Die();
        Assert.Contains("Camera/endLevelMenu/promoBox/title: KEY", Host.Texts());
        // Worked: half of KEY's 60 coins is 30.
        Assert.Contains("Camera/endLevelMenu/promoBox/price: 30", Host.Texts());
        // A tip dialog opens first; it is closed without being checked.
        Host.Tap("Camera/dialog/okButton");   // a tip
        Host.Wait(2);
        Assert.Null(Host.Tap("Camera/endLevelMenu/promoBox"));
        Assert.Equal("30", Stats.dialog.coinText.text);
        Host.Tap("Camera/dialog/cancelButton");
        Host.Wait(2);
        Assert.Null(Host.Tap("Camera/endLevelMenu/Down/Left/MainMenu"));
        Host.Wait(2);
        ShopTests.Open("shapeShop");
        Host.Tap("Camera/dialog/okButton");   // the shop's help
        Host.Wait(2);
        Host.Scroll(150);
        string key = ShopTests.Item("Camera/shapeShopMenu/holder/", "name", "KEY");
        Assert.Contains(key + "/discountBG/left: 6H LEFT", Host.Texts());   // the promo box's discount, in the shop
        Assert.Contains(key + "/buy/CoinText: 30", Host.Texts());
        Assert.Null(Host.Tap(key));
        // The coins are read while the buy dialog is open: only OK charges them.
        int coins = Stats.coins;
        Assert.Equal("30", Stats.dialog.coinText.text);
        Host.Tap("Camera/dialog/okButton");
        Host.Wait(1);
        Assert.Equal(coins - 30, Stats.coins);
        Assert.True(gridObjectGenerator.gridObjects.Find(o => o.name == "KEY").bought);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AShopsFirstVisitShowsItsHelpOnceAndItsHintButtonShowsItAgain()
    {
        game.StartPastTheTutorial();
        Host.Tap("Camera/mainMenu/shop");
        Host.Wait(2);
        Assert.Null(Host.Tap("Camera/shopMainMenu/holder/hatsShop"));
        Host.Wait(2);
        Assert.True(DialogShows("HATS"));
        Host.Tap("Camera/dialog/okButton");
        Host.Tap("Camera/hatsShopMenu/zTopMenuHolder/Left/buttonBack");
        Host.Wait(2);
        Assert.Null(Host.Tap("Camera/shopMainMenu/holder/hatsShop"));
        Host.Wait(2);
        Assert.False(Stats.dialog.gameObject.activeSelf);
        Assert.Null(Host.Tap("Camera/hatsShopMenu/zTopMenuHolder/Right/hintButton"));
        Assert.True(DialogShows("HATS"));
        Host.Tap("Camera/dialog/okButton");
        Host.Tap("Camera/hatsShopMenu/zTopMenuHolder/Left/buttonBack");
        Host.Wait(2);
        Assert.Null(Host.Tap("Camera/shopMainMenu/holder/shapeShop"));   // each shop has its own
        Host.Wait(2);
        Assert.True(DialogShows("SHAPES"));
        Host.Tap("Camera/dialog/okButton");
        Host.Quit();

        game.Start();   // seen and saved
        Host.Tap("Camera/mainMenu/shop");
        Host.Wait(2);
        Host.Tap("Camera/shopMainMenu/holder/hatsShop");
        Host.Wait(2);
        Assert.Equal(MenuManager.menus.hatsShop, Scene.menu.activeMenu);
        Assert.False(Stats.dialog.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AReturnAfterEightDaysPaysTheWelcomeBackOnceAndAfterOneDayNothing()
    {
        game.StartPastTheTutorial();   // the first start had no time saved: nothing paid
        Assert.Equal(0, Stats.coins);
        Assert.False(Stats.dialog.gameObject.activeSelf);
        Stats.gainCoinMultiplier = 2;
        Host.Pause();   // the 7-day notification waits while the app is away, and goes when it is back
        // 7 * 24 * 3600 = 604800 seconds, the single notification scheduled on pause.
        Assert.Equal(7 * 24 * 3600, Assert.Single(EtceteraAndroid.scheduledNotifications).Value.secondsFromNow);
        Host.Resume();
        Assert.Empty(EtceteraAndroid.scheduledNotifications);
        Assert.Equal(0, Stats.coins);
        Host.Quit();

        // Eight days pass before the next start, more than the week the welcome back needs.
        Host.Away(game.Prefs, 8);
        game.Start();
        // Worked: 100 coins, doubled as the first welcome back, doubled again by the multiplier of
        // 2: 400.
        Assert.Equal(100 * 2 * 2, Stats.coins);   // the first welcome back is doubled, and so is the coin doubler
        Assert.True(DialogShows("WELCOME BACK!"));
        Host.Tap("Camera/dialog/okButton");
        Host.Quit();

        game.Start();
        // A start right after the paid one pays nothing more.
        Assert.Equal(400, Stats.coins);
        Host.Quit();
        Host.Away(game.Prefs, 1);
        game.Start();
        // One day away is too short for a welcome back.
        Assert.Equal(400, Stats.coins);
        Assert.False(Stats.dialog.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    // Everything the save holds, one "key:value" a line.
    static SortedSet<string> Saved()
    {
        // A set, so the comparison holds whatever order the keys are written in.
        return new SortedSet<string>(DataSaver.Save(false).Split('\n'));
    }

    [Fact]
    public void EverythingSavedOnLeavingIsReadBackByTheNextStartAndTheExitSavesToo()
    {
        game.StartFirstRun();
        Die();   // a run: its counters, its best, the missions' progress
        gridObjectGenerator.gridObjects[5].bought = true;
        gridObjectGenerator.gridObjects[5].equiped = true;
        gridObjectGenerator.gridObjects[6].isSee = true;
        gridObjectGenerator.allowedBonuses[2] = 3;
        ColorManager.sets[3].bought = true;
        ColorManager.sets[0].collectibleCollected = 4;
        Stats.hats.bought[2] = true;
        Stats.hats.save();
        PixelWallMenu.hatsIdWhenWallCompleted[0] = 2;
        Stats.deathsFromBoughtShape = 4;
        Stats.deathsFromLastBoughtHat = 7;
        Stats.maxStepsWithoutCollectCoinAll = 55;
        Stats.sensitivitySet = 3;
        Stats.controlSet = true;
        Stats.musicSet = 0;
        Stats.megaTokens = 9;
        Scene.menu.socialNotification = false;
        // The missions' panel texts are kept so the next start can be checked against them.
        List<string> missions = Host.Texts().FindAll(t => t.Contains("/missions/holder/"));
        int coins = Stats.coins, deaths = Stats.deathCounter, pixels = Stats.allColoretPixels, best = Stats.highPixelScore;
        Host.Quit();   // the app leaves from the end screen: everything is saved
        SortedSet<string> saved = Saved();

        game.Start();
        Assert.Equal(coins, Stats.coins);
        Assert.Equal(deaths, Stats.deathCounter);
        Assert.Equal(pixels, Stats.allColoretPixels);
        Assert.Equal(best, Stats.highPixelScore);
        Assert.Equal(4, Stats.deathsFromBoughtShape);
        Assert.Equal(7, Stats.deathsFromLastBoughtHat);
        Assert.Equal(55, Stats.maxStepsWithoutCollectCoinAll);
        Assert.True(gridObjectGenerator.gridObjects[5].bought && Stats.hats.bought[2] && ColorManager.sets[3].bought);
        Assert.Equal(3, gridObjectGenerator.allowedBonuses[2]);
        Assert.Equal(missions, Host.Texts().FindAll(t => t.Contains("/missions/holder/")));
        Stats.savePrefs(false);   // what the start read, saved again, is what was saved
        // Equal sets show the next start read back every key it was given, with no value lost or
        // changed.
        Assert.Equal(saved, Saved());

        // This coin exists only after the start, so only the exit dialog's save can carry it into
        // the next start.
        Stats.addCoin(1);
        // Up to three Escapes: one may close the missions panel before the main menu asks to quit.
        for (int i = 0; i < 3 && !Stats.dialog.gameObject.activeSelf; i++)
        {
            Host.Key("Escape");   // an open missions panel closes first, then the main menu asks to exit: yes
            Host.Wait(1);
        }
        Assert.Contains("Camera/dialog/question: DO YOU REALLY WANT TO QUIT?", Host.Texts());
        Host.Tap("Camera/dialog/okButton");
        Host.Wait(1);
        game.Start();
        Assert.Equal(coins + 1, Stats.coins);
        Assert.Empty(EngineHost.Exceptions);
    }
}

/*
 * Checks the shops through the menus: each purchase is tapped, its dialog text and shown price are
 * read, and the coins must drop by exactly that price. Player launches the game past the tutorial
 * with the given coins and finished missions. Open and Tap move between screens, and Item finds an
 * item's path from the text it shows. Pay confirms a dialog. Relaunch quits and starts the game
 * again, so the assertions after it read saved state back. Where missions lock an item, the
 * expected price is its base price plus 25 per missing mission.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

// The shops: start size, shapes, worlds, hats, upgrades and the shape creator. A
// purchase takes its price (with 25 coins a missing mission where missions lock it), is saved and is
// still there at the next launch; what is locked or too dear says why; what is bought and equipped is
// what the next run uses.
public class ShopTests : IDisposable
{
    /// <summary>
    /// A new instance, and so a new Game, for every test.
    /// </summary>
    readonly Game game = new Game();

    public void Dispose()
    {
        game.Dispose();
    }

    // A player past the first run (the consent given, the tutorial done as the end of the first run
    // saves it, the menus' help seen) with these coins and finished missions, at the next launch.
    void Player(int coins, int missions, bool tutorialMissionsDone = false)
    {
        // The action marks the start-size display and the menu help as seen, sets the finished
        // missions and adds the coins.
        game.StartPastTheTutorial(() =>
        {
            Scene.stats.starSizeDisplayed = true;
            Scene.menu.isSeeMenuTutorial = -1;
            Scene.stats.finishedMissions = missions;
            // Puts the tutorial mission counter past the length of the tutorial mission order.
            if (tutorialMissionsDone) Scene.stats.missionManager.tutorialMissionGenerated = MissionManager.missionOrderTutorial.Length + 100;
            Scene.stats.addCoin(coins);
        });
    }

    // Taps one after the other, each time until the screen has come.
    static void Tap(params string[] paths)
    {
        foreach (string path in paths)
        {
            // Host.Tap returns null on success and a message otherwise, as with the inactive
            // button later on, so a failed tap fails with that message.
            Assert.Null(Host.Tap(path));
            // Two seconds for the next screen to come in before the next path is tapped.
            Host.Wait(2);
        }
    }

    internal static void Open(string shop)
    {
        Tap("Camera/mainMenu/shop", "Camera/shopMainMenu/holder/" + shop);
    }

    // The path of the item under holder that shows this text at "item/child".
    internal static string Item(string holder, string child, string text)
    {
        foreach (string line in Host.Texts())
        {
            // Text lines read "path: text". The 3 covers the "/", the ":" and the space. For
            // "Camera/h/holder/It#4/name: SMALL S" with child "name", 4 + 7 + 3 = 14 characters
            // go, leaving "Camera/h/holder/It#4". The first match wins.
            if (line.StartsWith(holder) && line.EndsWith("/" + child + ": " + text)) return line.Substring(0, line.Length - child.Length - text.Length - 3);
        }
        throw new Exception(text + " is not shown under " + holder);
    }

    // Whether the run in play generates the shape of that name.
    static bool Falls(string name)
    {
        // equipedObjects holds one list per group. It only reflects a run once play has been
        // tapped.
        return Array.Exists(gridObjectGenerator.equipedObjects, list => list.Exists(o => o.name == name));
    }

    static string Question()
    {
        return Scene.stats.dialog.question.shownText;
    }

    // Says yes to the dialog: its price is taken.
    static void Pay(int price)
    {
        int coins = Scene.stats.coins;
        // The price the dialog shows must equal the expected one before it is accepted.
        Assert.Equal(price.ToString(), Scene.stats.dialog.coinText.text);
        Host.Tap("Camera/dialog/okButton");
        Host.Wait(1);
        Assert.Equal(coins - price, Scene.stats.coins);
    }

    static void Relaunch(Game game)
    {
        // Checked before quitting, so an error from the launch that is ending fails the test here.
        Assert.Empty(EngineHost.Exceptions);
        Host.Quit();
        game.Start();
    }

    [Fact]
    public void AStartSizeLockedByMissionsIsUnlockedForItsPriceAndTheMissingMissionsThenTooFewCoinsOrThePixelWallSayWhy()
    {
        // 30 coins, one finished mission, tutorial missions done.
        Player(30, 1, true);
        Tap("Camera/mainMenu/play");
        Assert.Equal(MenuManager.menus.selectSize, Scene.menu.activeMenu);
        Tap("Camera/sizeSelectMenu/buttons5");
        Assert.Equal("FILL PIXEL WALL 3 TO UNLOCK THIS SIZE.", Question());
        Tap("Camera/dialog/okButton", "Camera/sizeSelectMenu/buttons2");   // size 3: 50 coins, 8 missions
        // Size 3 needs 8 missions and 1 is finished, so 7 are missing.
        Assert.StartsWith("FINISH 7 MORE MISSIONS", Question());
        // 30 coins are short of 50 + 7 * 25 = 225, so the dialog offers to buy coins instead.
        Assert.Equal("BUY COINS", Scene.stats.dialog.okText.shownText);
        Tap("Camera/dialog/cancelButton");
        // 230 coins now cover the 225.
        Scene.stats.addCoin(200);
        Tap("Camera/sizeSelectMenu/buttons2");
        Pay(50 + 7 * 25);
        // Buying the size starts the run with it at once: no menu, and size 3.
        Assert.Equal(MenuManager.menus.none, Scene.menu.activeMenu);
        Assert.Equal(3, Scene.grid.player.size);
        // Saved explicitly before the relaunch, and the coins are read back after it.
        Scene.stats.savePrefs();
        int coins = Scene.stats.coins;
        Relaunch(game);

        Assert.Equal(coins, Scene.stats.coins);
        Tap("Camera/mainMenu/play");
        Assert.Contains("Camera/sizeSelectMenu/buttons2/downButton/costText: 50", Host.Texts());
        Assert.Contains("Camera/sizeSelectMenu/button/prevCoins: 50", Host.Texts());   // the size last played
        Tap("Camera/sizeSelectMenu/buttons3");   // size 4: 100 coins and 14 missions, more than is left
        Assert.StartsWith("FINISH 14 MORE MISSIONS", Question());
        // 230 - 225 leaves 5 coins, short of the 50 the unlocked size still costs.
        Tap("Camera/dialog/cancelButton", "Camera/sizeSelectMenu/buttons2");
        Assert.Equal("YOU DON'T HAVE ENOUGH COINS.", Question());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ABoughtShapeIsOnInTheNextRunsUntilItIsTurnedOffAndMissionsAndThePixelWallLockOthers()
    {
        // 100 coins, one finished mission.
        Player(100, 1);
        Open("shapeShop");
        string small = Item("Camera/shapeShopMenu/holder/", "name", "SMALL S");
        Tap(small);
        Assert.Equal("BUY THE SHAPE SMALL S?", Question());
        // 20 for SMALL S, leaving 80.
        Pay(20);
        Assert.Contains("Camera/shapeShopMenu/zTopMenuHolder/Title: SHAPES  7 / 67", Host.Texts());
        Relaunch(game);

        // After the relaunch, bought and equipped are both read back from the save.
        gridObjectGenerator.GridObject shape = gridObjectGenerator.gridObjects.Find(o => o.name == "SMALL S");
        Assert.True(shape.bought && shape.equiped);
        Tap("Camera/mainMenu/play");
        // Starting a run loads the equipped shapes into equipedObjects.
        Assert.True(Falls("SMALL S"));
        Relaunch(game);
        Open("shapeShop");
        // Tapping a shape that is already bought switches it off rather than selling it again.
        Tap(Item("Camera/shapeShopMenu/holder/", "name", "SMALL S"));   // turned off
        shape = gridObjectGenerator.gridObjects.Find(o => o.name == "SMALL S");
        Assert.False(shape.equiped);
        // Back from the shape shop, back from the shop menu, then play.
        Tap("Camera/shapeShopMenu/zTopMenuHolder/Left/buttonBack", "Camera/shopMainMenu/zTopMenuHolder/Left/buttonBack", "Camera/mainMenu/play");
        Assert.Equal(MenuManager.menus.none, Scene.menu.activeMenu);
        Assert.False(Falls("SMALL S"));

        // the same rules from a mission's hint: a shape that waits for missions, at half price while discounted
        int heart = gridObjectGenerator.gridObjects.FindIndex(o => o.name == "HEART");
        Scene.stats.addCoin(10000);
        // The discount halves only the base price; the 25 per missing mission stays whole, so the
        // fee is cost / 2 + 2950.
        Scene.stats.dialog.discountBuy = true;
        // Opens the shape's buy dialog directly, as a mission hint would.
        Scene.stats.dialog.buyShapeDialog(null, heart, "d");
        Assert.StartsWith("FINISH 118 MORE MISSIONS", Question());
        Pay(gridObjectGenerator.gridObjects[heart].cost / 2 + 118 * 25);
        Assert.True(gridObjectGenerator.gridObjects[heart].bought);
        // Adding the negative of the balance leaves 0 coins.
        Scene.stats.addCoin(-Scene.stats.coins);
        Scene.stats.dialog.discountBuy = false;
        // The next shape in the list, at full price with no coins.
        Scene.stats.dialog.buyShapeDialog(null, heart + 1, "d");
        Assert.Equal("YOU DON'T HAVE ENOUGH COINS.", Question());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ABoughtWorldIsEquippedWithItsMusicAndIsTheWorldOfTheNextLaunch()
    {
        // 300 coins, one finished mission.
        Player(300, 1);
        Open("colorShop");
        Tap(Item("Camera/colorShop/holder/", "myName", "PINK PLANET"));
        // Too dear with 300.
        Assert.Equal("YOU DON'T HAVE ENOUGH COINS.", Question());
        Tap("Camera/dialog/cancelButton", Item("Camera/colorShop/holder/", "myName", "CITY"));
        Assert.Equal("BUY THE WORLD CITY?", Question());
        // 250 for CITY leaves 50.
        Pay(250);
        // The bought world is equipped at once. Its odd colour becomes the current one, and the
        // menu music switches to the clip numbered after it.
        Assert.Equal(3, ColorManager.equiped);
        Assert.Equal(ColorManager.sets[3].oddColor, ColorManager.oddColor);
        Assert.Equal("menuMusic3", Scene.stats.GetComponent<AudioSource>().clip.name);
        Relaunch(game);

        Assert.True(ColorManager.sets[3].bought);
        // After the relaunch the current world is the one equipped.
        Assert.Equal(3, ColorManager.aktual);
        Open("colorShop");
        Tap(Item("Camera/colorShop/holder/", "myName", "PURPLE RAIN"));
        Assert.StartsWith("FINISH 36 MORE MISSIONS", Question());
        // 750 plus 36 * 25 = 900, shown as 1650.
        Assert.Equal((750 + 36 * 25).ToString(), Scene.stats.dialog.coinText.text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ABoughtHatCostsItsMissingMissionsToo_StaysEquippedAndItsRuleHoldsInTheNextRun()
    {
        // 900 coins, one finished mission.
        Player(900, 1);
        Open("hatsShop");
        // Scrolled so that the ninth hat can be tapped.
        Host.Scroll(600);
        Tap("Camera/hatsShopMenu/holder/Hat(Clone)#9");
        Assert.Equal("FILL PIXEL WALL 10 TO UNLOCK THIS HAT.", Question());
        Tap("Camera/dialog/okButton", "Camera/hatsShopMenu/holder/Hat(Clone)#3");   // JACK: 750 coins, 5 missions
        List<string> texts = Host.Texts();
        Assert.Contains("Camera/hatsShopMenu/holder/Hat(Clone)#3/infoHolder/des: NO ONE-PIXEL SHAPES", texts);
        Assert.Contains("Camera/hatsShopMenu/holder/Hat(Clone)#3/infoHolder/DESC2: FALLS A BIT FASTER", texts);
        Tap("Camera/hatsShopMenu/holder/Hat(Clone)#3/button");
        // JACK needs 5 missions and 1 is finished, so 4 are missing.
        Assert.StartsWith("FINISH 4 MORE MISSIONS", Question());
        // 750 + 100 = 850 leaves 50 coins.
        Pay(750 + 4 * 25);
        Assert.Equal(3, Scene.stats.hats.equiped);
        // Hat 2 can't be paid for with the 50 left.
        Tap("Camera/hatsShopMenu/holder/Hat(Clone)#2", "Camera/hatsShopMenu/holder/Hat(Clone)#2/button");
        Assert.Equal("YOU DON'T HAVE ENOUGH COINS.", Question());
        Relaunch(game);

        Assert.True(Scene.stats.hats.bought[3]);
        Assert.Equal(3, Scene.stats.hats.equiped);
        Tap("Camera/mainMenu/play");
        // JACK's rule holds in the run: SMALL-T still falls, and ONE PIXEL does not.
        Assert.True(Falls("SMALL-T"));
        Assert.False(Falls("ONE PIXEL"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheCoinAndWhitePixelMissionsHintsSendToHatsWhoseTextsNameWhatTheirRunsBring()
    {
        // No coins and 40 finished missions.
        Player(0, 40);
        int[] missionTypes = { 10, 7 }, hatIds = { 7, 6 };   // coins in all runs (CHARLIE on), white pixels in a run
        string[] hints = { "EQUIP PIXEOLOGIST FOR MORE COINS.", "EQUIP PIXEL GNOME: HIS WHITE PIXELS ARE BIGGER, EASIER TO TAKE." };
        string[] texts = { "MORE COINS AND POWER-UPS", "BIGGER WHITE PIXELS" };
        // Each case starts from a fresh launch: the relaunch at the end of the loop ends the
        // previous one.
        for (int i = 0; i < 2; i++)
        {
            HatCollection hats = Scene.stats.hats;
            // The hinted hats are already owned, and hat 2 is on, so accepting the hint only
            // switches hats.
            hats.bought[2] = hats.bought[6] = hats.bought[7] = true;
            hats.equiped = 2;
            gridObjectGenerator.allowedBonuses[4] = BonusItem.maxBonusIndividualLevel[4];   // the megagem at its top: the hint is a hat
            Scene.stats.missionManager.createMission(missionTypes[i], 0);
            Scene.stats.mission1Click();   // the first mission's panel tapped
            Host.Wait(1);
            Assert.Equal(hints[i], Question());
            Tap("Camera/dialog/okButton");
            // Accepting the hint equips the hat it names.
            Assert.Equal(hatIds[i], hats.equiped);
            Open("hatsShop");
            Tap("Camera/hatsShopMenu/holder/Hat(Clone)#" + hatIds[i]);
            Assert.Contains("Camera/hatsShopMenu/holder/Hat(Clone)#" + hatIds[i] + "/infoHolder/des: " + texts[i], Host.Texts());
            // Back through both shop screens, then play, so the run is generated with the hinted
            // hat on.
            Tap("Camera/hatsShopMenu/zTopMenuHolder/Left/buttonBack", "Camera/shopMainMenu/zTopMenuHolder/Left/buttonBack", "Camera/mainMenu/play");
            Assert.Equal(MenuManager.menus.none, Scene.menu.activeMenu);
            if (i == 0)   // more coin places than a run without a coin effect: of 1 place in bonusRangeMax (8), those not white pixels (2 in whitePixelMaxRange, 4)
                Assert.True((1f - 2f / gridObjectGenerator.whitePixelMaxRange) / gridObjectGenerator.bonusRangeMax > (1f - 2f / 4) / 8);
            else   // white pixels of 2 by 2
                Assert.Equal(2, gridObjectGenerator.whitepixelSize);
            // Each case reads a freshly launched game, so state set in the first case is reloaded
            // before the second.
            Relaunch(game);
        }
    }

    [Fact]
    public void AnUpgradeLevelIsBoughtUpToItsMaximumAndItsPowerUpComesInTheNextRun()
    {
        // 300 coins, one finished mission.
        Player(300, 1);
        Open("bonusShop");
        Tap("Camera/bonusShop/holder/bonus0/buyButton");   // megabomb level 1: 150 coins, 5 missions
        Assert.StartsWith("FINISH 4 MORE MISSIONS", Question());
        // 150 + 4 * 25 = 250 leaves 50.
        Pay(150 + 4 * 25);
        Assert.Contains("Camera/bonusShop/holder/bonus0/levelText: LEVEL 2", Host.Texts());
        Tap("Camera/bonusShop/holder/bonus2/buyButton");   // destroyer: 200 coins, 12 missions
        // The destroyer needs 12 missions and 1 is finished; 200 + 11 * 25 = 475 is beyond the 50
        // left.
        Assert.StartsWith("FINISH 11 MORE MISSIONS", Question());
        Assert.Equal("BUY COINS", Scene.stats.dialog.okText.shownText);
        Relaunch(game);

        // The level bought is read back after the relaunch.
        Assert.Equal(1, gridObjectGenerator.allowedBonuses[0]);
        Tap("Camera/mainMenu/play");
        Assert.Equal(2, gridObjectGenerator.allowedBonussesCount);
        Assert.Equal(BonusItem.MinBonusDiff[2], gridObjectGenerator.bonusDistanceInSteps);
        Relaunch(game);
        // Set straight to the top level, so the shop shows it as maxed.
        gridObjectGenerator.allowedBonuses[0] = BonusItem.maxBonusIndividualLevel[0];
        Open("bonusShop");
        Assert.Contains("Camera/bonusShop/holder/bonus0/levelText: MAX LEVEL", Host.Texts());
        // At the top level the buy button is inactive, and Host.Tap reports this instead of
        // returning null.
        Assert.Equal("the button at Camera/bonusShop/holder/bonus0/buyButton is inactive", Host.Tap("Camera/bonusShop/holder/bonus0/buyButton"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheShapeCreatorOpensOnceBoughtAndADrawnShapeIsListedSavedAndFalls()
    {
        // No coins and one finished mission.
        Player(0, 1);
        Open("shapeShop");
        Tap("Camera/shapeShopMenu/createdSprite", "Camera/shapeShopMenu/holder/button-CreateShape");
        Assert.Equal(MenuManager.menus.shopCoins, Scene.menu.activeMenu);   // not bought: where it is sold

        Scene.stats.boughtShapeCreator = true;   // as its purchase sets it
        Tap("Camera/coinShopMenu/zTopMenuHolder/Left/buttonBack", "Camera/shapeShopMenu/createdSprite", "Camera/shapeShopMenu/holder/button-CreateShape");
        Assert.Equal(MenuManager.menus.shapeCreator, Scene.menu.activeMenu);
        // An empty drawing is refused with a dialog.
        Tap("Camera/shapeCreator/saveButton");
        Assert.Equal("DRAW SOME PIXELS FIRST.", Question());
        Tap("Camera/dialog/okButton");
        // Cell 54 is tapped twice, which clears it again, so 4 cells stay drawn: 40, 41, 53 and
        // 66.
        foreach (int cell in new[] { 40, 41, 53, 54, 54, 66 })
        {
            Host.Tap("Camera/shapeCreator/cell" + cell);
        }
        Assert.Contains("Camera/shapeCreator/pixelsText: 4", Host.Texts());
        Tap("Camera/shapeCreator/saveButton");
        // Saving goes back to the shape shop, which now counts 1 created shape.
        Assert.Equal(MenuManager.menus.shapeShop, Scene.menu.activeMenu);
        Assert.Contains("Camera/shapeShopMenu/zTopMenuHolder/Title: SHAPES   1", Host.Texts());
        Relaunch(game);

        // After the relaunch the drawn shape is loaded with its 4 pixels.
        Assert.Single(gridObjectGenerator.myShapes);
        Assert.Equal(4, gridObjectGenerator.myShapes[0].pixels);
        Tap("Camera/mainMenu/play");
        // Starting a run lists the drawn shape among the allowed own shapes of its category.
        Assert.True(gridObjectGenerator.allowedOwn[(int)gridObjectGenerator.myShapes[0].category].Exists(o => o == gridObjectGenerator.myShapes[0]));
        Assert.Empty(EngineHost.Exceptions);
    }
}

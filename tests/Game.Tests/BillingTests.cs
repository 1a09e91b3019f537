/*
 * Each test drives the shops by tapping scene paths: Open enters a shop from the main menu, Back
 * leaves a screen through its back button, and StoreSellsEverything is called before Open whenever
 * a purchase should go through. While the store is unpaid, AssertFailedAndNotWaiting checks the
 * refusal and closes it. Grants are checked on the stats and on the coin labels, and again after
 * Quit, when a second Start reads them back from the save.
 */
using System;
using UnityEngine;
using Xunit;

// The coin shop and the megatoken shop, sold through Google in-app billing: the store's
// stand-in answers unpaid, so a tap ends in the failure dialog; when a test makes it sell, what is
// bought is granted, consumed where it can be bought again, and saved.
public class BillingTests : IDisposable
{
    readonly Game game = new Game();

    public void Dispose()
    {
        game.Dispose();
    }

    /// <summary>
    /// Puts every SKU the coin buttons use on sale at one price string, which then shows on
    /// buyCoinsButton1's pound label.
    /// </summary>
    static void StoreSellsEverything()
    {
        foreach (string sku in buyCoinButton.INAPP_NAMES)
        {
            GoogleIAB.productsOnSaleForTests.Add(new GoogleSkuInfo { productId = sku, price = "$1.99" });
        }
    }

    static void Open(string shop)
    {
        Host.Tap("Camera/mainMenu/shop");
        Host.Wait(1);
        Host.Tap("Camera/shopMainMenu/holder/" + shop);
        Host.Wait(1);
        if (Scene.stats.dialog.gameObject.activeSelf) Host.Tap("Camera/dialog/okButton");   // the shop's menu tutorial
    }

    static void Back(string screen)
    {
        Host.Tap("Camera/" + screen + "/zTopMenuHolder/Left/buttonBack");
        Host.Wait(1);
    }

    /// <summary>
    /// A failed purchase must leave neither the wait text nor the pause overlay up, and the OK tap
    /// closes the failure dialog so that later taps are not caught by it.
    /// </summary>
    static void AssertFailedAndNotWaiting()
    {
        Assert.Contains("Camera/dialog/question: THE PURCHASE FAILED. PLEASE TRY AGAIN LATER.", Host.Texts());
        Assert.False(Scene.menu.waitText.gameObject.activeSelf);
        Assert.False(Scene.menu.pause.gameObject.activeSelf);
        Host.Tap("Camera/dialog/okButton");
    }

    [Fact]
    public void AnUnpaidStoreRefusesATapInTheCoinShopAndInTheMegatokenShop()
    {
        game.StartPastTheTutorial();
        Open("coinShop");
        Assert.Equal(MenuManager.menus.shopCoins, Scene.menu.activeMenu);
        Assert.Null(Host.Tap("Camera/coinShopMenu/holder/buyCoinsButton1"));
        AssertFailedAndNotWaiting();
        Assert.Null(Scene.stats.inAppProducts);
        Back("coinShopMenu");
        Back("shopMainMenu");

        Open("megatokenShop");
        Assert.Equal(MenuManager.menus.megaToken, Scene.menu.activeMenu);
        Assert.Null(Host.Tap("Camera/megatokenMenu/holder/button"));
        AssertFailedAndNotWaiting();
        // Nothing was granted: coins stay at 0 and megatokens stay at the 3 the player holds here.
        Assert.Equal(0, Scene.stats.coins);
        Assert.Equal(3, Scene.stats.megaTokens);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EachProductIsGrantedOnceATapAndStaysAfterANewStart()
    {
        game.StartPastTheTutorial();
        StoreSellsEverything();
        Open("coinShop");
        Assert.Contains("Camera/coinShopMenu/holder/buyCoinsButton1/pound: $1.99", Host.Texts());   // the store's price
        Host.Tap("Camera/coinShopMenu/holder/buyCoinsButton1");
        Host.Tap("Camera/coinShopMenu/holder/buyCoinsButton1");   // consumed: it can be bought again
        // Each tap on buyCoinsButton1 grants 5000 coins, so two taps make 10000, and the top bar's
        // coin label follows.
        Assert.Equal(2 * 5000, Scene.stats.coins);
        Assert.Contains("Camera/coinShopMenu/zTopMenuHolder/Right/CoinText-Prefab: 10000", Host.Texts());
        Assert.False(Scene.menu.waitText.gameObject.activeSelf);
        Host.Tap("Camera/coinShopMenu/holder/doublerButton");
        Assert.Equal(2, Scene.stats.gainCoinMultiplier);
        Host.Tap("Camera/coinShopMenu/holder/buyShapeCreator");
        Assert.True(Scene.stats.boughtShapeCreator);
        Back("coinShopMenu");
        Back("shopMainMenu");

        Open("megatokenShop");
        Host.Tap("Camera/megatokenMenu/holder/button(Clone)");
        // The megatoken product adds 40 to the 3 held at the start, making 43, which the screen's
        // counter shows.
        Assert.Equal(3 + 40, Scene.stats.megaTokens);
        Assert.Contains("Camera/megatokenMenu/zTopMenuHolder/Right/CoinText-Prefab: 43", Host.Texts());
        Back("megatokenMenu");

        Assert.Null(Host.Tap("Camera/shopMainMenu/holder/removeAds"));
        Assert.True(Scene.stats.buyNoOffer);
        Assert.False(Host.Find("Camera/shopMainMenu/holder/removeAds").activeSelf);
        Assert.Empty(EngineHost.Exceptions);
        Host.Quit();

        game.Start();
        // The second launch reads everything back from the save, and the bought counters equal the
        // totals because nothing else added coins or tokens.
        Assert.Equal(10000, Scene.stats.coins);
        Assert.Equal(10000, Scene.stats.boughtCoins);
        Assert.Equal(43, Scene.stats.megaTokens);
        Assert.Equal(40, Scene.stats.boughtMegatokens);
        Assert.True(Scene.stats.buyNoOffer);
        Assert.Equal(2, Scene.stats.gainCoinMultiplier);
        Assert.True(Scene.stats.boughtShapeCreator);
        Open("coinShop");
        Assert.True(Host.Find("Camera/coinShopMenu/holder/doublerButton/equiped").activeSelf);
        Assert.NotNull(Host.Tap("Camera/coinShopMenu/holder/doublerButton"));   // bought: the button is off
        Back("coinShopMenu");
        Assert.False(Host.Find("Camera/shopMainMenu/holder/removeAds").activeSelf);   // no offer any more
    }

    [Fact]
    public void TheCoinDoublerDoublesTheCoinsPickedUpInARunAndWhatAMissionPays()
    {
        game.StartPastTheTutorial();
        StoreSellsEverything();
        Open("coinShop");
        Host.Tap("Camera/coinShopMenu/holder/doublerButton");
        Back("coinShopMenu");
        Back("shopMainMenu");
        // The reward is read before the run, because a paid mission's slot takes a new mission.
        int reward = Scene.stats.missionManager.mission[0].getReward();
        Host.Tap("Camera/mainMenu/play");
        for (int s = 0; s < 300 && Scene.menu.activeMenu == MenuManager.menus.none; s++)
        {
            Host.Wait(1);
        }
        // Coins right after the run hold only the doubled pickups, and the mission's reward comes
        // on the end screen. For 7 coins picked up, afterRun is 14 and the final count is 14 plus
        // twice the reward.
        int afterRun = Scene.stats.coins;
        Host.Key("Escape");
        Host.Wait(5);
        Assert.Equal(MenuManager.menus.endGameMenu, Scene.menu.activeMenu);
        int picked = int.Parse(Host.Find("Camera/endLevelMenu/gain/gainCoin").GetComponent<tk2dTextMesh>().text);
        Assert.True(picked > 0);
        Assert.Equal(2 * picked, afterRun);
        Assert.Equal(2 * picked + 2 * reward, Scene.stats.coins);   // the first mission was done in the run
        Assert.Empty(EngineHost.Exceptions);
    }
}

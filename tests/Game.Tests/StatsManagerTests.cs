using System;
using Xunit;

// StatsManager's coin rule and the save and reload of its counters (savePrefs, then init at the
// next start), on the scene's StatsManager.
public class StatsManagerTests : IDisposable
{
    readonly Game game = new Game();

    public void Dispose()
    {
        game.Dispose();
    }

    [Fact]
    public void AddCoinMultipliesOnlyTheCoinsOfARunAndCountsOnlyGains()
    {
        game.Start();
        StatsManager stats = Scene.stats;
        stats.addCoin(100);   // a reward, given as it is
        stats.addCoin(-30);   // a price: no gain
        stats.addCoin(3, true);   // picked up in a run, no doubler
        // 100 - 30 + 3 = 73; allGainedCoins skips the price: 100 + 3 = 103.
        Assert.Equal(73, stats.coins);
        Assert.Equal(103, stats.allGainedCoins);
        Assert.Equal(3, stats.coinsInRun);

        stats.gainCoinMultiplier = 2;
        stats.addCoin(5, true);   // the run counts 5, the purse gets them doubled
        stats.addCoin(10);   // rewards come multiplied by their callers
        // The doubler touches only the run's 5: 5 × 2 = 10, plus the reward's 10, so 73 + 20 = 93.
        Assert.Equal(73 + 10 + 10, stats.coins);
        Assert.Equal(8, stats.coinsInRun);
        Assert.Equal(103 + 20, stats.allGainedCoins);
        // Menus show the purse (93), while coinsText shows the run count (8).
        Assert.Equal("93", stats.allCoinsInMenus[0].text);
        Assert.Equal("8", stats.coinsText.GetComponent<tk2dTextMesh>().text);
    }

    [Fact]
    public void SavedCountersAreReadBackAtTheNextStart()
    {
        game.Start();
        StatsManager stats = Scene.stats;
        stats.addCoin(250);
        stats.megaTokens = 7;
        stats.highPixelScore = 1234;
        stats.deathCounter = 5;
        stats.allColoretPixels = 4321;
        stats.savePrefs(true);
        Host.Quit();

        game.Start();
        stats = Scene.stats;
        // The first start has no coins, so 250 is both the purse and allGainedCoins after the
        // reload.
        Assert.Equal(250, stats.coins);
        Assert.Equal(250, stats.allGainedCoins);
        Assert.Equal(7, stats.megaTokens);
        Assert.Equal(1234, stats.highPixelScore);
        Assert.Equal(5, stats.deathCounter);
        Assert.Equal(4321, stats.allColoretPixels);
        Assert.Empty(UnityEngine.EngineHost.Exceptions);
    }
}

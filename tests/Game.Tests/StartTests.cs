using System;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

// The start: a first launch shows the consent screen over the first-run tutorial; a launch
// after a finished run shows the main menu with the coins that were saved.
public class StartTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance, and so a new Game, for each test; Dispose ends it, so no state
    /// carries from one test into another.
    /// </summary>
    readonly Game game = new Game();

    public void Dispose()
    {
        game.Dispose();
    }

    static bool Shown(string path)
    {
        // activeInHierarchy is false when any parent is inactive, so this checks what is on
        // screen, not only the object's own flag.
        return Host.Find(path).activeInHierarchy;
    }

    [Fact]
    public void AFirstLaunchAsksForConsentAndAcceptingWithTheBoxTickedLeavesTheTutorial()
    {
        game.Start();
        Assert.True(Shown("Camera/consent"));
        Assert.False(Scene.stats.showTutorial);
        Assert.Equal(MenuManager.menus.none, Scene.menu.activeMenu);
        Assert.Contains("GridManager/descBG/tutorialDecs: TAP THE LEFT SIDE TO MOVE LEFT", Host.Texts());

        Assert.Null(Host.Tap("Camera/consent/okButton"));   // the box is not ticked yet: nothing is accepted
        Assert.True(Shown("Camera/consent"));
        Assert.False(Scene.stats.acceptedMigration);

        Host.Tap("Camera/consent/checkButton");
        Host.Tap("Camera/consent/okButton");
        Assert.False(Shown("Camera/consent"));
        Assert.True(Scene.stats.acceptedMigration);
        Host.Wait(2);
        Host.Touch(100, 400, 1);   // hold on the left until the pixel runs, then let go
        Host.Wait(1);
        Assert.Contains("GridManager/descBG/tutorialDecs: NOW TAP THE RIGHT SIDE TO MOVE RIGHT", Host.Texts());
        Assert.Empty(EngineHost.Exceptions);

        Host.Quit();
        game.Start();   // the tutorial was not finished: it starts again, the consent was saved
        Assert.False(Shown("Camera/consent"));
        Assert.Contains("GridManager/descBG/tutorialDecs: TAP THE LEFT SIDE TO MOVE LEFT", Host.Texts());
    }

    [Fact]
    public void ALaunchAfterAFinishedRunShowsTheMainMenuWithTheSavedCoins()
    {
        game.StartFirstRun();
        // At most 300 waits, so a run that never ends fails the assertion below instead of hanging
        // the test.
        for (int s = 0; s < 300 && Scene.menu.activeMenu == MenuManager.menus.none; s++)
        {
            Host.Wait(1);
        }
        Assert.Equal(MenuManager.menus.highScoreMenu, Scene.menu.activeMenu);   // the first run is the best so far
        Host.Key("Escape");
        Host.Wait(10);
        Assert.Equal(MenuManager.menus.endGameMenu, Scene.menu.activeMenu);
        // Coins are read after these 250 are added, so the expected count holds the run's pickups
        // plus 250; no savePrefs is called before Quit.
        Scene.stats.addCoin(250);
        int coins = Scene.stats.coins;
        Assert.Empty(EngineHost.Exceptions);
        Host.Quit();

        game.Start();
        Assert.Equal(MenuManager.menus.mainMenu, Scene.menu.activeMenu);
        Assert.False(Shown("Camera/consent"));
        Assert.Equal(coins, Scene.stats.coins);
        Assert.Contains("Camera/mainMenu/coins: " + coins, Host.Texts());
        Assert.Empty(EngineHost.Exceptions);
    }
}

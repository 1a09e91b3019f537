/*
 * Plays the first run and drives pause, continue, quit, revive and the main menu's exit through
 * Host, checking the menus, fall progress and the counters in StatsManager and GridManager.
 * AssertPaused and AssertResumes judge motion by sampling fallSteps across a wait. Paused means no
 * change at all; resumed means no change during the first unit of the count, then growth.
 * DieAfter100Meters forces a death just past the revive distance, so the revive tests don't depend
 * on real play. Revive costs and megatoken balances are then followed across several deaths in one
 * run.
 */
using System;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

// A run paused (its button, the back key, the app leaving) and continued or quit; a
// revive with megatokens, and the megatoken shop when they are too few; the back key on the main
// menu and its exit dialog.
public class PauseReviveTests : IDisposable
{
    readonly Game game = new Game();

    public void Dispose()
    {
        game.Dispose();
    }

    /// <summary>
    /// Grid and Stats read Scene on each access, so after game.Start they point at the new launch's
    /// objects.
    /// </summary>
    static GridManager Grid
    {
        get { return Scene.grid; }
    }

    static StatsManager Stats
    {
        get { return Scene.stats; }
    }

    // The run is paused: it stands still on the pause screen.
    static void AssertPaused()
    {
        Assert.Equal(MenuManager.menus.pause, Scene.menu.activeMenu);
        // A one-unit wait with an unchanged fallSteps shows that the run is frozen, not merely
        // behind a menu.
        int steps = Stats.fallSteps;
        Host.Wait(1);
        Assert.Equal(steps, Stats.fallSteps);
        Assert.True(Grid.alive);
    }

    // The run goes on after the 3-2-1 count.
    static void AssertResumes()
    {
        Assert.Equal(MenuManager.menus.none, Scene.menu.activeMenu);
        // The count shows 3 right after resuming. The first unit passes with no progress and the
        // second brings progress, so the run starts only after the count.
        Assert.Contains("GridManager/afterPauseCounter: 3", Host.Texts());
        int steps = Stats.fallSteps;
        Host.Wait(1);
        Assert.Equal(steps, Stats.fallSteps);
        Host.Wait(1);
        Assert.True(Stats.fallSteps > steps);
        Assert.True(Grid.alive);
    }

    // The pixel shrinks to nothing (its last crash) after 100 m, the revive mission given (the seventh
    // of the first missions).
    static void DieAfter100Meters()
    {
        ReviveMission.nextDifficult = 1;
        // This puts fallSteps exactly at the revive distance. Taking the comment's 100 m as
        // distToRevive, fallSteps = 100 × linesToMeter.
        Stats.fallSteps = GridManager.distToRevive * Stats.linesToMeter;
        // Size 0 kills the pixel. One frame is enough for reviveShow to be set, and the half-unit
        // wait lets the dialog appear.
        Grid.player.changeSize(0);
        Host.Frames(1);
        Assert.True(Grid.reviveShow);
        Host.Wait(0.5f);
        Assert.True(Grid.reviveDialog.gameObject.activeInHierarchy);
    }

    [Fact]
    public void PauseThenContinueResumesTheSameRunByTheButtonTheBackKeyOrAfterTheAppLeft()
    {
        game.StartFirstRun();
        // The size and deathCounter are kept so the test can show that the same run continued and
        // no death was counted.
        int size = Grid.player.size;
        Assert.Null(Host.Tap("GridManager/pauseButton"));
        AssertPaused();
        Assert.Contains("Camera/endLevelMenu/continueButton/text: CONTINUE", Host.Texts());
        Assert.Null(Host.Tap("Camera/endLevelMenu/continueButton"));
        AssertResumes();

        // The back key both opens the pause screen and continues from it.
        Host.Key("Escape");
        AssertPaused();
        Host.Key("Escape");
        AssertResumes();

        // Leaving the app and coming back brings the run back paused, not running.
        Host.Pause();
        Host.Resume();
        AssertPaused();
        Assert.Null(Host.Tap("Camera/endLevelMenu/continueButton"));
        AssertResumes();
        Assert.Equal(size, Grid.player.size);
        Assert.Equal(0, Stats.deathCounter);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void QuittingFromPauseAsksThenEndsTheRunAtTheEndScreen()
    {
        game.StartFirstRun();
        Host.Tap("GridManager/pauseButton");
        Assert.Null(Host.Tap("Camera/endLevelMenu/quitButton"));
        Assert.Contains("Camera/dialog/question: DO YOU REALLY WANT TO END THIS RUN?", Host.Texts());
        Assert.Null(Host.Tap("Camera/dialog/cancelButton"));
        AssertPaused();

        Host.Tap("Camera/endLevelMenu/quitButton");
        // Integer division by linesToMeter gives the whole meters, which are taken before
        // confirming and must match the end screen's distance.
        int meters = Stats.fallSteps / Stats.linesToMeter;
        Assert.Null(Host.Tap("Camera/dialog/okButton"));
        Assert.False(Grid.alive);
        Host.Wait(5);
        Assert.Equal(MenuManager.menus.endGameMenu, Scene.menu.activeMenu);
        Assert.Equal(1, Stats.deathCounter);
        Assert.Contains("Camera/endLevelMenu/distanceMesh: " + meters, Host.Texts());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ARevivePaysItsTokensAndGoesOnAtSize16AndWithTooFewTokensOpensTheMegatokenShop()
    {
        game.StartFirstRun();
        DieAfter100Meters();
        // The first revive costs 1 out of the starting 3 tokens. Paying it leaves 2, with 1 used
        // and one revive counted.
        Assert.Contains("GridManager/reviveDialog/reviveCostTxt: 1", Host.Texts());
        Assert.Contains("GridManager/reviveDialog/tokensInDialog: 3", Host.Texts());
        Assert.Null(Host.Tap("GridManager/reviveDialog/reviveButton"));
        Assert.Equal(2, Stats.megaTokens);
        Assert.Equal(1, Stats.megatokenUsed);
        Assert.Equal(1, Stats.reviveCount);
        Host.Wait(0.5f);
        Assert.Equal(16, Grid.player.size);
        Assert.Contains("GridManager/afterPauseCounter: READY?", Host.Texts());
        Host.Wait(2);
        Assert.True(Grid.alive && !Grid.pauseMenu);

        DieAfter100Meters();   // the next revive costs 3
        Assert.Contains("GridManager/reviveDialog/reviveCostTxt: 3", Host.Texts());
        // With 2 tokens and a cost of 3, the tap opens the megatoken menu instead of reviving. No
        // tokens are taken, and the run waits with reviveShow still set.
        Assert.Null(Host.Tap("GridManager/reviveDialog/reviveButton"));
        Host.Wait(2);
        Assert.Equal(MenuManager.menus.megaToken, Scene.menu.activeMenu);
        Assert.Equal(2, Stats.megaTokens);
        Assert.True(Grid.alive && Grid.reviveShow);
        Assert.Null(Host.Tap("Camera/dialog/okButton"));   // the shop's first visit shows its help
        Assert.Null(Host.Tap("Camera/megatokenMenu/zTopMenuHolder/Left/buttonBack"));
        Host.Wait(1);
        Assert.Equal(MenuManager.menus.none, Scene.menu.activeMenu);
        Assert.True(Grid.reviveDialog.gameObject.activeInHierarchy);
        Assert.Contains("GridManager/reviveDialog/tokensInDialog: 2", Host.Texts());

        Host.Wait(10);   // the revive button's count runs out
        Assert.False(Grid.alive);
        Host.Wait(5);
        // When the revive lapses unpaid, the run ends and the token balance stays at 2.
        Assert.Equal(MenuManager.menus.highScoreMenu, Scene.menu.activeMenu);
        Assert.Equal(2, Stats.megaTokens);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ThereIsNoReviveBefore100MetersAndThreeARunCost1Then3Then9Tokens()
    {
        game.StartFirstRun();
        ReviveMission.nextDifficult = 1;
        // A death with fallSteps below the revive distance ends the run at once, with no dialog.
        Grid.player.changeSize(0);
        Host.Frames(1);
        Assert.False(Grid.reviveShow || Grid.alive);
        Host.Wait(5);
        Host.Key("Escape");
        Host.Wait(3);
        // The end screen's again button starts a new run, so the revive checks below run on a
        // fresh run.
        Assert.Null(Host.Tap("Camera/endLevelMenu/againButton"));
        Host.Wait(3);
        Assert.True(Grid.alive);

        Stats.megaTokens = 13;   // as a purchase gives them
        // Each cost is triple the one before. 1 + 3 + 9 uses exactly 13 tokens, which leaves the
        // balance at 0 and megatokenUsed at 13.
        foreach (int cost in new[] { 1, 3, 9 })
        {
            DieAfter100Meters();
            Assert.Contains("GridManager/reviveDialog/reviveCostTxt: " + cost, Host.Texts());
            Host.Tap("GridManager/reviveDialog/reviveButton");
            Host.Wait(2);
            Assert.True(Grid.alive);
        }
        Assert.Equal(0, Stats.megaTokens);
        Assert.Equal(13, Stats.megatokenUsed);
        // A fourth death in the same run ends it with no revive dialog.
        Grid.player.changeSize(0);
        Host.Frames(1);
        Assert.False(Grid.reviveShow || Grid.alive);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BackOnTheMainMenuAsksToExitAndYesSavesAndQuits()
    {
        game.Start();
        // A fresh launch first asks for consent; both taps are needed before the tutorial run
        // starts.
        Host.Tap("Camera/consent/checkButton");
        Host.Tap("Camera/consent/okButton");
        Host.Wait(2);
        Host.Key("Escape");   // the tutorial's pause: quit goes to the main menu
        Assert.Null(Host.Tap("Camera/dialog/cancelButton"));
        Host.Wait(2);
        Assert.Equal(MenuManager.menus.mainMenu, Scene.menu.activeMenu);
        Stats.addCoin(50);   // as a reward gives them, not saved yet
        Host.Key("Escape");
        Assert.Contains("Camera/dialog/question: DO YOU REALLY WANT TO QUIT?", Host.Texts());
        Host.Key("Escape");   // the back key cancels the dialog
        Assert.False(Stats.dialog.gameObject.activeSelf);
        Host.Key("Escape");
        Assert.Null(Host.Tap("Camera/dialog/okButton"));
        Host.Wait(0.5f);
        // QuitRequested is set only after the half-unit wait that follows "yes". The next launch
        // then reads 50 coins, which shows the coins were saved before quitting.
        Assert.True(Application.QuitRequested);
        Assert.Empty(EngineHost.Exceptions);

        game.Start();
        Assert.Equal(50, Stats.coins);
    }
}

using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

// Missions: the first run's mission is done in the run and pays on the end screen, where the
// other two missions come in; skips for coins (or the coin shop without them) and the skip of all the
// tutorial missions; a megapixel in a mission's range; the missions kept over a restart; a mission
// level's reward not paid again by a later launch's end screen.
public class MissionTests : IDisposable
{
    readonly Game game = new Game();

    public void Dispose()
    {
        game.Dispose();
    }

    static StatsManager Stats
    {
        get { return Scene.stats; }
    }

    static MissionManager Missions
    {
        get { return Scene.stats.missionManager; }
    }

    const string Panels = "Camera/missions/holder/missions";

    // The first run's mission (100 pixels in the run) done: a shape of 100 pixels painted.
    static void PaintHundredPixels()
    {
        Stats.colorObject(1, 100, "BOX", 5, false, true);
    }

    // The run falls until it ends and the first screen after it comes.
    static void EndRun()
    {
        while (Scene.grid.alive) Host.Frames(10);
        // At most 600 steps of 10 frames for the first screen after the run.
        for (int s = 0; s < 600 && Scene.menu.activeMenu == MenuManager.menus.none; s++) Host.Frames(10);
    }

    static string Text(string path)
    {
        return Host.Find(path).GetComponent<tk2dTextMesh>().text;
    }

    [Fact]
    public void TheFirstRunsMissionIsShownInTheRunAndPaysWithTheMissionLevelOnTheEndScreenWhereTheOtherMissionsComeIn()
    {
        game.StartFirstRun();
        Mission first = Missions.mission[0];
        Assert.IsType<PaintedPixelsMission>(first);
        Assert.Null(Missions.mission[1]);   // the first run has one mission
        // Set during the run, before the mission is done, so completing it reaches level 3 of the
        // count.
        Stats.finishedMissions = 2;   // as if two were done before: this one reaches the mission level 2
        string banner = "GridManager/missionBG/missionDescription: PAINT 100 PIXELS IN ONE RUN";
        Assert.DoesNotContain(banner, Host.Texts());
        PaintHundredPixels();
        bool shown = false;
        while (Scene.grid.alive)
        {
            Host.Frames(10);
            // Checked every 10 frames: the banner shows only for a while during the run.
            shown |= Host.Texts().Contains(banner);
        }
        Assert.True(first.isComplete());
        Assert.True(shown);   // the run's banner of a mission done
        EndRun();
        Assert.Equal(MenuManager.menus.highScoreMenu, Scene.menu.activeMenu);
        int coins = Stats.coins;
        Assert.Null(Host.Tap("Camera/highScoreMenu"));   // the high-score screen is tapped to go on
        Host.Wait(8);
        // Worked: the mission's reward plus level 1's reward, both times the coin multiplier.
        Assert.Equal(coins + (first.getReward() + Stats.missionlsLevelRewards[0]) * Stats.gainCoinMultiplier, Stats.coins);
        Assert.Equal(3, Stats.finishedMissions);
        // Three missions done, out of the limit of the next level.
        Assert.Equal("3 / " + Stats.missionLevelsLimits[1], Text("Camera/endLevelMenu/missionLevelProgress"));
        for (int i = 0; i < 3; i++)
        {
            Assert.NotNull(Missions.mission[i]);
            Assert.Contains(Panels + i + "/desc: " + Missions.mission[i].getDescription(), Host.Texts());
        }
        Assert.NotSame(first, Missions.mission[0]);
        Assert.False(Stats.firstRun);
        // Checked four times, 1.5 seconds apart, so the labels are seen to stay through the
        // animation.
        for (int i = 0; i < 4; i++, Host.Wait(1.5f))
        {
            foreach (string level in new[] { "prewMissionLevel: LVL 2", "aktualMissionLevel: MISSION LEVEL 2", "nextMissionLevel: LVL 3", "rewardMissionLevel: 100" })
            {
                Assert.Contains("Camera/endLevelMenu/" + level, Host.Texts());   // the new level's labels stay
            }
        }
        Assert.Null(Host.Tap("Camera/endLevelMenu/missionAnimBG"));   // the level's panel gives way to the board and the wall bar
        Assert.True(Stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().isShowed);
        Assert.True(Stats.Filler.started);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ASkipPaysItsCostAndReplacesTheMissionWithoutTheCoinsTheCoinShopOpensAndSkippingTheTutorialMissionsLeadsToTheStartSize()
    {
        game.StartFirstRun();
        PaintHundredPixels();
        EndRun();
        Host.Key("Escape");
        Host.Wait(8);
        Assert.Null(Host.Tap("Camera/missions/holder/missionHint"));   // the tutorial missions: all skipped at once, free
        Assert.Contains("Camera/dialog/question: SKIP ALL THE TUTORIAL MISSIONS?", Host.Texts());
        int coins = Stats.coins;
        Host.Tap("Camera/dialog/okButton");
        Host.Wait(4);
        Assert.Equal(coins, Stats.coins);
        // The count passes the tutorial order's length once all its missions are skipped.
        Assert.True(Missions.tutorialMissionGenerated > MissionManager.missionOrderTutorial.Length);

        Mission skipped = Missions.mission[1];
        int skips = Stats.missionsSkiped, cost = skipped.skipCost();
        Assert.True(coins >= cost);
        Assert.Null(Host.Tap(Panels + "1/skip"));
        Assert.Contains("Camera/dialog/coinText: " + cost, Host.Texts());
        Host.Tap("Camera/dialog/okButton");
        Host.Wait(4);
        Assert.Equal(coins - cost, Stats.coins);
        Assert.NotSame(skipped, Missions.mission[1]);
        Assert.Equal(skips + 1, Stats.missionsSkiped);
        Assert.Contains(Panels + "1/desc: " + Missions.mission[1].getDescription(), Host.Texts());

        // Skipped until the coins fall below the cost, so the next skip is refused.
        while (Stats.coins >= Missions.mission[2].skipCost())
        {
            Host.Tap(Panels + "2/skip");
            Host.Tap("Camera/dialog/okButton");
            Host.Wait(4);
        }
        skipped = Missions.mission[2];
        coins = Stats.coins;
        Host.Tap(Panels + "2/skip");
        Assert.Contains("Camera/dialog/question: YOU DON'T HAVE ENOUGH COINS TO SKIP THIS MISSION.", Host.Texts());
        Host.Tap("Camera/dialog/okButton");   // BUY COINS
        Host.Wait(2);
        Assert.Equal(MenuManager.menus.shopCoins, Scene.menu.activeMenu);
        // A refused skip keeps the mission and the coins.
        Assert.Same(skipped, Missions.mission[2]);
        Assert.Equal(coins, Stats.coins);

        Host.Key("Escape");   // the missions panel, still open over the shop, closes first
        Host.Key("Escape");
        Host.Wait(3);
        Assert.Equal(MenuManager.menus.endGameMenu, Scene.menu.activeMenu);
        Assert.Null(Host.Tap("Camera/endLevelMenu/againButton"));   // no tutorial missions left: the start size is chosen
        Host.Wait(3);
        Assert.Equal(MenuManager.menus.selectSize, Scene.menu.activeMenu);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AMegapixelCompletesAMegapixelBetweenMissionOnlyInItsRange()
    {
        game.StartFirstRun();
        Missions.createMission(26, 0);   // the mission, as newMission makes it
        Missions.mission[0].start();
        Assert.Equal("BECOME A MEGAPIXEL BETWEEN 150 M AND 300 M", Missions.mission[0].getDescription());
        Megapixel();
        Assert.False(Missions.mission[0].isComplete());   // at a few metres
        while (!Scene.grid.boosterBar.allowAdd) Host.Frames(1);
        // 200 metres, inside the mission's 150 to 300.
        Stats.fallSteps = 200 * Stats.linesToMeter;
        Megapixel();
        Assert.True(Missions.mission[0].isComplete());
        bool banner = false;
        for (int f = 0; f < 300 && !banner; f++)
        {
            Host.Frames(1);
            banner = Host.Texts().Contains("GridManager/missionBG/missionDescription: BECOME A MEGAPIXEL BETWEEN 150 M AND 300 M");
        }
        Assert.True(banner);   // the run's banner of a mission done
        Assert.Empty(EngineHost.Exceptions);
    }

    // Fills the booster bar but a pixel: the next shape painted makes the megapixel.
    static void Megapixel()
    {
        int before = Stats.megaPixelsInRun;
        // Worked: one pixel short of max, whatever the bar already holds.
        Scene.grid.boosterBar.addPixels(Scene.grid.boosterBar.max - Scene.grid.boosterBar.pixels - 1);
        // At most 3000 frames until the megapixel counts.
        for (int f = 0; f < 3000 && Stats.megaPixelsInRun == before; f++) Host.Frames(1);
        Assert.Equal(before + 1, Stats.megaPixelsInRun);
    }

    [Fact]
    public void TheMissionsComeBackAfterARestartAndARewardNotYetPaidIsPaidThen()
    {
        game.StartFirstRun();
        PaintHundredPixels();
        EndRun();
        Assert.Equal(MenuManager.menus.highScoreMenu, Scene.menu.activeMenu);   // the first mission done, its reward not paid yet
        int reward = Missions.mission[0].getReward();
        int coins = Stats.coins;
        List<string> kept = new List<string>();
        for (int i = 1; i < 3; i++)
        {
            kept.Add(Missions.mission[i].GetType().Name + ": " + Missions.mission[i].getDescription());
        }
        Host.Quit();   // the app leaves from a menu: it saves (savePrefs)

        game.Start();
        Assert.Equal(MenuManager.menus.mainMenu, Scene.menu.activeMenu);
        // The reward not paid on the end screen is paid by the next start.
        Assert.Equal(coins + reward, Stats.coins);
        Assert.Equal(1, Stats.finishedMissions);
        for (int i = 1; i < 3; i++)
        {
            Assert.Equal(kept[i - 1], Missions.mission[i].GetType().Name + ": " + Missions.mission[i].getDescription());
        }
        Assert.NotNull(Missions.mission[0]);
        Assert.IsNotType<PaintedPixelsMission>(Missions.mission[0]);   // a new one took the paid one's slot
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AMissionLevelRewardIsNotPaidAgainWhenALaterLaunchsEndScreenIsLeft()
    {
        game.StartFirstRun();
        EndRun();
        Host.Quit();
        game.Start();
        // Set on the second launch, so only the end screen's leaving could pay that level again.
        Stats.finishedMissions = Stats.missionLevelsLimits[0];   // the first mission level reached and paid before
        Host.Tap("Camera/mainMenu/play");
        Host.Wait(3);
        Host.Tap("GridManager/pauseButton");   // a run ended at once: no mission done in it
        Host.Tap("Camera/endLevelMenu/quitButton");
        Host.Tap("Camera/dialog/okButton");
        EndRun();
        Host.Key("Escape");
        Host.Wait(5);
        Assert.Equal(MenuManager.menus.endGameMenu, Scene.menu.activeMenu);
        int coins = Stats.coins;
        Host.Tap("Camera/endLevelMenu/Down/Left/MainMenu");
        Host.Wait(3);
        Assert.Equal(MenuManager.menus.mainMenu, Scene.menu.activeMenu);
        // No mission done and the level already paid: leaving changes no coins.
        Assert.Equal(coins, Stats.coins);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AMissionsHintIsShownOnTheEndScreenAndOpensTheShopItNames()
    {
        game.StartFirstRun();
        PaintHundredPixels();
        EndRun();
        Host.Key("Escape");
        Host.Wait(8);
        Assert.Null(Host.Tap(Panels + "1"));
        Assert.Contains("Camera/dialog/question: " + Missions.mission[1].getHintText(), Host.Texts());
        Host.Tap("Camera/dialog/okButton");

        Missions.createMission(29, 1);   // a mission of two shapes, as newMission makes it
        PaintShapeRightAfterMission two = (PaintShapeRightAfterMission)Missions.mission[1];
        two.start();
        // With one of its shapes off, the hint offers the shape shop.
        gridObjectGenerator.gridObjects[two.shape2Id].equiped = false;   // one of them turned off in the shape shop
        Missions.actualizeMissionTexts(1);
        Assert.Null(Host.Tap(Panels + "1"));
        Assert.Contains("Camera/dialog/question: " + two.getHintText().Replace("#", ""), Host.Texts());   // # marks the coloured letters
        Assert.Contains("Camera/dialog/okButton/okText: GO TO SHOP", Host.Texts());
        Host.Tap("Camera/dialog/okButton");
        Host.Wait(2);
        Assert.Equal(MenuManager.menus.shapeShop, Scene.menu.activeMenu);
        Assert.Empty(EngineHost.Exceptions);
    }
}

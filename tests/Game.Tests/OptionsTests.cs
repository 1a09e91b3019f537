/*
 * Drives the game through Host taps, keys and waits, then checks the scene state behind the
 * options menu, the stats screen and the language switch. Each test first plays a first launch to
 * its end and restarts, so that it reaches the main menu through StartAtMainMenu. OpenOptions then
 * asserts that the menu really changed. Settings are checked twice: once live in the same launch,
 * and again after Host.Quit and game.Start, so persistence across launches is tested as well.
 * Shown matches screen texts by suffix, because Host.Texts gives each entry as "path: text".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The options (settings, tutorial reset, language),
// reached from the main menu of a second launch, and the stats screen, reached through the pixel book.
public class OptionsTests : IDisposable
{
    /// <summary>
    /// Prefix of the options scroller's button paths; the tests append a button name such as
    /// "musicButtons0" to it.
    /// </summary>
    const string Options = "Camera/optionsMenu/scroller/";

    /// <summary>
    /// xUnit builds a new instance for each fact, so each test gets its own Game, and Dispose
    /// releases it afterwards.
    /// </summary>
    readonly Game game = new Game();

    public void Dispose()
    {
        game.Dispose();
    }

    // A first launch that plays its first run to the end, then the next launch: the main menu.
    void StartAtMainMenu()
    {
        game.StartFirstRun();
        // The loop stops as soon as any menu becomes active, which means the run has ended. The
        // cap of 300 waits keeps a run that never ends from hanging the test.
        for (int s = 0; s < 300 && Scene.menu.activeMenu == MenuManager.menus.none; s++)
        {
            Host.Wait(1);
        }
        // Escape and a 10-unit wait let the end screens finish before the launch is closed. The
        // second Start is a new launch, and it must open on the main menu.
        Host.Key("Escape");
        Host.Wait(10);
        Host.Quit();
        game.Start();
        Assert.Equal(MenuManager.menus.mainMenu, Scene.menu.activeMenu);
    }

    void OpenOptions()
    {
        // Host.Tap returns null when it reaches an active button and a message otherwise, so
        // Assert.Null proves the tap went through.
        Assert.Null(Host.Tap("Camera/mainMenu/options"));
        Host.Wait(2);
        Assert.Equal(MenuManager.menus.options, Scene.menu.activeMenu);
    }

    static bool Shown(string text)
    {
        // Matching on ": " plus the text ignores the path. For example, Shown("BEST SCORE: 7")
        // matches "Camera/x: BEST SCORE: 7" but not "...: BEST SCORE: 17".
        return Host.Texts().Any(t => t.EndsWith(": " + text));
    }

    [Fact]
    public void ChangedSettingsAreInForceAndSurviveASaveAndANewStart()
    {
        StartAtMainMenu();
        AudioSource music = Scene.stats.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        OpenOptions();
        // The number in each button name is the choice within its group: sensitivity 2, music 0
        // and sfx 0. Music 0 stops the AudioSource at once.
        Assert.Null(Host.Tap(Options + "sensityvityButtons2"));
        Assert.Null(Host.Tap(Options + "musicButtons0"));
        Assert.Null(Host.Tap(Options + "sfxButtons0"));
        Assert.False(music.isPlaying);
        Assert.Null(Host.Tap(Options + "controlButtons1"));   // swipes: the sensitivity group is off
        // Once swipe controls are chosen, a tap on a sensitivity button returns a message instead
        // of null, so the tap is refused.
        Assert.NotNull(Host.Tap(Options + "sensityvityButtons0"));
        Assert.Null(Host.Tap("Camera/optionsMenu/zTopMenuHolder/Left/buttonBack"));
        Host.Wait(2);
        Assert.Equal(MenuManager.menus.mainMenu, Scene.menu.activeMenu);
        Host.Quit();

        game.Start();
        // After the relaunch the saved choices read back as they were tapped. Swipes show up as
        // controlSet being true, and sfxSet is static on StatsManager.
        Assert.Equal(2, Scene.stats.sensitivitySet);
        Assert.Equal(0, Scene.stats.musicSet);
        Assert.Equal(0, StatsManager.sfxSet);
        Assert.True(Scene.stats.controlSet);
        OpenOptions();
        // Host.Buttons lists only the buttons that can be tapped. The chosen option of each group
        // is left out, and the whole sensitivity group is left out while swipes are on.
        List<string> buttons = Host.Buttons();
        Assert.Contains(Options + "musicButtons1", buttons);
        Assert.DoesNotContain(Options + "musicButtons0", buttons);
        Assert.DoesNotContain(Options + "controlButtons1", buttons);
        Assert.DoesNotContain(Options + "sensityvityButtons0", buttons);
        Host.Tap("Camera/optionsMenu/zTopMenuHolder/Left/buttonBack");
        Host.Wait(2);

        Host.Tap("Camera/mainMenu/play");
        Host.Wait(3);
        Assert.True(Scene.grid.alive);
        // The sensitivity index picks the move interval, so choice 2 makes minMoveDeltaTime equal
        // to minMoveTimes[2].
        Assert.Equal(Scene.grid.minMoveTimes[2], Scene.grid.minMoveDeltaTime);
        Assert.False(music.isPlaying);
        int column = Scene.grid.player.mainPos;
        Host.Touch(100, 400, 0.5f);   // a tap on the left moves nothing with swipes on
        Assert.Equal(column, Scene.grid.player.mainPos);
        // A swipe of -200 must change the column, whereas the tap before it must not.
        Host.Swipe(-200);
        Assert.NotEqual(column, Scene.grid.player.mainPos);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheStatsScreenShowsTheSavedCountersAndItsButtonCyclesThroughNineteenRows()
    {
        StartAtMainMenu();
        StatsManager stats = Scene.stats;
        Assert.Null(Host.Tap("Camera/mainMenu/nearDown-control/WallButton"));
        Host.Wait(2);
        Assert.Null(Host.Tap("Camera/pixelBook/holder/statsButton"));
        Host.Wait(2);
        Assert.Equal(MenuManager.menus.stats, Scene.menu.activeMenu);
        // The first run guarantees a score above zero, so each row's text can be checked against a
        // real saved counter.
        Assert.True(stats.highPixelScore > 0);
        Assert.True(Shown("BEST SCORE: " + stats.highPixelScore));
        Assert.True(Shown("LONGEST FALL: " + stats.bestDistanceInOneFall + " M"));
        Assert.True(Shown("PIXELS PAINTED: " + stats.allColoretPixels));
        Assert.True(Shown("COINS COLLECTED: " + stats.coinsInAllRuns));

        // the pixel book's button shows one row after another: the friends' rows are left out
        Host.Tap("Camera/statsMenu/zTopMenuHolder/Left/buttonBack");
        Host.Wait(1);
        tk2dTextMesh cycling = Host.Find("Camera/pixelBook/holder/statsButton/text").GetComponent<tk2dTextMesh>();
        HashSet<string> rows = new HashSet<string>();
        // The button is sampled 20 times, 2 units apart, and only the label before the colon is
        // kept. The 19 distinct labels prove the button cycles through 19 rows; fewer steps
        // between samples would give a smaller set.
        for (int i = 0; i < 20; i++)
        {
            rows.Add(cycling.shownText.Split(':')[0]);
            Host.Wait(2);
        }
        Assert.Equal(19, rows.Count);
        Assert.DoesNotContain("BEST THIS WEEK", rows);
        Assert.DoesNotContain("PLACE AMONG FRIENDS", rows);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheTutorialResetAsksFirstAndLeadsToTheTutorialOnTheNextRun()
    {
        StartAtMainMenu();
        // The coin count is kept from before the reset so it can be compared after the relaunch.
        int coins = Scene.stats.coins;
        OpenOptions();
        Host.Tap(Options + "moveUp2");
        Assert.True(Shown("START AGAIN FROM THE TUTORIAL? YOUR STATS, SHAPES, HATS, WORLDS AND MISSIONS START OVER; YOUR COINS STAY."));
        Host.Tap("Camera/dialog/cancelButton");   // no: nothing is reset
        // Cancelling leaves showTutorial true and the score intact. Confirming sets showTutorial
        // false and zeroes the score, and that false state is the one that leads into the
        // tutorial.
        Assert.True(Scene.stats.showTutorial);
        Assert.True(Scene.stats.highPixelScore > 0);

        Host.Tap(Options + "moveUp2");
        Host.Tap("Camera/dialog/okButton");
        Assert.False(Scene.stats.showTutorial);
        Assert.Equal(0, Scene.stats.highPixelScore);
        Host.Tap("Camera/optionsMenu/zTopMenuHolder/Left/buttonBack");
        Host.Wait(2);
        Host.Tap("Camera/mainMenu/play");
        Host.Wait(1);
        Assert.True(Shown("TAP THE LEFT SIDE TO MOVE LEFT"));
        Host.Quit();

        game.Start();   // the next launch starts with the tutorial too; the coins stay
        // No active menu on launch means the game goes straight into the tutorial run.
        Assert.Equal(MenuManager.menus.none, Scene.menu.activeMenu);
        Assert.True(Shown("TAP THE LEFT SIDE TO MOVE LEFT"));
        Assert.Equal(coins, Scene.stats.coins);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheLanguageSwitchShowsFrenchTextsLinksAndCreditsAndBack()
    {
        StartAtMainMenu();
        OpenOptions();
        // The language button toggles: this tap switches to French, and the tap further down
        // switches back.
        Host.Tap(Options + "language");
        Assert.True(Shown("RELANCER LE TUTORIEL"));
        Assert.True(Shown("LANGUE : FRANÇAIS"));
        Host.Tap(Options + "moveUp1");
        Assert.True(Shown("CONDITIONS D'UTILISATION"));
        Host.Tap("Camera/optionsMenu/about/tos");
        Host.Tap("Camera/optionsMenu/about/eula");
        // OpenedURLs records every opened link in order. The two taps produce exactly two entries,
        // both with the French language code in the path.
        Assert.Equal(new[] { "https://legal.example/legalapp/WEBTERMS/US/fr/PC/", "http://legal.example/legalapp/mobileeula/US/fr/GM/" }, Application.OpenedURLs);
        Host.Key("Escape");   // the back key closes the about screen first
        Assert.False(Host.Find("Camera/optionsMenu/about").activeSelf);
        Assert.Equal(MenuManager.menus.options, Scene.menu.activeMenu);

        Host.Tap(Options + "moveUp0");   // the credits, and back to the options
        Host.Wait(2);
        Assert.Equal(MenuManager.menus.credits, Scene.menu.activeMenu);
        Assert.True(Shown("CRÉDITS"));
        Assert.True(Shown("KEVIN BRAND"));
        Host.Tap("Camera/credistMenu/zTopMenuHolder/Left/buttonBack");
        Host.Wait(2);
        Assert.Equal(MenuManager.menus.options, Scene.menu.activeMenu);

        Host.Tap(Options + "language");
        Assert.True(Shown("RESET TUTORIAL"));
        Assert.False(Shown("RELANCER LE TUTORIEL"));
        Host.Tap(Options + "moveUp1");
        Host.Tap("Camera/optionsMenu/about/pp");
        // Last() is needed because OpenedURLs keeps the earlier French links; after switching
        // back, the path carries the English code.
        Assert.Equal("https://legal.example/legalapp/WEBPRIVACY/US/en/PC/", Application.OpenedURLs.Last());
        Assert.Empty(EngineHost.Exceptions);
    }
}

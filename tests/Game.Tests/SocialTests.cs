using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// With no sign-in service: the friends' leaderboard is the player's own offline board,
// Facebook and Google Play sign-ins are refused and the game says so, and scores that can't reach the
// score server are kept for later.
public class SocialTests : IDisposable
{
    readonly Game game = new Game();

    public void Dispose()
    {
        game.Dispose();
    }

    static bool DialogShown()
    {
        return Host.Find("Camera/dialog").activeInHierarchy;
    }

    // A first launch played to the end screen: consent, the tutorial skipped, one run.
    void FirstRun(bool connectedBefore)
    {
        game.StartFirstRun();
        // Set after the start, so the end of this run reads it.
        Scene.stats.anyConnectedToFB = connectedBefore;
        // Waits up to 300 seconds for the run to end and a menu to show.
        for (int s = 0; s < 300 && Scene.menu.activeMenu == MenuManager.menus.none; s++)
        {
            Host.Wait(1);
        }
        // A first run is always the best so far. Escape leaves the high-score screen for the end
        // screen.
        Host.Key("Escape");
        Host.Wait(5);
        Assert.Equal(MenuManager.menus.endGameMenu, Scene.menu.activeMenu);
    }

    [Fact]
    public void TheLeaderboardOpensWithThePlayersOwnRowAndBestScore()
    {
        FirstRun(false);
        int best = Scene.stats.highPixelScore;
        Host.Quit();
        game.Start();
        Assert.Null(Host.Tap("Camera/mainMenu/nearDown-control/Facebook"));
        Host.Wait(3);
        Assert.Equal(MenuManager.menus.leaderboard, Scene.menu.activeMenu);
        FacebookLeaderboards board = Scene.stats.leaderbordsBG.GetComponent<FacebookLeaderboards>();
        Assert.True(board.offlineLDB);
        List<string> texts = Host.Texts();
        // Exactly one name row means no other players are listed offline.
        Assert.Single(texts.FindAll(t => t.StartsWith("Camera/leaderboardMenu/") && t.Contains("/name: ")));
        Assert.Contains("Camera/leaderboardMenu/LeaderBoarsBgs0/name: YOU", texts);
        Assert.Contains("Camera/leaderboardMenu/LeaderBoarsBgs0/score: " + best, texts);
        Assert.Contains("Camera/leaderboardMenu/LeaderBoarsBgs0/order: 1.", texts);
        Assert.Contains("Camera/leaderboardMenu/inviteButton/inviteText: CONNECT", texts);
        TimeSpan left = board.resetIn();
        // The offline board resets weekly, so at most 7 days are left.
        Assert.InRange(left.TotalDays, 0, 7);
        // Picks the unit the reset text uses: DAY from one day up, else HOUR if any hours remain,
        // else MINUTE.
        string unit = left.TotalDays >= 1 ? "DAY" : left.Hours > 0 ? "HOUR" : "MINUTE";
        Assert.Contains(texts, t => t.StartsWith("Camera/leaderboardMenu/resetIn: RESETS IN ") && t.Contains(unit));

        Assert.Null(Host.Tap("Camera/leaderboardMenu/inviteButton"));   // TermsOK is false: the connect button stays silent
        Assert.False(DialogShown());
        Host.Key("Escape");
        Host.Wait(3);
        Assert.Equal(MenuManager.menus.mainMenu, Scene.menu.activeMenu);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FacebookAndGooglePlaySignInsAreRefusedAndTheGameSaysSoWithNothingLeftWaiting()
    {
        FirstRun(false);
        Assert.Null(Host.Tap("Camera/endLevelMenu/submitFaceBook"));   // sharing needs a session: the game offers to connect
        Assert.Contains("Camera/dialog/fbOkButton/text: CONNECT", Host.Texts());
        Assert.Null(Host.Tap("Camera/dialog/fbOkButton"));
        Assert.Contains("Camera/dialog/question: COULD NOT CONNECT TO FACEBOOK. PLEASE TRY AGAIN LATER.", Host.Texts());
        // After the refusal no Facebook sign-in may stay marked as in progress.
        Assert.False(Scene.stats.facebookLoginInProgres);
        Assert.Equal("highScoreSharedOnFacebook", Scene.stats.submitFaceBook.messageName);
        Host.Tap("Camera/dialog/okButton");
        Assert.False(DialogShown());
        Assert.Null(Host.Tap("Camera/endLevelMenu/submitFaceBook"));   // the button answers again
        Assert.True(DialogShown());
        Host.Tap("Camera/dialog/cancelButton");
        Host.Quit();

        game.Start();
        Assert.Null(Host.Tap("Camera/mainMenu/nearDown-control/leaderboardGC"));
        Assert.Contains("Camera/dialog/question: SIGN IN TO GOOGLE PLAY GAMES TO SEE THIS.", Host.Texts());
        Host.Tap("Camera/dialog/okButton");
        // Social.Shown lists what was asked of the social service. Only the sign-in was requested.
        Assert.Equal(new[] { "sign-in" }, Social.Shown);
        Assert.False(StatsManager.gameServicesAutenticateResult);
        Assert.Contains("Camera/dialog/question: COULD NOT SIGN IN TO GOOGLE PLAY GAMES.", Host.Texts());
        Host.Tap("Camera/dialog/okButton");
        Assert.Null(Host.Tap("Camera/mainMenu/nearDown-control/achievementsGC"));
        Assert.Contains("Camera/dialog/titleText: ACHIEVEMENTS", Host.Texts());
        // The achievements tap only shows its dialog and asks nothing more of the service.
        Assert.Equal(new[] { "sign-in" }, Social.Shown);   // not signed in: no achievements screen
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AScoreMadeWithNoConnectionIsKeptSavedAndStillKeptAfterANewStart()
    {
        FirstRun(true);   // a player who once connected to Facebook: their scores are for the score server
        int score = Scene.stats.highPixelScore;
        // Connected before, so the run's best is kept as unsent instead of being dropped.
        Assert.Single(Scene.stats.noSendScores);
        Assert.Equal(score, Scene.stats.noSendScores[0].score);
        Host.Quit();

        game.Start();
        // The kept score is saved and reloaded at the new start.
        Assert.Single(Scene.stats.noSendScores);
        Assert.Equal(score, Scene.stats.noSendScores[0].score);
        Assert.True(Scene.stats.trySendMySavedScores());   // nothing can be sent: they stay kept
        Assert.Single(Scene.stats.noSendScores);
        Assert.Empty(EngineHost.Exceptions);
    }
}

// The social buttons: the leaderboard screen's back and connect/invite buttons and texts, the friends' board's
// connect button and the share button on the end screen, the options' Facebook button, the Google
// Play games leaderboard and achievements buttons of the main menu, and the dialog's Facebook button.
using UnityEngine;

public static partial class Scene
{
    static void Social(Transform camera, Transform menuRoot)
    {
        Transform board = camera.FindChild("leaderboardMenu");
        Button(board, "top/Left/buttonBack", menuRoot, "initPrevMenu", typeof(tk2dSprite));
        Button(board, "inviteButton", stats.transform, "inviteFriendsButtonEvent", typeof(tk2dSprite));
        named["LeaderboardMenu.inviteText"] = Path(board, "inviteButton/inviteText", typeof(tk2dTextMesh));
        Path(board, "connectText", typeof(tk2dTextMesh));
        Path(board, "resetIn", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().inlineStyling = true;

        named["FacebookLeaderboards.connectButton"] = Button(camera, "endLevelMenu/leaderbordsBG/connectButton", stats.transform, "startLogInFacebook", typeof(tk2dSprite));
        named["submitFaceBook"] = Button(camera, "endLevelMenu/submitFaceBook", stats.transform, "highScoreSharedOnFacebook", typeof(tk2dSprite));
        // the options' Facebook button is one of the social items that OptionsMenu hides while TermsOK is false
        named["facebookButtonTransform"] = Button(camera, "optionsMenu/scroller/socialNotificationsBG/facebookButtonTransform", stats.transform, "facebookLogout", typeof(tk2dSprite));
        named["facebookButton"] = Path(named["facebookButtonTransform"], "facebookButton", typeof(tk2dTextMesh));

        Button(camera, "mainMenu/nearDown-control/leaderboardGC", stats.transform, "showLeaderboardGC", typeof(tk2dSprite));
        Button(camera, "mainMenu/nearDown-control/achievementsGC", stats.transform, "showAchievementGC", typeof(tk2dSprite));

        Transform dialog = camera.FindChild("dialog");
        Button(dialog, "fbOkButton", dialog, "ok", typeof(tk2dSprite));
        lengths["DialogContainer.fbTexts"] = 5;
        for (int i = 0; i < 5; i++)
        {
            Path(dialog, "fbTexts" + i + "/tick", typeof(tk2dSprite));
        }
    }
}

// The options screen (OptionsMenu): its switches (SensitivityButton), the items it moves up, the
// reset tutorial and Google Play games buttons, the language switch (LanguageSwitch on the camera),
// the about screen (EluaScreen) with the legal links; the credits (ZalrizoNames) and the stats
// screen (StatsMenu, its row prefab, and the pixel book's button with a StatsTextUpdater).
using UnityEngine;

public static partial class Scene
{
    static void Options(Transform camera, Transform menuRoot)
    {
        Transform options = camera.FindChild("optionsMenu");
        Transform list = Path(options, "scroller", typeof(MenuScroller));
        Path(list, "sensitivityCaption", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = "SENSITIVITY";
        Path(list, "sensitivityBG", typeof(tk2dSprite));
        Switches(list, "sensityvityButtons", "1", "2", "3");
        Path(list, "musicCaption", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = "MUSIC";
        Switches(list, "musicButtons", "OFF", "ON");
        Path(list, "soundCaption", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = "SOUND";
        Switches(list, "sfxButtons", "OFF", "ON");
        Path(list, "controlCaption", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = "CONTROLS";
        Switches(list, "controlButtons", "CONTROL_TAP", "CONTROL_SWIPE");
        Switches(Path(list, "socialNotificationsBG"), "notificationsButton", "OFF", "ON");

        // the items below the social ones, moved up while those are hidden
        lengths["OptionsMenu.moveUp"] = 4;
        Label(Button(list, "moveUp0", menuRoot, "initCredits"), "CREDITS");
        Label(Button(list, "moveUp1", options, "show"), "ABOUT");
        Button(list, "moveUp2", stats.transform, "resetStats");
        Path(list, "moveUp2/tutorialButtonText", typeof(tk2dTextMesh));
        Button(list, "moveUp3", stats.transform, "playGameServicesLoginOut");
        Path(list, "moveUp3/text", typeof(tk2dTextMesh));
        camera.gameObject.AddComponent<LanguageSwitch>();
        Label(Button(list, "language", camera, "changeLanguage"), "LANGUAGE");

        Transform about = Path(options, "about");
        Path(about, "title", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = "GAME_TITLE";
        Label(Button(about, "eula", options, "showEula"), "EULA");
        Label(Button(about, "tos", options, "showTOS"), "TERMS_OF_SERVICE");
        Label(Button(about, "pp", options, "showPP"), "PRIVACY_POLICY");
        Label(Button(about, "close", about, "hide"), "BACK");

        Transform credits = Path(camera, "credistMenu/scroller", typeof(MenuScroller), typeof(ZalrizoNames));
        Path(credits, "first", typeof(tk2dTextMesh));

        Transform statsMenu = camera.FindChild("statsMenu");
        named["StatsMenu.scroller"] = Path(statsMenu, "holder", typeof(MenuScroller));
        Path(statsMenu, "bg/MainText", typeof(tk2dTextMesh));
        Path(camera, "pixelBook/holder", typeof(MenuScroller));
        Transform book = Button(camera, "pixelBook/holder/statsButton", menuRoot, "initStatsMenu");
        Path(book, "text", typeof(tk2dTextMesh), typeof(StatsTextUpdater));
    }

    // A group of switches: each a SensitivityButton that its own tk2dButton clicks, with a label.
    static void Switches(Transform list, string field, params string[] labels)
    {
        lengths["OptionsMenu." + field] = labels.Length;
        for (int i = 0; i < labels.Length; i++)
        {
            Transform b = Path(list, field + i, typeof(SensitivityButton));
            Label(Button(list, field + i, b, "click"), labels[i]);
        }
    }

    static void Label(Transform button, string key)
    {
        Path(button, "label", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = key;
    }
}

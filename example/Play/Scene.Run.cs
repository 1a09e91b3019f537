// A run's part of the scene: the popups of the play field hold their texts (so that they go with the
// popup), the end screen's "again" and main menu buttons, the booster's boost time and the tutorial
// text's blink.
using UnityEngine;

public static partial class Scene
{
    static void Run(Transform gridRoot, Transform camera, Transform menuRoot)
    {
        foreach (string field in new[] { "missionDescription", "missionReward", "missionIco" })
        {
            named["GridManager." + field] = Path(gridRoot, "missionBG/" + field);
        }
        named["GridManager.collectibleText"] = Path(gridRoot, "collectibleCollected/collectibleText");
        Button(camera, "endLevelMenu/againButton", menuRoot, "initSizeSelect", typeof(tk2dSprite));
        named["PauseScript.menuButton"] = Button(camera, "endLevelMenu/Down/Left/MainMenu", menuRoot, "initMainmenu", typeof(tk2dSprite));
    }

    static void RunValues()
    {
        // the new tutorial text blinks after it has faded in (TextUpdater stops once it is fully shown)
        grid.tutorialDecs.GetComponent<ColorBlick>().blickTime = 0.6f;
        // after a megapixel grows, the booster bar takes no pixels for 2 seconds (and none while the
        // tutorial's megapixel crashes: it holds lastBoost at 0)
        grid.boosterBar.boostTime = 2;
        // the popups wait hidden until the game slides them in
        grid.missionBG.gameObject.SetActive(false);
        grid.collectibleCollected.gameObject.SetActive(false);
    }
}

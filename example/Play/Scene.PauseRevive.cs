// Pause and revive in the scene: the pause screen (the end screen, PauseScript shows its continue and
// quit buttons in a pause) and the revive dialog, whose buttons and texts go with it.
using UnityEngine;

public static partial class Scene
{
    static void PauseRevive(Transform gridRoot, Transform camera)
    {
        Transform end = camera.FindChild("endLevelMenu");
        Button(end, "continueButton", gridRoot, "unpauseGame", typeof(tk2dSprite));
        Path(end, "continueButton/text", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = "CONTINUE";
        Button(end, "quitButton", gridRoot, "unpauseGameAndDie", typeof(tk2dSprite));
        Path(end, "quitButton/text", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = "QUIT";

        Transform revive = Path(gridRoot, "reviveDialog");
        Button(revive, "reviveButton", gridRoot, "reviveGo", typeof(tk2dSprite));
        Button(revive, "dieButton", gridRoot, "reviveDie", typeof(tk2dSprite));
        Path(revive, "dieButton/text", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = "DIE";
        foreach (string part in new[] { "reviveButton", "dieButton", "reviveCostTxt", "tokensInDialog", "revivesLeftText", "reviveBG" })
        {
            named[part] = Path(revive, part);
        }
    }
}

// The play field: GridManager's children found by path (the player with its hat, shield, aura and
// guns, the column highlighter, the trail, the intro monitor), its prefabs and its values.
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Builds the play field under root; Path creates each child with the components listed after
    /// it.
    /// </summary>
    static void Grid(Transform root)
    {
        Transform player = Path(root, "Player", typeof(tk2dSprite));
        Path(player, "Hat", typeof(tk2dSprite));
        // The shield carries an AplhaBlick as well as its sprite.
        Path(player, "shield", typeof(tk2dSprite), typeof(AplhaBlick));
        Transform aura = Path(player, "auraBG", typeof(tk2dSprite));
        // The four aura sides are children of auraBG, not of the player.
        foreach (string side in new[] { "auraDown", "auraTop", "auraRight", "auraLeft" })
        {
            Path(aura, side, typeof(tk2dSprite));
        }
        Path(player, "pistolLeft", typeof(tk2dSprite));
        Path(player, "pistolRight", typeof(tk2dSprite));
        Path(root, "Collum", typeof(tk2dSprite));
        // Makes trail1 through trail4, four in all.
        for (int i = 1; i <= 4; i++)
        {
            Path(root, "trail" + i, typeof(tk2dSprite));
        }
        // These three parts under descBG are stored in named under the same keys that the extras
        // lines below give their components.
        named["tutorialDecs"] = Path(root, "descBG/tutorialDecs");
        named["tutorialChackersCheck"] = Path(root, "descBG/checked");
        named["tutorialChackersUncheck"] = Path(root, "descBG/unchecked");
        Transform monitor = Path(root, "Monitor", typeof(TransformXMove), typeof(tk2dSprite));
        Path(monitor, "screen", typeof(tk2dSprite));

        // All three buttons send their messages to root itself.
        Button(root, "skipButton", root, "skipTouched", typeof(tk2dSprite));
        Button(root, "goButton", root, "startAfterTutorial", typeof(TransformXMove), typeof(tk2dSprite));
        Button(root, "pauseButton", root, "pauseGame", typeof(tk2dSprite));

        // Each call stores a prefab in prefabs under its key; GridValues reads the coin prefab
        // back, so Grid has to run before GridValues.
        Prefab("GridManager.prefab", "Box", typeof(BoxScript), typeof(tk2dSprite));
        Prefab("GridManager.PlayerPielPrefab", "PlayerPixel", typeof(PlayerPixel), typeof(tk2dSprite));
        Prefab("GridManager.ColorAnimPrefab", "ColorAnim", typeof(tk2dAnimatedSprite));
        Prefab("GridManager.coinPrefab", "Coin", typeof(spriteMoveControl), typeof(tk2dAnimatedSprite), typeof(AudioSource));
        Prefab("GridManager.crashPrefab", "Crash", typeof(CrashScript), typeof(tk2dSprite), typeof(AudioSource));
        Prefab("GridManager.crashAnimPrefab", "CrashAnim", typeof(tk2dAnimatedSprite));
        Prefab("GridManager.speedTraliPrefab", "SpeedTrail", typeof(SpeedTralAnim));
        extras["reviveButton"] = new[] { typeof(DownCounter) };
        extras["reviveDialogtext"] = new[] { typeof(TextShowScaler) };
        extras["reviveToBeatText"] = new[] { typeof(TransformXMove) };
        extras["revivesLeftText"] = new[] { typeof(TransformYMove) };
        extras["leftButton"] = new[] { typeof(tk2dSprite) };
        extras["rightButton"] = new[] { typeof(tk2dSprite) };
        extras["highScoreLeftArrow"] = new[] { typeof(tk2dSprite) };
        extras["highScoreRightArrow"] = new[] { typeof(tk2dSprite) };
        extras["tutorialDecs"] = new[] { typeof(TextUpdater) };
        extras["tutorialChackersCheck"] = new[] { typeof(tk2dSprite), typeof(Scaler) };
        extras["tutorialChackersUncheck"] = new[] { typeof(tk2dSprite) };
        extras["tutorialCollumLeft"] = new[] { typeof(ColorBlick) };
        extras["tutorialCollumRight"] = new[] { typeof(ColorBlick) };
        extras["backGround"] = new[] { typeof(tk2dSprite) };
        extras["coinIco"] = new[] { typeof(tk2dSprite) };
        extras["pauseSprite"] = new[] { typeof(tk2dSprite) };
        lengths["slowDownBG"] = 3;
        // Both tutorial checker lists get four entries.
        lengths["tutorialChackersUncheck"] = 4;
        lengths["tutorialChackersCheck"] = 4;
    }

    /// <summary>
    /// Sets the grid's values after the scene is built; it needs the coin prefab that Grid made.
    /// </summary>
    static void GridValues()
    {
        grid.lines = 100;
        grid.stepSize = 20;
        grid.fallTime = 0.05f;
        grid.minFallTime = 0.01f;
        // Three entries each, paired by index: entry 0 gives a move time between 0.1 and 0.3 s,
        // entry 2 between 0.05 and 0.15 s.
        grid.minMoveTimes = new float[] { 0.1f, 0.07f, 0.05f };
        grid.maxMoveTimes = new float[] { 0.3f, 0.2f, 0.15f };
        grid.lineForObstacle = 90;
        grid.diePixels = 50;
        grid.dieDellay = 1f;
        grid.waited = 90000;
        grid.allowStart = true;
        grid.speedMult = 5;
        grid.afterPauseTime = 1.5f;
        grid.timeToMoveForExcelent = 0.5f;
        prefabs["GridManager.coinPrefab"].GetComponent<spriteMoveControl>().speed = 1500;   // a taken coin's flight to the coin counter
        grid.descBG.allowDeactive = false;   // the tutorial's text panel stays after it slid in
        grid.tutorialDecs.GetComponent<TextUpdater>().crossFace = true;   // its text fades to the next one
        // what the scene holds inactive until the game shows it
        foreach (Component c in new Component[] { grid.goButton, grid.skipButton.transform, grid.pauseButton.transform, grid.reviveDialog })
        {
            // Once hidden, these are not listed by Host.Buttons, and tapping one returns the
            // inactive message until the game shows it.
            c.gameObject.SetActive(false);
        }
    }
}

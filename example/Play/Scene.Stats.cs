// StatsManager's part of the scene: the texts and counters of the play field and the end screen.
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Only creates objects and fills named, lengths and extras. The fields that read them are
    /// filled when Build wires the scene.
    /// </summary>
    static void Stats(Transform hud, Transform camera)
    {
        // GridManager's top field gets the hud root; the qualified key limits this to that owner.
        named["GridManager.top"] = hud;
        named["highScoreInMainMenu"] = named["hihgScoreText"] = Path(camera, "mainMenu/highScore");
        // lengths gives allCoinsInMenus five elements. Elements 0 and 1 resolve here, while
        // allCoinsInMenus2 to 4 have no entry of their own and fall back to Make's search from the
        // owner's object.
        named["allCoinsInMenus0"] = Path(camera, "mainMenu/coins");
        named["allCoinsInMenus1"] = Path(camera, "endLevelMenu/coins");
        foreach (string field in new[] { "allCoins", "maxColoredPix", "missionAnimBG", "missionLevelBoosterbar", "missionLevelProgress", "prewMissionLevel",
            "aktualMissionLevel", "nextMissionLevel", "rewardMissionLevel", "doubleIco", "Filler", "distanceCoinInEndMenu", "distanceCoinText", "distanceMesh",
            "pixelMesh", "paintedPixelsTextInEndscreen", "tokensIcoEndscreen", "tokensNumEndscreen", "tokenDistance", "missionsTextButton", "topBG", "downBG",
            "underlineMissionsLeaderboards", "leaderboardReset", "coinBestLabel", "fallBestLabel", "gamecenterText", "promoBox" })
        {
            // These are bare-name keys, so a field with this name on any script resolves to the
            // end screen's object.
            named[field] = Path(camera, "endLevelMenu/" + field);
        }
        // The target passed is the promo box's own object, the one named just above.
        Button(camera, "endLevelMenu/promoBox", named["promoBox"], "click");
        named["gainCoin"] = Path(camera, "endLevelMenu/gain/gainCoin");
        Path(camera, "endLevelMenu/gain", typeof(TransformXMove));
        Path(camera, "endLevelMenu/gain/gainCoin/CoinDoubler", typeof(blickShower));
        named["pixelWallButtonLabel"] = Path(camera, "endLevelMenu/pixelWallButton/label");
        Path(camera, "endLevelMenu/distanceCoinText/doubleIco");
        Path(camera, "endLevelMenu/rewardMissionLevel/coin", typeof(tk2dSprite));
        Button(camera, "endLevelMenu/missionAnimBG", stats.transform, "showLeaderboard");   // tapped, the mission level's panel gives way to the board
        foreach (string level in new[] { "prewMissionLevel", "aktualMissionLevel", "nextMissionLevel", "rewardMissionLevel" })
        {
            Path(camera, "endLevelMenu/" + level, typeof(TextUpdater)).GetComponent<TextUpdater>().crossFace = true;   // a new level's text fades in and stays
        }
        foreach (string field in new[] { "highScoreCaptin", "highScoreBest", "highScoreInHighScoreMenu" })
        {
            named[field] = Path(camera, "highScoreMenu/" + field);
        }
        // When Make builds the field of that name, the named object also gets an AplhaBlick.
        extras["highScoreInHighScoreMenu"] = new[] { typeof(AplhaBlick) };
        // Each key serves both Wire, for a component of that type, and Make, for a field of that
        // name.
        extras["MissionBooster"] = new[] { typeof(tk2dSprite) };
        extras["Booster"] = new[] { typeof(MeshFilter), typeof(MeshRenderer) };
        foreach (string arrow in new[] { "highScoreLeftArrow/leftArrow1", "highScoreLeftArrow/leftArrow2", "highScoreRightArrow/rightArrow1", "highScoreRightArrow/rightArrow2" })
        {
            Path(camera, "highScoreMenu/" + arrow, typeof(tk2dSprite));
        }
        named["highScoreLeftArrow"] = Path(camera, "highScoreMenu/highScoreLeftArrow");
        named["highScoreRightArrow"] = Path(camera, "highScoreMenu/highScoreRightArrow");
        Transform board = Path(camera, "endLevelMenu/leaderbordsBG");
        Main(board, typeof(FacebookLeaderboards), typeof(TransformXMove));
        // This is set before wiring, and Wire fills only null fields, so the reference is kept.
        stats.leaderbordsBG = board.GetComponent<TransformXMove>();
        // The three rows below are named the way Wire names the elements, so Below finds them
        // under the board: element 1 resolves to LeaderBoarsBgs1.
        lengths["FacebookLeaderboards.LeaderBoarsBgs"] = 3;
        for (int i = 0; i < 3; i++)
        {
            Transform row = Path(board, "LeaderBoarsBgs" + i, typeof(tk2dSprite));
            Path(row, "name", typeof(tk2dTextMesh));
            Path(row, "score", typeof(tk2dTextMesh));
            Path(row, "order", typeof(tk2dTextMesh));
            Path(row, "left", typeof(tk2dSprite));
            Path(row, "share/text", typeof(tk2dTextMesh));
            Path(row, "share", typeof(tk2dButton), typeof(tk2dSlicedSprite));
            Path(row, "photo", typeof(MeshFilter), typeof(MeshRenderer));
        }
        lengths["allCoinsInMenus"] = 5;
        // There are six shop labels and counters. Indexes 0 and 5 are the main menu's and the end
        // screen's, and 1 to 4 are the shop buttons named in ShopItems.
        lengths["shopLabel"] = 6;
        lengths["shopAvaliableToBuy"] = 6;
        extras["texNumtUpdater"] = new[] { typeof(tk2dTextMesh), typeof(AudioSource) };
        extras["ObjectLabelInfo"] = new[] { typeof(tk2dTextMesh) };
        // SpriteScaler gets two sprite elements, each with a MeshRenderer.
        lengths["SpriteScaler.sprite"] = 2;
        extras["SpriteScaler.sprite"] = new[] { typeof(MeshRenderer) };
        extras["TextUpdater"] = new[] { typeof(tk2dTextMesh), typeof(ColorBlick) };
        // Every TextUpdater, including the four mission level texts, gets a texts array of two
        // elements.
        lengths["TextUpdater.texts"] = 2;
        extras["colPixelUpdater"] = new[] { typeof(Scaler) };
        extras["distanceText"] = new[] { typeof(tk2dTextMesh) };
        extras["coinsText"] = new[] { typeof(tk2dTextMesh) };
        extras["topBG"] = new[] { typeof(tk2dSprite) };
        extras["downBG"] = new[] { typeof(tk2dSprite) };
        extras["gamecenterText"] = new[] { typeof(tk2dTextMesh) };
    }
}

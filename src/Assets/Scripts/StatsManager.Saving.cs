/*
 * Resets every player stat and unlock to starting values once a dialog is confirmed, and writes
 * all of them into DataSaver under their keys. The writes can run straight through, or through a
 * coroutine that spreads writing, encrypting, hashing and storing over many frames before the data
 * reaches PlayerPrefs. The rest drives the mission screens. It has the skip-mission dialogs and
 * the switch between the mission and leaderboard views, handled through the shared
 * stopMissionCorutine flag. It also has the mission-level bar, where the animated count
 * prewMissionCount trails finishedMissions and aLevel indexes missionLevelsLimits and
 * missionlsLevelRewards.
 */
using System.Globalization;
using AssemblyCSharp;
using System;
using UnityEngine;
using System.Collections.Generic;

public partial class StatsManager : MonoBehaviour
{
    /// <summary>
    /// Passed to dialog.initDialog by resetStats as the confirm callback; answ and code are not
    /// read here. It zeroes stats, puts shop items back to their allowFromStart state, resets
    /// colors, missions and bonuses, refreshes menu labels, and finally saves with an immediate
    /// flush.
    /// </summary>
    public void resetStartConfirmed(int answ, string code)
    {

        firstRun = true;
        menuManager.lastDeathChange = -1;
        
        highPixelScore = 0;
        deathCounter = 0;
        finishedMissions = 0;

        bestCoinInOneFall = 0;
        bestDistanceInOneFall = 0;

        allColoretPixels = 0;

              
        bestmegapixelsInOneFall = 0;
        bestColoredObjectsInOneFall = 0;
        bestWhitePixelsInOneFall = 0;
        whitePixelsGain = 0;
        maxStepsWithoutColoredpixels = 0;
        maxStepsWithoutCollectCoinAll = 0;
        missionsSkiped = 0;
        playAllTime = 0f;
        maxPlayTime = 0f;
        bestPainObjectByCrash = 0;
        fallStepsAll = 0;
        coinsInAllRuns = 0;
        megapixelAtAll = 0;
        coloredObjectAll = 0;
        allPaintPixelsByCrash = 0;
        bestPaintPixelsByCrash = 0;
        allGainedCoins = 0;
        deathsFromBoughtShape = 0;
        missionGeneratedFromBougtBigShape = 0;
        missionGeneratedFromBougtShape = 0;
        highWeekPixel = 0;
        // The weekly best restarts from the moment of the reset, in UTC.
        highWeekPixelTime = DateTime.UtcNow;
        // The last-10-falls arrays use -1 to mark a slot with no fall yet, which is different from
        // a fall that scored 0; each array needs at least 10 entries.
        for (int i = 0; i < 10; i++)
        {
            coinGainedInLast10Falls[i] = -1;
            fallStepsInLast10Falls[i] = -1;
            shapesPaintedInLast10Falls[i] = -1;
            whitePixelsInLast10Falls[i] = -1;
            startSizesInLast10Falls[i] = -1;
        }
        fallsWithoutMegapixels = 0;
        deathsFromLastBoughtHat = 0;
        deathsFromColorBought = 0;
        // The start size goes back to 1, not 0, matching startSizeSee below where only index 0
        // stays marked as seen.
        maxStartSize = 1;
        for (int a = 0; a < fallsWithoutBuyAvalibleBonus.Length; a++)
        {
            fallsWithoutBuyAvalibleBonus[a] = 0;
        }
        sensitivityDialogShowed = false;
        menuManager.sizeSelectMenu.GetComponent<startPlayMenu>().previous = 1;
        menuManager.collectibleMenu.GetComponent<CollectibleMenu>().resetSave();
        // Rebuilds both main-menu score texts from the scores just zeroed, and display(0) shows
        // the all-time one.
        highScoreInMainMenu.texts[0] = string.Format(Language.Get("BEST_ALL_TIME"), new object[] { highPixelScore });
        highScoreInMainMenu.texts[1] = string.Format(Language.Get("BEST_THIS_WEEK"), new object[] { highWeekPixel });
        highScoreInMainMenu.display(0);
        if (anyConnectedToFB && MenuManager.TermsOK)
        {
            highScoreInMainMenu.startBlick(false);
        }
        // coins is not changed in this method, so the labels show the balance the player already
        // has.
        for (int i = 0; i < allCoinsInMenus.Length; i++)
        {
            allCoinsInMenus[i].text = coins.ToString();
            allCoinsInMenus[i].Commit();
        }
        // Items flagged allowFromStart come back both bought and equipped, and all others lose
        // both; seen state and the colored and crashed counters are cleared for every item.
        for (int i = 0; i < gridObjectGenerator.gridObjects.Count; i++)
        {
            gridObjectGenerator.gridObjects[i].bought = gridObjectGenerator.gridObjects[i].allowFromStart;
            gridObjectGenerator.gridObjects[i].equiped = gridObjectGenerator.gridObjects[i].allowFromStart;
            gridObjectGenerator.gridObjects[i].isSee = false;
            gridObjectGenerator.gridObjects[i].colored = 0;
            gridObjectGenerator.gridObjects[i].crashed = 0;
        }

        gridObjectGenerator.myShapes.Clear();
        hats.resetBought();
        for (int i = 0; i < coloredPixelsByColorSchema.Length; i++)
        {
            coloredPixelsByColorSchema[i] = 0;
        }
        for (int i = 0; i < PixelWallMenu.hatsIdWhenWallCompleted.Length; i++)
        {
            PixelWallMenu.hatsIdWhenWallCompleted[i] = -1;
            PixelWallMenu.colorIdWhenWallCompleted[i] = -1;
        }

        wallpaperMenu.resetProgres();

        menuManager.pixelWallsMenu.GetComponent<PixelWallSelect>().reset();

        showTutorial = false;
        megapixelDialogShowed = 0;

        // ColorManager.reset runs first, so oldColorSchema holds the post-reset scheme;
        // switchBgColor may then change aktual, and the music check compares the two.
        ColorManager.reset();
        int oldColorSchema = ColorManager.aktual;
        menuManager.gameManager.switchBgColor();

        // Menu music is restarted only when music is on and the old and new schemes map to
        // different reindexing entries, so a scheme change that keeps the same track doesn't cut
        // the music.
        if (musicSet == 1 && audioPlay.reindexing[oldColorSchema] != audioPlay.reindexing[ColorManager.aktual])
        {
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = audioPlay.getMenuMusic();
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().Play();
        }

        // A new mission is generated first, and only then are the mission texts refreshed from it.
        missionManager.newMission(-1, true);
        missionManager.actualizeMissionTexts(-1, true);
        // A bonus whose cost at column 0 is zero counts as free and is unlocked and marked seen;
        // all others are locked. For example, costs[2,0] = 0 gives allowedBonuses[2] = 1. This
        // needs costs and isSeeBonuses to cover every index of allowedBonuses.
        for (int i = 0; i < gridObjectGenerator.allowedBonuses.Length; i++)
        {
            int value = BonusItem.costs[i, 0] == 0 ? 1 : 0;
            gridObjectGenerator.allowedBonuses[i] = value;
            gridObjectGenerator.isSeeBonuses[i] = value;
        }

        // The value is stored as is and written by savePrefs under "SeeMenuTutorial".
        menuManager.isSeeMenuTutorial = 2013265793;

        menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().clear(false);
        menuManager.menuHolder.hide();
        for (int i = 0; i < startSizeSee.Length; i++)
        {
            startSizeSee[i] = (i == 0);
        }
        starSizeDisplayed = false;
        allMegagems = 0;
        // savePrefs() defaults to an immediate DataSaver.Save(true), so the reset is persisted
        // before the shop counter is refreshed.
        savePrefs();
        updateShopCounter();
    }


    /// <summary>
    /// whitePixelsGain grows only while showTutorial is true, but the per-fall count always grows.
    /// With hat 13 equipped, each call adds one coin whatever num is; for example num = 3 adds 3
    /// white pixels to the fall and 1 coin.
    /// </summary>
    public void takeWhitePixel(int num = 1)
    {
        if (showTutorial)
            whitePixelsGain += num;
        whitePixelsInOneFall += num;
        if (hats.equiped == 13)
        {
            addCoin(1);
        }

    }

    public void resetStats()
    {
        // Nothing is reset here; resetStartConfirmed is passed as the dialog callback.
        dialog.initDialog(Language.Get("RESET_TUTORIAL_DIALOG"), Language.Get("YES"), Language.Get("NO"), resetStartConfirmed);
    }

    public void startSaceCorutine()
    {
        StartCoroutine(saveCorutine());
    }



    /// <summary>
    /// Each step uses the result of the one before, so the order can't change: values are written
    /// without flushing, serialized, encrypted, hashed, stored, and then flushed. The end-of-frame
    /// waits between steps split the work so no single frame carries all of it.
    /// </summary>
    public System.Collections.IEnumerator saveCorutine()
    {

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // With false, savePrefs only sets values and leaves the flush to the DataSaver.Save(false)
        // call below, which returns the serialized text.
        savePrefs(false);

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        string st = DataSaver.Save(false);

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        string encrypred = DataSaver.encrypt(st);

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // The hash is computed over the encrypted text, not the plain one, so whatever reads it
        // must hash the stored string as is.
        string hash = DataSaver.genHash(encrypred);

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // Hash and data go under two separate PlayerPrefs keys, and neither reaches disk until
        // PlayerPrefs.Save runs.
        PlayerPrefs.SetString("allDataHash", hash);

        yield return new WaitForEndOfFrame();
        PlayerPrefs.SetString("allDataToSave", encrypred);

        yield return new WaitForEndOfFrame();
        PlayerPrefs.Save();

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        // Trophies are updated only after the data has been flushed.
        trophymanager.updateTrophies();
    }

    /// <summary>
    /// Copies each persisted field into DataSaver under its key, storing booleans as 1 or 0 and
    /// dates as culture-formatted strings. With saveImediatly false nothing is flushed, which lets
    /// saveCorutine do the serializing itself.
    /// </summary>
    public void savePrefs(bool saveImediatly = true)
    {
        DataSaver.SetInt(bonusHatDialogShowKey, bonusHatDialogShowDeath);
        DataSaver.SetInt("deathModToShowBonusHatDialogb", lastDeathBonusShow);
        DataSaver.SetInt("deathModToShowBonusHatDialogh", lastDeathHatShow);
        DataSaver.SetString(coinDoublerCostKey, coinDoublerCost);
        DataSaver.SetString(coinDoublerCurrencyCodeKey, coinDoublerCurrencyCode);
        DataSaver.SetString(shapeCreatorCostKey, shapeCreatorCost);
        DataSaver.SetString(shapeCreatorCurrencyCodeKey, shapeCreatorCurrencyCode);
        DataSaver.SetInt("socialNotificationKey", menuManager.socialNotification == true ? 1 : 0);
        DataSaver.SetString(lastWeekEndKey, lastWeekEnd.ToString());
        DataSaver.SetInt(firstWeekPosKey, firstWeekPos);

        // Every date written below is formatted with this one fixed culture, so the stored text
        // doesn't follow the device culture; any reader must parse with the same culture.
        System.Globalization.CultureInfo savedDateCulture = new System.Globalization.CultureInfo("it-IT");
        
        // Missions are saved by missionManager itself; only the call order here ties them to this
        // save.
        missionManager.saveMissions();
        
        

        DataSaver.SetInt(maxPaintPixels, highPixelScore);

        DataSaver.SetInt(highWeekPixelkey, highWeekPixel);
        DataSaver.SetString(highWeekPixelTimekey, highWeekPixelTime.ToString(savedDateCulture));
        DataSaver.SetString(lastRateDialogTimeKey, lastRateDialogTime.ToString(savedDateCulture));

        DataSaver.SetString(lastGlobalwallSeeKey, lastGlobalwallSee.ToString(savedDateCulture));
        DataSaver.SetInt(lastPosInLeaderboardKey, lastPosInLeaderboard);
        // Stores the moment of the next leaderboard reset, not its start: when = 12:00 with
        // resetAfter = 3600 stores 13:00.
        DataSaver.SetString(resetTimeKey, leaderbordsBG.GetComponent<FacebookLeaderboards>().when.AddSeconds(leaderbordsBG.GetComponent<FacebookLeaderboards>().resetAfter).ToString(savedDateCulture));
        DataSaver.SetInt("tierSeeIiGlobalwall", leaderbordsBG.GetComponent<FacebookLeaderboards>().tierSee);
        
        DataSaver.SetInt(coinsKey, coins);
        DataSaver.SetInt(coinsInAllRunsKey, coinsInAllRuns);
        DataSaver.SetInt(deathCounterKey, deathCounter);

        DataSaver.SetInt(finishedMissionKey, finishedMissions);
        DataSaver.SetInt(bestCoinKey, bestCoinInOneFall);
        DataSaver.SetInt(bestDistanceKey, bestDistanceInOneFall);

        DataSaver.SetInt(allPixelsKey, allColoretPixels);
        
        
        DataSaver.SetInt(optionSensitivityKey, sensitivitySet);
        DataSaver.SetInt(bestObjectKey, bestColoredObjectsInOneFall);
        DataSaver.SetInt(bestMegapixelKey, bestmegapixelsInOneFall);
        DataSaver.SetInt(whitePixelFallKey, bestWhitePixelsInOneFall);
        DataSaver.SetInt(whitePixelAllKey, whitePixelsGain);
        DataSaver.SetInt(skipedMissionsKey, missionsSkiped);
        DataSaver.SetInt(bestPainObjectByCrashKey, bestPainObjectByCrash);
        DataSaver.SetInt(stepsWithoutColoredPixelsKey, maxStepsWithoutColoredpixels);
        DataSaver.SetInt(showTutorialKey, showTutorial == true ? 1 : 0);
        DataSaver.SetInt(allStepsKey, fallStepsAll);
        DataSaver.SetFloat(playAllTimeKey, playAllTime);
        DataSaver.SetFloat(playMaxTimeKey, maxPlayTime);
        
        DataSaver.SetInt(sfxKey, sfxSet);
        DataSaver.SetInt(musicKey, musicSet);
        DataSaver.SetInt(controlSetKey, controlSet == true ? 1 : 0);
        DataSaver.SetInt(firstRunKey, firstRun == true ? 1 : 0);
        DataSaver.SetInt(coinsBoughtKey, boughtCoins);
        DataSaver.SetInt(coloredObjectAllKey, coloredObjectAll);
        DataSaver.SetInt(allPaintPixelsByCrashKey, allPaintPixelsByCrash);
        DataSaver.SetInt(bestPaintPixelsByCrashKey, bestPaintPixelsByCrash);
        DataSaver.SetInt(stepsWithoutCollectCoinKey, maxStepsWithoutCollectCoinAll);

        DataSaver.SetInt(sensitivityDialogShowedKey, sensitivityDialogShowed ? 1 : 0);
        DataSaver.SetInt(megapixelDialoShowedKey, megapixelDialogShowed);
        DataSaver.SetInt(megapixelAllKey, megapixelAtAll);
        DataSaver.SetInt(coinsGainedKey, allGainedCoins);
        DataSaver.SetInt(coinMultiplierKey, gainCoinMultiplier);
        DataSaver.SetInt(noOfferBuyKye, buyNoOffer ? 1 : 0);
        DataSaver.SetInt(deathsFromBoughtShapeKey, deathsFromBoughtShape);
        DataSaver.SetInt(missionsFromBoughtShapeKey, missionGeneratedFromBougtShape);
        DataSaver.SetInt(missionsFromBoughtBigShapeKey, missionGeneratedFromBougtBigShape);
        DataSaver.SetInt(megaTokenKey, megaTokens);
        DataSaver.SetInt(lastMegatokenGainedKey, lastMegatokenGained);
        // Indexed keys are built as prefix plus index, giving ten keys per array such as the coin
        // prefix followed by 0 through 9.
        for (int i = 0; i < 10; i++)
        {
            DataSaver.SetInt(coniInLast10FallKey + i, coinGainedInLast10Falls[i]);
            DataSaver.SetInt(fallStepsLast10FallKey + i, fallStepsInLast10Falls[i]);
            DataSaver.SetInt(shapesPaintedInLast10FallKey + i, shapesPaintedInLast10Falls[i]);
            DataSaver.SetInt(whitePixelsInLast10FallKey + i, whitePixelsInLast10Falls[i]);
            DataSaver.SetInt(startSizesInLast10FallKey + i, startSizesInLast10Falls[i]);
        }
        DataSaver.SetInt(fallsWitoutMegapixesKey, fallsWithoutMegapixels);
        DataSaver.SetInt(deathsFromBoughtHayKey, deathsFromLastBoughtHat);
        DataSaver.SetInt(deathsFromColorBoughtKey, deathsFromColorBought);
        DataSaver.SetInt(maxStartSizeKey, maxStartSize);
        for (int j = 0; j < fallsWithoutBuyAvalibleBonus.Length; j++)
        {
            DataSaver.SetInt(fallsWithoutBonusBoughtKey + j, fallsWithoutBuyAvalibleBonus[j]);
        }
        // The count of own shapes is stored under the bare ownObjects key, so a reader knows how
        // many indexed entries, ownObjects plus 0 up to count minus 1, to read back.
        DataSaver.SetInt(ownObjects, gridObjectGenerator.myShapes.Count);
        for (int i = 0; i < gridObjectGenerator.myShapes.Count; i++)
        {
            gridObjectGenerator.myShapes[i].save(ownObjects + i);
        }

        // Keys use the prefix plus the object's name, so entries follow names and not list
        // positions: reordering gridObjects keeps saved data matched, while renaming an object
        // leaves its old data under the old key.
        for (int i = 0; i < gridObjectGenerator.gridObjects.Count; i++)
        {
            DataSaver.SetInt(gridObjectBoughtKey + gridObjectGenerator.gridObjects[i].name, gridObjectGenerator.gridObjects[i].bought == true ? 1 : 0);
            DataSaver.SetInt(gridObjectEquipKey + gridObjectGenerator.gridObjects[i].name, gridObjectGenerator.gridObjects[i].equiped == true ? 1 : 0);
            DataSaver.SetInt(gridObjectSeeKey + gridObjectGenerator.gridObjects[i].name, gridObjectGenerator.gridObjects[i].isSee == true ? 1 : 0);
            DataSaver.SetInt(gridObjectColoredKey + gridObjectGenerator.gridObjects[i].name, gridObjectGenerator.gridObjects[i].colored);
            DataSaver.SetInt(gridObjectCrashKey + gridObjectGenerator.gridObjects[i].name, gridObjectGenerator.gridObjects[i].crashed);
            DataSaver.SetString(gridObjectDiscount + gridObjectGenerator.gridObjects[i].name, gridObjectGenerator.gridObjects[i].discountedTo.ToString(savedDateCulture));
        }

        // Each bonus stores two ints: the unlocked flag and the seen flag.
        for (int i = 0; i < gridObjectGenerator.allowedBonuses.Length; i++)
        {
            DataSaver.SetInt(boughtBonussesKey + i, gridObjectGenerator.allowedBonuses[i]);
            DataSaver.SetInt("BoughtBonussee" + i, gridObjectGenerator.isSeeBonuses[i]);
        }

        for (int i = 0; i < coloredPixelsByColorSchema.Length; i++)
        {
            DataSaver.SetInt(coloredPixelByColorSchemaKey + i, coloredPixelsByColorSchema[i]);
        }

        // Both arrays are read with the length of hatsIdWhenWallCompleted, so
        // colorIdWhenWallCompleted must be at least as long.
        for (int i = 0; i < PixelWallMenu.hatsIdWhenWallCompleted.Length; i++)
        {
            DataSaver.SetInt("HatsEquipedWhenPixelwallCompleted" + i, PixelWallMenu.hatsIdWhenWallCompleted[i]);
            DataSaver.SetInt("ColorSetWhenPixelwallCompleted" + i, PixelWallMenu.colorIdWhenWallCompleted[i]);
        }
        wallpaperMenu.save();
        ColorManager.saveColors(colorkey);
        menuManager.pixelWallsMenu.GetComponent<PixelWallSelect>().save();

        for (int i = 0; i < startSizeSee.Length; i++)
        {
            DataSaver.SetInt(startSizeSeeKey + i, startSizeSee[i] ? 1 : 0);
        }
        DataSaver.SetInt(starSizeDisplayedKey, starSizeDisplayed ? 1 : 0);

        
        // Receives the same fixed culture so its dates match the format used here.
        saveNosend(savedDateCulture);



        DataSaver.SetString(lastBFAddCoinsKey, lastFBAddCoins.ToString(savedDateCulture));
        DataSaver.SetInt(fbConnecKey, anyConnectedToFB ? 1 : 0);
        DataSaver.SetInt(allMegagemsKey, allMegagems);
        DataSaver.SetInt(boughtShapeCreatorKey, boughtShapeCreator ? 1 : 0);
        DataSaver.SetInt(boughtMegatokensKey, boughtMegatokens);
        DataSaver.SetInt(reviveKey, reviveCount);
        DataSaver.SetInt(usedMegatokenKey, megatokenUsed);
        DataSaver.SetInt(claimedCoinsKey, claimedCoins);
        DataSaver.SetInt(lvl5TearClaimedKey, lvl5TearClaimed);
        DataSaver.SetInt(skillmovesAllKey, skillmovesAll);
        DataSaver.SetInt("SeeMenuTutorial", menuManager.isSeeMenuTutorial);
        DataSaver.SetInt(versionSaveKey, versionInfo);
        DataSaver.SetInt("versionInformationsData", versionData);
        DataSaver.SetInt(migrationSaveKey, acceptedMigration ? 1 : 0);
        
        // Only an immediate save flushes here; saveCorutine passes false and flushes on its own.
        if (saveImediatly)
            DataSaver.Save(true);
    }


    public void finishMission()
    {
        finishedMissions++;
    }
    public void skipAllTutorialMissionDialog()
    {
        // While the first mission holder is still updating, no dialog is opened.
        if (missionManager.missionHolder[0].updating == true)
            return;
        dialog.initDialog(Language.Get("SKIP_TUTORIAL_MISSIONS_DIALOG"), Language.Get("YES!"), Language.Get("NOPE"), missionManager.skipAllTutorialMissions);

    }

    /// <summary>
    /// Does nothing for an empty mission slot. Both dialogs pass the slot index and the skip cost
    /// to their callbacks: an affordable skip offers skipMission, otherwise the player is offered a
    /// coin purchase.
    /// </summary>
    public void showSkipMissionDialog(int index)
    {
        if (missionManager.mission[index] == null)
            return;

        if (coins >= missionManager.mission[index].skipCost())
        {
            dialog.initDialog(Language.Get("DIALOG_SKIPMISSION"), Language.Get("YES!"), Language.Get("NOPE"), missionManager.skipMission, index, "",missionManager.notSkipMission,index,"",missionManager.mission[index].skipCost());
            dialog.textMove(140);
        }
        else
        {
            dialog.initDialog(Language.Get("DIALOG_NOCOINS_SKIPMISSION"), Language.Get("BUY_COINS"), Language.Get("OK"), missionManager.buyCoinSkipMission, index, "", missionManager.notSkipMission, index, "", missionManager.mission[index].skipCost());
            dialog.textMove(130f);
        }
        // Shifts the background along z by minus its local z minus 3.2; with no rotation or parent
        // scaling this puts it at local z = -3.2, for example z = 1 moves by -4.2.
        missionManager.missionHolder[index].bg.transform.Translate(0, 0, -missionManager.missionHolder[index].bg.transform.localPosition.z - 3.2f);
    }

    public void showMissions()
    {
        // Setting this flag ends the loop in missionCoroutine.
        stopMissionCorutine = true;

        if (menuManager.activeMenu == MenuManager.menus.endGameMenu)
        {
            missionManager.stopMissionsUpdating(true);
            for (int i = 0; i < missionManager.missionHolder.Length; i++)
            {
                // Slide-ins are staggered by 0.1 s per holder: holders 0, 1 and 2 start at 0.05,
                // 0.15 and 0.25 s.
                missionManager.missionHolder[i].bg.startDelay = 0.05f + 0.1f * i;
                missionManager.missionHolder[i].bg.reset();
                missionManager.missionHolder[i].bg.start();
            }

            if (missionManager.tutorialMissionHint.gameObject.activeSelf)
            {
                // The hint starts with the first holder so the two move together.
                missionManager.tutorialMissionHint.GetComponent<TransformXMove>().startDelay = missionManager.missionHolder[0].bg.startDelay;

                missionManager.tutorialMissionHint.GetComponent<TransformXMove>().reset();
                missionManager.tutorialMissionHint.GetComponent<TransformXMove>().start();
            }
        }

        changeButtonsMissionsLeaderboards(true);
    }

    /// <summary>
    /// Waits frame by frame until showMissions sets the flag or stopMissionsUpdating() returns
    /// true, and does nothing else.
    /// </summary>
    public System.Collections.IEnumerator missionCoroutine()
    {
        while (!stopMissionCorutine && !missionManager.stopMissionsUpdating())
        {
            yield return new WaitForEndOfFrame();
        }
    }
    public void showLeaderboard()
    {
        distanceCoinInEndMenu.enabled = true;
        // Clearing the flag before StartCoroutine below is needed, or the loop in missionCoroutine
        // would exit at once.
        stopMissionCorutine = false;
       
        missionManager.clearFlayCoins();

        for (int i = 0; i < missionManager.missionHolder.Length; i++)
        {
            // Clears both movement flags so no mission background keeps sliding while the
            // leaderboard is shown.
            missionManager.missionHolder[i].bg.moveOut = missionManager.missionHolder[i].bg.moveIn = false;

        }


        missionManager.tutorialMissionHint.GetComponent<TransformXMove>().moveOut = missionManager.tutorialMissionHint.GetComponent<TransformXMove>().moveIn = false;

        StartCoroutine(missionCoroutine());




        menuManager.pause.gameObject.SetActive(false);


        changeButtonsMissionsLeaderboards(false);

        leaderbordsBG.GetComponent<FacebookLeaderboards>().isShowed = true;

        missionAnimBG.gameObject.SetActive(false);
        Filler.started = true;
    }
    /// <summary>
    /// Places the first child 15 units to the left of the reward text's line width; it is set as
    /// the text updater's changeTxtCallback in addMissionAnimBG.
    /// </summary>
    public void setAlign()
    {
        rewardMissionLevel.transform.GetChild(0).localPosition = new Vector3(-15 - rewardMissionLevel.myLineWidth, 0, 0);
    }
    public void hideMissionAnim()
    {
        // Pays the current level reward when the real finished count is ahead of the animated
        // count and already reaches the current limit; the aLevel bound is checked first so the
        // array reads stay in range. For example, limit 10, animated 8 and finished 10 pays out.
        if (finishedMissions > prewMissionCount && aLevel < missionLevelsLimits.Length && finishedMissions >= missionLevelsLimits[aLevel])
        {
            addCoin(missionlsLevelRewards[aLevel] * gainCoinMultiplier,false);

        }
    }

    public void missionsCoinAndParticles(int numCoins, float delay)
    {

        // Without the mission animation background active, no coins or particles are spawned.
        if (!missionAnimBG.gameObject.activeSelf)
            return;

        Vector3 pos = rewardMissionLevel.transform.GetChild(0).position;
        // The Count > 1 test leaves at least one entry in the pool. Coin delays spread over 1.25 s
        // after delay, so 10 coins start 0.125 s apart.
        for (int i = 0; i < numCoins && GridManager.crashPool.Count > 1; i++)
        {
            CrashScript cc = GridManager.crashPool.Pop();
            cc.startMoveCoin(pos.x, pos.y, -9.5f, missionManager.icoCoins.position.x, missionManager.icoCoins.position.y, 0.5f, i * (1.25f / numCoins) + delay);
            cc.transform.parent = missionManager.icoCoins;
            // The test doesn't depend on i, so either every coin plays the sound or none does;
            // numCoins % 2 < 1 holds for even counts.
            if (sfxSet == 1 && (numCoins < missionUnlockCost || numCoins % 2 < 1))
            {
                cc.GetComponent<AudioSource>().clip = audioPlay.coinGain;
                cc.GetComponent<AudioSource>().PlayDelayed(0.5f + i * (1.25f / numCoins));
            }

            // Coins are tracked in coinInScene and parented to the coin icon.
            missionManager.coinInScene.Push(cc);

        }

        if (gainCoinMultiplier > 1)
        {
            doubleIco.transform.position = rewardMissionLevel.transform.position + new Vector3(25, 0, -0.1f);
            doubleIco.show();

        }

        pos = missionLevelBoosterbar.transform.parent.position;
        // Up to 75 burst particles at the bar's parent, each delayed by a random 0 to 0.299 s plus
        // delay; unlike the coin loop, this one may empty the pool.
        for (int i = 0; i < 75 && GridManager.crashPool.Count > 0; i++)
        {
            CrashScript cc = GridManager.crashPool.Pop();
            cc.startCrash(pos.x, pos.y, pos.z - 0.2f, true, UnityEngine.Random.Range(0, 300) / 1000f + delay, false, 1, 10);
        }      
    }

    /// <summary>
    /// Adds num to the animated mission count. Below the current limit, it fills the bar with the
    /// fraction of the level done: with limits [5, 12], aLevel 1 and a count going from 7 to 9, the
    /// fill is (9 - 5) / (12 - 5) ≈ 0.571 and the text reads "9 / 12". Reaching the limit pays the
    /// reward and advances the level.
    /// </summary>
    public void addMissionAnimBG(int num)
    {
        int oldLimit = 0;
        if (aLevel < missionLevelsLimits.Length && prewMissionCount + num < missionLevelsLimits[aLevel])
        {
            prewMissionCount += num;
            float filler = (float)prewMissionCount;
            if (aLevel > 0)
            {
                filler = filler - missionLevelsLimits[aLevel - 1];
                oldLimit = missionLevelsLimits[aLevel - 1];
            }
            filler = filler / (missionLevelsLimits[aLevel] - oldLimit);
            missionLevelBoosterbar.fillFract(filler);

            missionLevelProgress.text = string.Format("{0} / {1}", prewMissionCount, missionLevelsLimits[aLevel]);
            missionLevelProgress.Commit();

        }
        else
        {
            prewMissionCount += num;
            int rewardCoins = 0;

            if (aLevel < missionLevelsLimits.Length)
            {
                addCoin(missionlsLevelRewards[aLevel] * gainCoinMultiplier, false);
                // The number of flying coins is a third of the reward, clamped to 10 through 60: a
                // reward of 90 gives 30, 15 gives 10, and 300 gives 60.
                rewardCoins = missionlsLevelRewards[aLevel] / 3;
                if (rewardCoins < 10)
                    rewardCoins = 10;
                if (rewardCoins > 60)
                    rewardCoins = 60;
            }
           float leftSide = 0;
            if (aLevel + 1 < missionLevelsLimits.Length)
            {
                aLevel++;
                missionLevelProgress.text = string.Format("{0} / {1}", prewMissionCount, missionLevelsLimits[aLevel]);
                missionLevelProgress.Commit();


                float filler = (float)prewMissionCount;
                if (aLevel > 0)
                {
                    filler = filler - missionLevelsLimits[aLevel - 1];
                    oldLimit = missionLevelsLimits[aLevel - 1];
                }
                filler = filler / (missionLevelsLimits[aLevel] - oldLimit);
                if (filler <= 0)
                    filler = 0.001f;


                // The bar is filled to 1, and the value it returns is used as the delay for the
                // label changes and the coin animation.
                leftSide = missionLevelBoosterbar.fillFract(1f);
                prewMissionLevel.GetComponent<TextUpdater>().change(string.Format(Language.Get("LVL"), aLevel + 1), leftSide);
                aktualMissionLevel.GetComponent<TextUpdater>().change(string.Format(Language.Get("MISSION_LEVEL"), aLevel + 1), leftSide);
                nextMissionLevel.GetComponent<TextUpdater>().change(string.Format(Language.Get("LVL"), aLevel + 2), leftSide);
                // The label shows the base reward of the new level, without the multiplier.
                rewardMissionLevel.GetComponent<TextUpdater>().change((missionlsLevelRewards[aLevel] * 1)+"", leftSide + 0.25f);
                
                rewardMissionLevel.GetComponent<TextUpdater>().changeTxtCallback = (setAlign);

            }
            else
            {
                // On the last level aLevel moves past the array, so later calls skip the reward
                // and hideMissionAnim's bound check fails; the next-level and reward labels are
                // hidden and the progress shows only the count.
                aLevel++;

                leftSide = missionLevelBoosterbar.fillFract(1f);

                nextMissionLevel.gameObject.SetActive(false);
                rewardMissionLevel.gameObject.SetActive(false);
                missionLevelProgress.text = prewMissionCount + "";
                missionLevelProgress.Commit();
            }

            // rewardCoins stays 0 when aLevel was already past the last level, so no coins fly
            // then.
            if (rewardCoins > 0)
                missionsCoinAndParticles(rewardCoins, leftSide);
        }
    }
}

/*
 * Drives the end-of-run screen and the mission-hint dialogs for this part of StatsManager.
 * repaintEndMenu resets the end screen's labels, backgrounds, mission rows and promo box after a
 * run, and its choice depends on whether the player is still alive. missionClick reads the clicked
 * mission's target menu and hint text and either opens a dialog, whose OK callback later reaches
 * selectMenus, a buy helper or a shop item, or acts on the target shop directly. getItemToBuy and
 * updateShopCounter total the affordable items from each shop into the badge labels. The
 * pixel-wall methods clamp the completed-level count to the wall's level table before drawing or
 * labelling it.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public partial class StatsManager : MonoBehaviour
{
    /// <summary>
    /// Finds the player's mission level by walking missionLevelsLimits until lastMissions falls
    /// below a limit, then shows the current and next level, progress text, reward and bar fill.
    /// E.g. limits {5,15,30} with lastMissions 8: aLevel stops at 1, so it shows level 2, next
    /// level 3, "8 / 15", reward missionlsLevelRewards[1] and a fill of (8-5)/(15-5) = 0.3.
    /// </summary>
    public void showMissionAnimBG(int lastMissions)
    {
        this.missionAnimBG.gameObject.SetActive(true);
        this.aLevel = 0;
        this.prewMissionCount = lastMissions;
        // The length check comes first so that a count at or beyond the last limit leaves aLevel
        // equal to Length without indexing past the array.
        while ((this.aLevel < this.missionLevelsLimits.Length) && (lastMissions >= this.missionLevelsLimits[this.aLevel]))
        {
            this.aLevel++;
        }
        this.prewMissionLevel.text = string.Format(Language.Get("LVL"), this.aLevel + 1);
        this.prewMissionLevel.Commit();
        this.aktualMissionLevel.text = string.Format(Language.Get("MISSION_LEVEL"), this.aLevel + 1);
        this.aktualMissionLevel.Commit();
        // aLevel == Length means every limit was passed, so there is no next level or reward to
        // show; the raw count is printed and the bar is drawn full.
        if (this.aLevel >= this.missionLevelsLimits.Length)
        {
            this.nextMissionLevel.gameObject.SetActive(false);
            this.rewardMissionLevel.gameObject.SetActive(false);
            this.missionLevelProgress.text = lastMissions.ToString();
            this.missionLevelProgress.Commit();
            this.missionLevelBoosterbar.setFract(1f);
        }
        else
        {
            this.nextMissionLevel.gameObject.SetActive(true);
            this.nextMissionLevel.text = string.Format(Language.Get("LVL"), this.aLevel + 2);
            this.nextMissionLevel.Commit();
            this.missionLevelProgress.text = string.Format("{0} / {1}", lastMissions, this.missionLevelsLimits[this.aLevel]);
            this.missionLevelProgress.Commit();
            this.rewardMissionLevel.gameObject.SetActive(true);
            this.rewardMissionLevel.text = this.missionlsLevelRewards[this.aLevel].ToString();
            this.rewardMissionLevel.Commit();
            this.setAlign();
            // num is the previous level's limit (0 at the first level), so the bar fraction
            // measures progress inside the current band rather than from zero.
            int num = 0;
            float num2 = lastMissions;
            if (this.aLevel > 0)
            {
                num2 -= this.missionLevelsLimits[this.aLevel - 1];
                num = this.missionLevelsLimits[this.aLevel - 1];
            }
            // num2 is a float, so this is a float division even though the limits are ints. The
            // divisor is nonzero only while consecutive limits differ.
            num2 /= this.missionLevelsLimits[this.aLevel] - num;
            this.missionLevelBoosterbar.setFract(num2);
        }
    }

    /// <summary>
    /// Only the leaderboard view (missions == false) changes anything here. The reset button needs
    /// a valid Facebook session and an onlineCheckResult other than 2, and the double icon is
    /// always hidden.
    /// </summary>
    public void changeButtonsMissionsLeaderboards(bool missions)
    {
        if (!missions)
        {
            this.leaderboardReset.gameObject.SetActive((FacebookAndroid.isSessionValid() && (onlineCheckResult != 2)) == true);
            this.doubleIco.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Acts as the OK callback of hint dialogs. It opens the shop selected by str ("s" shapes, "b"
    /// bonuses, "h" hats) and focuses the item belonging to mission[index]. When the end screen is
    /// active, it sets a flag before switching menus.
    /// </summary>
    public void selectMenus(int index, string str)
    {
        if (str == "s")
        {
            // Records that the shop was opened from the end screen, checked before initMenu
            // changes activeMenu.
            if (this.menuManager.activeMenu == MenuManager.menus.endGameMenu)
            {
                this.menuManager.returnToEndscreenMenuInsteadShopMenu = true;
            }
            if (this.menuManager.activeMenu != MenuManager.menus.shapeShop)
            {
                this.menuManager.initMenu(MenuManager.menus.shapeShop, -1, 1);
            }
            // Item ids above 1000 are reduced modulo 1000 before indexing gridObjects (e.g. 2005
            // becomes 5), and negative ids skip the selection.
            int itemId = (this.missionManager.mission[index]).getItemId();
            if (itemId > 0x3e8)
            {
                itemId %= 0x3e8;
            }
            if (itemId >= 0)
            {
                this.menuManager.shapeShopMenu.GetComponent<ShopScript>().selectItem(gridObjectGenerator.gridObjects[itemId]);
            }
        }
        else if (str == "b")
        {
            if (this.menuManager.activeMenu == MenuManager.menus.endGameMenu)
            {
                this.menuManager.returnToEndscreenMenuInsteadShopMenu = true;
            }
            if (this.menuManager.activeMenu != MenuManager.menus.bonuses)
            {
                this.menuManager.initMenu(MenuManager.menus.bonuses, -1, 1);
            }
            int num2 = (this.missionManager.mission[index]).getItemId();
            BonussesShop component = this.menuManager.bonusShop.GetComponent<BonussesShop>();
            BonusItem item = null;
            // Linear search over the shop's children for the BonusItem whose bId matches the
            // mission's item id. The loop breaks with item pointing at the match.
            for (int i = 0; i < component.holder.childCount; i++)
            {
                item = component.holder.GetChild(i).GetComponent<BonusItem>();
                if (item.bId == num2)
                {
                    break;
                }
            }
            // An already open info panel gets an extra showHide call, so the unconditional call
            // below runs from the same state whether or not the panel was open. The hat branch
            // repeats this pattern with ShowHide.
            if (item.infoHolder.gameObject.activeSelf)
            {
                item.showHide();
            }
            item.showHide();
        }
        else if (str == "h")
        {
            if (this.menuManager.activeMenu == MenuManager.menus.endGameMenu)
            {
                this.menuManager.returnToEndscreenMenuInsteadShopMenu = true;
            }
            if (this.menuManager.activeMenu != MenuManager.menus.hatsShop)
            {
                this.menuManager.initMenu(MenuManager.menus.hatsShop, -1, 1);
            }
            if (this.hats.buttons[this.missionManager.mission[index].getItemId()].GetComponent<HatScript>().infoHolder.gameObject.activeSelf)
            {
                this.hats.buttons[this.missionManager.mission[index].getItemId()].GetComponent<HatScript>().ShowHide();
            }
            this.hats.buttons[this.missionManager.mission[index].getItemId()].GetComponent<HatScript>().ShowHide();
        }
        // Runs after whichever branch was taken, including when str matched none of them.
        if (this.menuManager.menuHolder.mover.targetXpos > 100f)
        {
            this.menuManager.menuHolder.Click();
        }
    }

    /// <summary>
    /// Handles a tap on mission row index. It does nothing when the slot is empty or a dialog is
    /// already showing. The outer split is on the mission's target menu, and the inner split is on
    /// whether it has hint text: a hint opens a dialog, and no hint acts on the shop directly.
    /// </summary>
    public void missionClick(int index)
    {
        if (this.missionManager.mission[index] != null)
        {
            if (!this.dialog.gameObject.activeSelf)
            {
                MenuManager.menus targetMenu = this.missionManager.mission[index].getTargetMenu();
                if (targetMenu != MenuManager.menus.none)
                {
                    string hintText = this.missionManager.mission[index].getHintText();
                    if (hintText != string.Empty)
                    {
                        if (targetMenu == MenuManager.menus.shapeShop)
                        {
                            if (this.missionManager.mission[index] is PaintShapeRightAfterMission)
                            {
                                // The callback receives index and "s", so OK calls
                                // selectMenus(index, "s"). The two shapes of the pair are drawn
                                // left and right of centre at x -100 and +100.
                                this.dialog.initDialog(hintText, Language.Get("UNLOCKED_SHOP"), Language.Get("BACK"), selectMenus, index, "s", null, 0, string.Empty, -1);
                                PaintShapeRightAfterMission mission = (PaintShapeRightAfterMission) this.missionManager.mission[index];
                                this.dialog.drawObstacle(mission.shape1Id, -100f);
                                this.dialog.drawObstacle(mission.shape2Id, 100f);
                            }
                            else
                            {
                                this.dialog.initDialog(hintText, Language.Get("UNLOCKED_SHOP"), Language.Get("BACK"), selectMenus, index, "s", null, 0, string.Empty, -1);
                                // For mega-pixel missions the item id packs two shape ids, low =
                                // id % 1000 and high = id / 1000. E.g. 3012 draws shape 12 on the
                                // left and shape 3 on the right.
                                if ((this.missionManager.mission[index] is MegaPixelMission) || (this.missionManager.mission[index] is MegapixelAllMission))
                                {
                                    int shapeIds = this.missionManager.mission[index].getItemId();
                                    this.dialog.drawObstacle(shapeIds % 0x3e8, -100f);
                                    this.dialog.drawObstacle(shapeIds / 0x3e8, 100f);
                                }
                                else
                                {
                                    int shapeId = this.missionManager.mission[index].getItemId();
                                    // An owned and equipped shape keeps the plain open-shop
                                    // dialog. Otherwise the dialog offers ENABLE (owned) or BUY,
                                    // and its delegate receives shapeId as num instead of the
                                    // mission index.
                                    if (gridObjectGenerator.gridObjects[shapeId].bought && gridObjectGenerator.gridObjects[shapeId].equiped)
                                    {
                                        this.dialog.initDialog(hintText, Language.Get("UNLOCKED_SHOP"), Language.Get("BACK"), selectMenus, index, "s", null, 0, string.Empty, -1);
                                    }
                                    else
                                    {
                                        this.dialog.initDialog(hintText, Language.Get(gridObjectGenerator.gridObjects[shapeId].bought ? "ENABLE" : "BUY"), Language.Get("BACK"), delegate (int num, string str) {
                                            // The discount flag is computed when the button is
                                            // pressed, so a discount that expires while the dialog
                                            // is open is no longer applied.
                                            this.dialog.discountBuy = DateTime.UtcNow < gridObjectGenerator.gridObjects[num].discountedTo;
                                            this.dialog.buyFromHint(num, "d");
                                        }, shapeId, "s", null, 0, string.Empty, -1);
                                        if (!gridObjectGenerator.gridObjects[shapeId].bought)
                                        {
                                            // The price adds missionUnlockCost for each mission
                                            // still missing before the unlock. E.g. cost 200,
                                            // missionToUnlock 10, finishedMissions 7 and
                                            // missionUnlockCost 50 give 200 + 3*50 = 350. The same
                                            // formula is used for bonuses and hats below.
                                            int num4 = gridObjectGenerator.gridObjects[shapeId].cost;
                                            if (gridObjectGenerator.gridObjects[shapeId].missionToUnlock > this.finishedMissions)
                                            {
                                                num4 += (gridObjectGenerator.gridObjects[shapeId].missionToUnlock - this.finishedMissions) * missionUnlockCost;
                                            }
                                            this.dialog.addBuyCost(num4);
                                        }
                                    }
                                    this.dialog.drawObstacle(shapeId, 0f);
                                }
                            }
                            // putBackBoxs is attached to both OK and cancel, so it runs whichever
                            // button closes the dialog. It pairs with every drawObstacle call made
                            // in this branch.
                            this.dialog.okCallBack += new DialogContainer.CallBack(this.dialog.putBackBoxs);
                            this.dialog.cancelCallBack += new DialogContainer.CallBack(this.dialog.putBackBoxs);
                        }
                        else if (targetMenu == MenuManager.menus.bonuses)
                        {
                            int bonusId = this.missionManager.mission[index].getItemId();
                            // allowedBonuses[bonusId] is the bonus's current level and also
                            // indexes the cost and mission-lock tables. A bonus below its maximum
                            // level gets a BUY dialog priced for the next step, and a maxed bonus
                            // only gets the open-shop dialog.
                            if (gridObjectGenerator.allowedBonuses[bonusId] < BonusItem.maxBonusIndividualLevel[bonusId])
                            {
                                this.dialog.initDialog(hintText, Language.Get("BUY"), Language.Get("BACK"), delegate (int num, string str) {
                                    // prepareDraw is called before searching the holder's
                                    // children, so the items exist when hintClic is invoked on the
                                    // match.
                                    BonussesShop component = this.menuManager.bonusShop.GetComponent<BonussesShop>();
                                    component.prepareDraw();
                                    BonusItem item = null;
                                    for (int i = 0; i < component.holder.childCount; i++)
                                    {
                                        item = component.holder.GetChild(i).GetComponent<BonusItem>();
                                        if (item.bId == num)
                                        {
                                            break;
                                        }
                                    }
                                    item.hintClic();
                                }, bonusId, "b", null, 0, string.Empty, -1);
                                int num5 = BonusItem.costs[bonusId, gridObjectGenerator.allowedBonuses[bonusId]];
                                if (BonusItem.missionLock[bonusId, gridObjectGenerator.allowedBonuses[bonusId]] > this.finishedMissions)
                                {
                                    num5 += (BonusItem.missionLock[bonusId, gridObjectGenerator.allowedBonuses[bonusId]] - this.finishedMissions) * missionUnlockCost;
                                }
                                this.dialog.addBuyCost(num5);
                            }
                            else
                            {
                                this.dialog.initDialog(hintText, Language.Get("UNLOCKED_SHOP"), Language.Get("BACK"), selectMenus, index, "b", null, 0, string.Empty, -1);
                            }
                        }
                        else if (targetMenu == MenuManager.menus.hatsShop)
                        {
                            int hatId = this.missionManager.mission[index].getItemId();
                            // A hat that is not equipped gets EQUIP (owned) or BUY with a delegate
                            // that refreshes the hats and forwards to that hat's hintClic. A hat
                            // that is already equipped only gets the open-shop dialog.
                            if (this.hats.equiped != hatId)
                            {
                                this.dialog.initDialog(hintText, Language.Get(this.hats.bought[hatId] ? "EQUIP" : "BUY"), Language.Get("BACK"), delegate (int num, string str) {
                                    this.hats.update(false);
                                    this.hats.buttons[num].GetComponent<HatScript>().hintClic();
                                }, this.missionManager.mission[index].getItemId(), "h", null, 0, string.Empty, -1);
                                if (!this.hats.bought[hatId])
                                {
                                    int num6 = this.hats.costs[hatId];
                                    if (this.hats.missionsToUnlock[hatId] > this.finishedMissions)
                                    {
                                        num6 += (this.hats.missionsToUnlock[hatId] - this.finishedMissions) * missionUnlockCost;
                                    }
                                    this.dialog.addBuyCost(num6);
                                }
                            }
                            else
                            {
                                this.dialog.initDialog(hintText, Language.Get("UNLOCKED_SHOP"), Language.Get("BACK"), selectMenus, index, "h", null, 0, string.Empty, -1);
                            }
                        }
                    }
                    else if (targetMenu == MenuManager.menus.shapeShop)
                    {
                        // Without hint text, shape-shop missions are cast to BuyShapeMission, so
                        // any mission reaching this line with that target must be of that type or
                        // the cast throws. The discount is checked against the target shape's
                        // discountedTo.
                        this.dialog.discountBuy = DateTime.UtcNow < gridObjectGenerator.gridObjects[((BuyShapeMission) this.missionManager.mission[index]).target.type].discountedTo;
                        this.dialog.buyShapeDialog(null, ((BuyShapeMission) this.missionManager.mission[index]).target.type, "d");
                    }
                    else if (targetMenu != MenuManager.menus.hatsShop)
                    {
                        if (targetMenu == MenuManager.menus.bonuses)
                        {
                            int bonusId = this.missionManager.mission[index].getItemId();
                            BonussesShop shop2 = this.menuManager.bonusShop.GetComponent<BonussesShop>();
                            BonusItem item2 = null;
                            for (int i = 0; i < shop2.holder.childCount; i++)
                            {
                                item2 = shop2.holder.GetChild(i).GetComponent<BonusItem>();
                                if (item2.bId == bonusId)
                                {
                                    break;
                                }
                            }
                            if (item2.infoHolder.gameObject.activeSelf)
                            {
                                item2.showHide();
                            }
                            item2.showHide();
                        }
                    }
                    else if (this.hats.equiped != this.missionManager.mission[index].getItemId())
                    {
                        this.hats.update(false);
                        this.hats.buttons[this.missionManager.mission[index].getItemId()].GetComponent<HatScript>().Click();
                        this.dialog.okCallBack += new DialogContainer.CallBack((num, str) => {
                            this.hats.backFromCoins = -1;
                        });
                    }
                }
                else
                {
                    // A mission with no target menu shows a plain OK-only dialog when it has hint
                    // text, and a text refresh for that row when it has none.
                    string str2 = this.missionManager.mission[index].getHintText();
                    if (str2 != string.Empty)
                    {
                        this.dialog.initDialog(str2, Language.Get("OK"), string.Empty, null, 0, string.Empty, null, 0, string.Empty, -1);
                        // Only these single-shape paint missions draw their item id centred. The
                        // paired-shape mission below draws both shapes, and both cases register
                        // putBackBoxs on OK, which is the only button.
                        if ((((this.missionManager.mission[index] is PaintShapeXbyCrashMission) || (this.missionManager.mission[index] is PaintShapeXAllMission)) || ((this.missionManager.mission[index] is PaintShapeXinSingleFall) || (this.missionManager.mission[index] is PaintShapeXbyCrashInSingleFall))) || (this.missionManager.mission[index] is PaintShapeInRowMission))
                        {
                            this.dialog.drawObstacle(this.missionManager.mission[index].getItemId(), 0f);
                            this.dialog.okCallBack += new DialogContainer.CallBack(this.dialog.putBackBoxs);
                        }
                        if (this.missionManager.mission[index] is PaintShapeRightAfterMission)
                        {
                            PaintShapeRightAfterMission mission2 = (PaintShapeRightAfterMission) this.missionManager.mission[index];
                            this.dialog.drawObstacle(mission2.shape1Id, -100f);
                            this.dialog.drawObstacle(mission2.shape2Id, 100f);
                            this.dialog.okCallBack += new DialogContainer.CallBack(this.dialog.putBackBoxs);
                        }
                    }
                    else
                    {
                        this.missionManager.actualizeMissionTexts(index, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The next six handlers bind fixed row indices 0 to 2 to missionClick and
    /// showSkipMissionDialog.
    /// </summary>
    public void mission1Click()
    {
        this.missionClick(0);
    }

    public void mission2Click()
    {
        this.missionClick(1);
    }

    public void mission3Click()
    {
        this.missionClick(2);
    }

    public void skipMission1()
    {
        this.showSkipMissionDialog(0);
    }

    public void skipMission2()
    {
        this.showSkipMissionDialog(1);
    }

    public void skipMission3()
    {
        this.showSkipMissionDialog(2);
    }

    /// <summary>
    /// Rebuilds the end screen for the current run. The layout depends on gameManager.alive: in the
    /// alive state the pixel-wall label is filled in and the promo box is hidden, and otherwise the
    /// coin doubler icon and a promo offer may be shown.
    /// </summary>
    public void repaintEndMenu()
    {
        this.menuManager.gameManager.burstly.hideForceSupersonicButton();
        this.missionAnimBG.gameObject.SetActive(false);
        this.missionsTextButton.gameObject.SetActive(this.menuManager.gameManager.alive);
        // Token counters appear only once ReviveMission.nextDifficult reaches 1. Under that
        // condition the pixel-wall button is shown only when not alive.
        if (ReviveMission.nextDifficult < 1)
        {
            this.tokensIcoEndscreen.SetActive(false);
            this.tokensNumEndscreen.gameObject.SetActive(false);
            this.pixelWallButtonLabel.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            this.tokensIcoEndscreen.SetActive(true);
            this.tokensNumEndscreen.gameObject.SetActive(true);
            this.tokensNumEndscreen.text = this.megaTokens.ToString();
            this.tokensNumEndscreen.Commit();
            this.pixelWallButtonLabel.transform.parent.gameObject.SetActive(!this.menuManager.gameManager.alive);
        }
        this.tokenDistance.gameObject.SetActive(false);
        // Both backgrounds are reparented under the missions/leaderboards container before their
        // local positions are set, so the positions are relative to that container.
        this.topBG.transform.parent = this.underlineMissionsLeaderboards.transform.parent;
        this.topBG.transform.localPosition = new Vector3(0f, 60f, 6f);
        this.downBG.transform.parent = this.underlineMissionsLeaderboards.transform.parent;
        // The bottom background moves down by half the height above 960. E.g. a scaled height of
        // 1136 gives -380 - 88 = -468.
        this.downBG.transform.localPosition = new Vector3(0f, -380f - ((this.menuManager.gameManager.cam.ScaledResolution.y - 960f) / 2f), 6f);
        this.maxColoredPix.texts[0] = string.Format(Language.Get("BEST_ALL_TIME"), this.highPixelScore);
        this.maxColoredPix.texts[1] = string.Format(Language.Get("BEST_THIS_WEEK"), this.highWeekPixel);
        this.maxColoredPix.display(0);
        // The best-score display blinks only when a Facebook account is connected and the terms
        // were accepted.
        if (this.anyConnectedToFB && MenuManager.TermsOK)
        {
            this.maxColoredPix.startBlick(false);
        }
        this.paintedPixelsTextInEndscreen.color = Color.white;
        this.paintedPixelsTextInEndscreen.Commit();
        this.distanceMesh.text = Mathf.Floor((float) (this.fallSteps / this.linesToMeter)).ToString();
        this.pixelMesh.text = this.coloredPixels.ToString();
        // The float cast and Floor are applied to the quotient fallSteps / linesToMeter, and the
        // result is shown as a whole number.
        this.allCoins.reset(this.coins);
        this.gainCoin.text = this.coinsInRun.ToString();
        this.distanceMesh.Commit();
        this.pixelMesh.Commit();
        this.gainCoin.Commit();
        this.doubleIco.gameObject.SetActive(false);
        if (this.menuManager.gameManager.alive)
        {
            this.gainCoin.transform.FindChild("CoinDoubler").gameObject.SetActive(false);
            int myLevel = this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().completedLevels + 1;
            if (myLevel > PixelWallMenu.limitToPassLevel.Length)
            {
                myLevel = PixelWallMenu.limitToPassLevel.Length;
            }
            this.pixelWallButtonLabel.text = string.Format(Language.Get("PIXEL_WALL_NUM"), myLevel);
            this.pixelWallButtonLabel.Commit();
        }
        else
        {
            this.gainCoin.transform.FindChild("CoinDoubler").gameObject.SetActive(false);
            // The doubler icon is hidden first and only set up when a multiplier above 1 produced
            // coins this run. It is placed 27 units past the end of the coin text, and its
            // blickShower.show becomes the parent mover's callBack. Without a multiplier, the
            // callBack is cleared so an earlier run's setting does not persist.
            if ((this.gainCoinMultiplier > 1) && (this.coinsInRun > 0))
            {
                Transform self = this.gainCoin.transform.FindChild("CoinDoubler");
                self.Translate((27f + this.gainCoin.myLineWidth) - self.localPosition.x, 0f, 0f);
                this.gainCoin.transform.parent.GetComponent<TransformXMove>().callBack = new System.Action(self.GetComponent<blickShower>().show);
            }
            else
            {
                this.gainCoin.transform.parent.GetComponent<TransformXMove>().callBack = null;
            }
        }
        // Closes the final stretch of the fall: the gap since the last step that colored pixels
        // counts toward the longest gap recorded.
        if (this.maxStepsWithoutColoredpixelsInFall < (this.fallSteps - this.lastStepsWithColoredPixels))
        {
            this.maxStepsWithoutColoredpixelsInFall = this.fallSteps - this.lastStepsWithColoredPixels;
        }
        for (int i = 0; i < this.missionManager.missionHolder.Length; i++)
        {
            // On the first run only the first mission row's background is shown.
            this.missionManager.missionHolder[i].bg.gameObject.SetActive((i == 0) || !this.firstRun);
        }
        this.missionManager.actualizeMissionTexts(-1, true);
        this.coinBestLabel.gameObject.SetActive(false);
        this.fallBestLabel.gameObject.SetActive(false);
        this.gamecenterText.gameObject.SetActive(false);
        this.distanceCoinInEndMenu.gameObject.SetActive(false);
        // Translating by the difference to 835 puts the leaderboard panel back at its start x,
        // provided its own axes match its parent's. Both move flags are cleared so no move in
        // progress carries over.
        this.leaderbordsBG.transform.Translate(835f - this.leaderbordsBG.transform.localPosition.x, 0f, 0f);
        this.leaderbordsBG.moveOut = this.leaderbordsBG.moveIn = false;
        this.changeButtonsMissionsLeaderboards(true);
        this.Filler.resetFill();
        this.distanceCoinText.transform.FindChild("doubleIco").gameObject.SetActive(false);
        this.promoBox.checkIsBought = null;
        this.isRemoveAdsShowed = false;
        if (this.menuManager.gameManager.alive)
        {
            this.promoBox.gameObject.SetActive(false);
        }
        else
        {
            // index stays -1 unless the no-ads product (INAPP_NAMES[10]) is in a list with more
            // than one product and the server allows ads. A missing product triggers
            // getInappproducts so a later end screen can find it.
            int index = -1;
            if ((this.inAppProducts != null) && ((this.inAppProducts.Count > 1) && this.menuManager.gameManager.burstly.showAddsAllowdFromServer))
            {
                int num3;
                for (num3 = 0; num3 < this.inAppProducts.Count; num3++)
                {
                    if (this.inAppProducts[num3].productId == buyCoinButton.INAPP_NAMES[10])
                    {
                        index = num3;
                        break;
                    }
                }
            }
            if ((index < 0) && this.menuManager.gameManager.burstly.showAddsAllowdFromServer)
            {
                this.getInappproducts();
            }
            // Range(0, 10) with ints returns 0 to 9, so num2 < 3 gives the no-ads offer a 3 in 10
            // chance on eligible deaths.
            int num2 = UnityEngine.Random.Range(0, 10);
            if (((((this.deathCounter % 2) == 0) && (!this.buyNoOffer && MenuManager.TermsOK)) && ((index >= 0) && (num2 < 3))) && this.menuManager.gameManager.burstly.showAddsAllowdFromServer)
            {
                this.promoBox.initNoAds(this.inAppProducts[index].price, 0);
                this.isRemoveAdsShowed = true;
            }
            else if (((this.deathCounter % 2) == 0) && (this.gainCoinMultiplier < 2))
            {
                int num4 = -1;
                if ((this.inAppProducts != null) && (this.inAppProducts.Count > 1))
                {
                    for (int j = 0; j < this.inAppProducts.Count; j++)
                    {
                        if (this.inAppProducts[j].productId == buyCoinButton.INAPP_NAMES[4])
                        {
                            this.promoBox.initCoinDoubler(this.inAppProducts[j].price, this.coinDoublerSave);
                            num4 = j;
                            break;
                        }
                    }
                }
                if (num4 < 0)
                {
                    this.promoBox.initSomePromeBox();
                    this.getInappproducts();
                }
            }
            else if (((this.deathCounter / (3 - this.gainCoinMultiplier)) % 2) == 1)
            {
                this.promoBox.initSomePromeBox();
            }
            else
            {
                this.promoBox.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens the platform leaderboard UI when game services are authenticated. Otherwise it shows a
    /// dialog whose CONNECT button calls playGameServicesLogIn. showAchievementGC follows the same
    /// pattern.
    /// </summary>
    public void showLeaderboardGC()
    {
        if (gameServicesAutenticateResult)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            this.dialog.initDialogW2(Language.Get("GOOGLE_LDB_SIGNED"), Language.Get("LEADERBOARD"), Language.Get("CONNECT"), playGameServicesLogIn, 0, string.Empty, Language.Get("OK"), null, 0, string.Empty);
        }
    }

    public void showAchievementGC()
    {
        if (gameServicesAutenticateResult)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            this.dialog.initDialogW2(Language.Get("GOOGLE_LDB_SIGNED"), Language.Get("ACHIEVEMENTS"), Language.Get("CONNECT"), playGameServicesLogIn, 0, string.Empty, Language.Get("OK"), null, 0, string.Empty);
        }
    }

    /// <summary>
    /// Counts the items the player can currently buy in each shop and writes each nonzero count to
    /// its badge: 3 for ColorManager, 2 for hats, 1 for grid objects and 4 for bonuses. A zero
    /// hides that badge. Returns the sum of the four counts.
    /// </summary>
    public int getItemToBuy()
    {
        // The colors and bonuses shops get a bool for whether allColoretPixels reached
        // limitToPassLevel[9], while grid objects get the raw pixel count.
        int num = ColorManager.toBuy(this.coins, this.finishedMissions, this.allColoretPixels >= PixelWallMenu.limitToPassLevel[9]);
        if (num == 0)
        {
            this.shopLabel[3].SetActive(false);
        }
        else
        {
            this.shopLabel[3].SetActive(true);
            this.shopAvaliableToBuy[3].text = num.ToString();
            this.shopAvaliableToBuy[3].Commit();
        }
        int num2 = this.hats.getToBuy();
        if (num2 == 0)
        {
            this.shopLabel[2].SetActive(false);
        }
        else
        {
            this.shopLabel[2].SetActive(true);
            this.shopAvaliableToBuy[2].text = num2.ToString();
            this.shopAvaliableToBuy[2].Commit();
        }
        num += num2;
        num2 = gridObjectGenerator.toBuy(this.coins, this.finishedMissions, this.allColoretPixels);
        if (num2 == 0)
        {
            this.shopLabel[1].SetActive(false);
        }
        else
        {
            this.shopLabel[1].SetActive(true);
            this.shopAvaliableToBuy[1].text = num2.ToString();
            this.shopAvaliableToBuy[1].Commit();
        }
        num += num2;
        num2 = this.menuManager.bonusShop.GetComponent<BonussesShop>().toBuyBonusses(this.coins, this.finishedMissions, this.allColoretPixels >= PixelWallMenu.limitToPassLevel[9]);
        if (num2 == 0)
        {
            this.shopLabel[4].SetActive(false);
        }
        else
        {
            this.shopLabel[4].SetActive(true);
            this.shopAvaliableToBuy[4].text = num2.ToString();
            this.shopAvaliableToBuy[4].Commit();
        }
        num += num2;
        return num;
    }

    /// <summary>
    /// Badges 0 and 5 both show the total from getItemToBuy and are hidden together when it is 0.
    /// </summary>
    public void updateShopCounter()
    {
        int num = this.getItemToBuy();
        if (num == 0)
        {
            this.shopLabel[0].SetActive(false);
            this.shopLabel[5].SetActive(false);
        }
        else
        {
            this.shopLabel[0].SetActive(true);
            this.shopAvaliableToBuy[0].text = num.ToString();
            this.shopAvaliableToBuy[0].Commit();
            this.shopLabel[5].SetActive(true);
            this.shopAvaliableToBuy[5].text = num.ToString();
            this.shopAvaliableToBuy[5].Commit();
        }
    }

    /// <summary>
    /// Its (int, string) signature matches the dialog callbacks, whose arguments it ignores.
    /// isSeeMenuTutorial is saved, set to -1 around initPixelWallMenu and then restored, so this
    /// call runs without the saved tutorial value while the stored state stays the same.
    /// </summary>
    public void goToGlobalpixelwall(int num, string str)
    {
        this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().preparGlobalWall(this.menuManager.lastMenu);
        int num2 = this.menuManager.isSeeMenuTutorial;
        this.menuManager.isSeeMenuTutorial = -1;
        this.menuManager.initPixelWallMenu();
        this.menuManager.isSeeMenuTutorial = num2;
        this.showTierRemind = false;
        this.startMissionUpdate = 0.5f;
    }

    public void pixelwallButtonClick()
    {
        this.menuManager.returnToEndscreenMenuInsteadShopMenu = false;
        // Completed levels plus one, capped at the level count. E.g. with 10 levels and all 10
        // completed, the cap keeps it at 10, and prepareDraw gets the zero-based index 9.
        int myLevel = this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().completedLevels + 1;
        if (myLevel > PixelWallMenu.limitToPassLevel.Length)
        {
            myLevel = PixelWallMenu.limitToPassLevel.Length;
        }
        this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().prepareDraw(myLevel - 1);
        this.menuManager.initPixelWallMenu();
    }

    public void setPixelWallProgres()
    {
        // The run's pixels are added first, so completedLevels already includes this run when the
        // label is computed. The clamp matches pixelwallButtonClick.
        this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().addPixelsFromEndGame();
        int myLevel = this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().completedLevels + 1;
        if (myLevel > PixelWallMenu.limitToPassLevel.Length)
        {
            myLevel = PixelWallMenu.limitToPassLevel.Length;
        }
        this.pixelWallButtonLabel.text = string.Format(Language.Get("PIXEL_WALL_NUM"), myLevel);
        this.pixelWallButtonLabel.Commit();
    }
}

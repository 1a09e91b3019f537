/*
 * Sells level upgrades for the eight power-ups, one item per power-up. The shared static tables
 * are indexed by power-up and by the level in gridObjectGenerator.allowedBonuses. preparDraw fills
 * the item's texts from those tables. click, or hintClic from a mission hint, opens a dialog or
 * buys at once, and buy takes the coins and raises the level. When coins run short, noCoins sends
 * the player to the coin shop, and the owning BonussesShop reopens this item by its backIndex when
 * the player comes back.
 */
using System;
using AssemblyCSharp;
using UnityEngine;

public class BonusItem : MonoBehaviour
{
    //power-ups, indexed as gridObjectGenerator.allowedBonuses and GridManager.bonusGain (100 + index)
    public static string[] bonusNames = new string[] { "BONUS_MEGABOMB", "BONUS_MEGAPIXEL", "BONUS_DESTROYER", "BONUS_STRIKER", "BONUS_MEGAGEM", "BONUS_AURA", "BONUS_SLOWDOWN", "BONUS_COINMAGNET" };
    //highest level of each power-up (the highest level GridManager and gridObjectGenerator test)
    public static int[] maxBonusIndividualLevel = new int[] { 7, 7, 7, 9, 6, 8, 7, 7 };
    //[bonus, level]: coins for going from level to level + 1
    public static int[,] costs = new int[,]
    {
        { 150, 300, 600, 1000, 1500, 2200, 3000, 0, 0 },
        { 0, 250, 500, 900, 1400, 2000, 2800, 0, 0 },
        { 200, 400, 700, 1100, 1600, 2300, 3200, 0, 0 },
        { 250, 400, 650, 950, 1300, 1800, 2400, 3100, 4000 },
        { 300, 600, 1000, 1500, 2200, 3000, 0, 0, 0 },
        { 350, 550, 800, 1100, 1500, 2000, 2700, 3500, 0 },
        { 400, 700, 1100, 1600, 2200, 2900, 3800, 0, 0 },
        { 450, 750, 1150, 1650, 2250, 3000, 4000, 0, 0 }
    };
    //[bonus, level]: finished missions needed for going from level to level + 1
    public static int[,] missionLock = new int[,]
    {
        { 5, 8, 14, 22, 32, 45, 60, 0, 0 },
        { 0, 6, 12, 20, 30, 42, 56, 0, 0 },
        { 12, 16, 24, 34, 46, 60, 76, 0, 0 },
        { 20, 24, 30, 38, 48, 60, 74, 90, 110 },
        { 30, 36, 46, 58, 72, 90, 0, 0, 0 },
        { 40, 46, 54, 64, 76, 90, 106, 124, 0 },
        { 55, 62, 72, 84, 98, 114, 132, 0, 0 },
        { 70, 78, 88, 100, 114, 130, 150, 0, 0 }
    };
    //[bonus, level - 1]: fall steps between two of the same power-up
    public static int[,] spawnFrequency = new int[,]
    {
        { 900, 850, 800, 750, 700, 650, 600, 0, 0 },
        { 800, 750, 700, 650, 600, 550, 500, 0, 0 },
        { 1000, 950, 900, 850, 800, 750, 700, 0, 0 },
        { 900, 850, 800, 750, 700, 650, 600, 550, 500 },
        { 1000, 950, 900, 850, 800, 750, 0, 0, 0 },
        { 1000, 950, 900, 850, 800, 750, 700, 650, 0 },
        { 1100, 1050, 1000, 950, 900, 850, 800, 0, 0 },
        { 900, 850, 800, 750, 700, 650, 600, 0, 0 }
    };
    //[number of power-ups in play]: fall steps between any two power-ups
    public static int[] MinBonusDiff = new int[] { 1500, 400, 350, 300, 275, 250, 225, 200 };
    //icons of the power-ups in the menus' sprite collection
    public static int[] spriteIds = new int[] { 122, 132, 130, 150, 94, 153, 181, 182 };

    /// <summary>
    /// Row of this item in every static table; BonussesShop.createItems sets it to the item's child
    /// index.
    /// </summary>
    public int bId;
    public BonussesShop shop;
    public tk2dSprite ico;
    public tk2dTextMesh nameText;
    public tk2dTextMesh levelText;
    public tk2dTextMesh costText;
    public tk2dButton buyButton;
    public Transform infoHolder;
    public tk2dTextMesh descText;

    /// <summary>
    /// Upgrade price for the next level, with a surcharge of 25 coins per finished mission still
    /// missing; e.g. MEGABOMB at level 0 with 2 missions done: 150 + (5 - 2) * 25 = 225.
    /// </summary>
    private int price()
    {
        int level = gridObjectGenerator.allowedBonuses[bId];
        int cost = costs[bId, level];
        if (missionLock[bId, level] > shop.stats.finishedMissions)
        {
            cost += (missionLock[bId, level] - shop.stats.finishedMissions) * 25;
        }
        return cost;
    }

    /// <summary>
    /// At the highest level, the cost and buy button are hidden. Otherwise the text shows either
    /// the missions still missing or the plain cost.
    /// </summary>
    public void preparDraw()
    {
        StatsManager stats = shop.stats;
        int level = gridObjectGenerator.allowedBonuses[bId];
        ico.spriteId = BonussesShop.bonusInGameSpriteId[bId];
        nameText.text = Language.Get(bonusNames[bId]);
        nameText.Commit();
        if (level >= maxBonusIndividualLevel[bId])
        {
            levelText.text = Language.Get("BONUS_MAX_LEVEL");
            costText.gameObject.SetActive(false);
            buyButton.gameObject.SetActive(false);
        }
        else
        {
            // Shown as the level to be bought, so one above the level owned.
            levelText.text = string.Format(Language.Get("BUY_LEVEL"), level + 1);
            int missions = missionLock[bId, level] - stats.finishedMissions;
            if (missions > 0)
            {
                costText.text = string.Format(Language.Get("SELECT_SIZE_MISSIONS"), missions, Language.Get(missions > 1 ? "MISSIONS" : "MISSION"));
            }
            else
            {
                costText.text = costs[bId, level].ToString();
                if (costs[bId, level] <= stats.coins)
                {
                    // Marks this upgrade as seen at the next level, so BonussesShop.toBuyBonusses
                    // (isSeeBonuses <= level) stops counting it until the level goes up.
                    gridObjectGenerator.isSeeBonuses[bId] = level + 1;
                }
            }
            costText.Commit();
            costText.gameObject.SetActive(true);
            buyButton.gameObject.SetActive(true);
        }
        levelText.Commit();
        // Keeps an open description in step with a level that has just changed.
        if (infoHolder.gameObject.activeSelf)
        {
            showDesc();
        }
    }

    /// <summary>
    /// The level is clamped to one below the highest, and level 0 uses the unlock text; e.g.
    /// MEGABOMB at level 7 reads "BONUS_MEGABOMB_DESC_6".
    /// </summary>
    private void showDesc()
    {
        int level = Math.Min(gridObjectGenerator.allowedBonuses[bId], maxBonusIndividualLevel[bId] - 1);
        descText.text = Language.Get(bonusNames[bId] + "_DESC_" + (level == 0 ? "UNLOCK" : level.ToString()));
        descText.Commit();
    }

    public void showHide()
    {
        infoHolder.gameObject.SetActive(!infoHolder.gameObject.activeSelf);
        if (infoHolder.gameObject.activeSelf)
        {
            showDesc();
        }
        // An open info holder takes infoStep more room, so the items below have to move.
        shop.layout();
    }

    /// <summary>
    /// Signature fits the dialog callback; the arguments are not used.
    /// </summary>
    public void buy(int num, string str)
    {
        StatsManager stats = shop.stats;
        int level = gridObjectGenerator.allowedBonuses[bId];
        if (level >= maxBonusIndividualLevel[bId])
        {
            return;
        }
        // price() reads the current level, so the coins must be taken before the level is raised,
        // and any mission surcharge is charged too.
        stats.addCoin(-price(), false);
        gridObjectGenerator.allowedBonuses[bId] = level + 1;
        stats.fallsWithoutBuyAvalibleBonus[bId] = 0;
        stats.savePrefs(true);
        preparDraw();
        stats.audioPlay.playBoughtCoins();
        stats.menuManager.unlockMenu.GetComponent<UnlockMenu>().itemBought();
        stats.missionManager.actualizeMissionTexts(-1, false);
    }

    public void click()
    {
        StatsManager stats = shop.stats;
        int level = gridObjectGenerator.allowedBonuses[bId];
        if (level >= maxBonusIndividualLevel[bId])
        {
            return;
        }
        int cost = price();
        // Positive means the upgrade is still mission-locked; buying is still offered, at the
        // surcharged price.
        int missions = missionLock[bId, level] - stats.finishedMissions;
        if (missions > 0)
        {
            string text = string.Format(Language.Get("SHOP_MORE_MISSION"), missions, Language.Get(missions > 1 ? "MISSIONS" : "MISSION"));
            if (cost > stats.coins)
            {
                // Remembered so the shop reopens this item after the coin shop.
                shop.backIndex = bId;
                noCoins(text, Language.Get("BACK"), cost);
            }
            else
            {
                // Mission-locked but affordable: the player may pay the surcharge and buy now.
                stats.dialog.initDialog(text, Language.Get("BUY"), Language.Get("BACK"), buy, 0, string.Empty, null, 0, string.Empty, cost);
            }
        }
        else if (cost > stats.coins)
        {
            shop.backIndex = bId;
            noCoins(Language.Get("DIALOG_NO_COINS"), Language.Get("OK"), cost);
        }
        else
        {
            stats.dialog.initDialog(string.Format(Language.Get("SHOP_BONUS_BUY"), Mission.addColorSymbols(Language.Get(bonusNames[bId])), level + 1), Language.Get("BUY"), Language.Get("NOPE"), buy, 0, string.Empty, null, 0, string.Empty, cost);
        }
    }

    //buy from a mission hint: no question when the coins are there
    public void hintClic()
    {
        StatsManager stats = shop.stats;
        if (gridObjectGenerator.allowedBonuses[bId] >= maxBonusIndividualLevel[bId])
        {
            return;
        }
        int cost = price();
        // The mission lock is only priced in here, never asked about.
        if (cost <= stats.coins)
        {
            buy(0, string.Empty);
        }
        else
        {
            noCoins(Language.Get("DIALOG_NO_COINS"), Language.Get("OK"), cost);
        }
    }

    //not enough coins: to the coin shop (the shop reopens the upgrade at shop.backIndex), or back
    private void noCoins(string text, string back, int cost)
    {
        // Buy goes to the coin menu, keeping backIndex. The second callback clears backIndex, so
        // backing out reopens no item.
        shop.stats.dialog.initDialog(text, Language.Get("BUY_COINS"), back, shop.stats.menuManager.initCoinMenuCallback, 0, string.Empty, (int n, string s) => { shop.backIndex = -1; }, 0, string.Empty, cost);
    }
}

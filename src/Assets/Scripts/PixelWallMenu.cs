/*
 * Runs the pixel walls, eleven personal walls filled by the player's total painted pixels, and a
 * global wall filled by all players. After a run, addPixelsFromEndGame records completed walls,
 * starts the filler animation and keeps the old total in shownPixels. prepareGain and gainStart
 * then let Update animate shownPixels up to gainTarget and open the unlock menu once it stops.
 * drawWall and fillWall draw a wall as pooled boxes that putBack returns. For the global wall,
 * preparGlobalWall sets globalWallPrepareSteps to 0; getGlobaldata or errorDuringDataLoad then
 * redraw it, and collectTears and tierLevelSend claim the coin rewards of the tiers reached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class PixelWallMenu : MonoBehaviour
{
    /// <summary>
    /// One global wall tier: reached when the global pixel count is at least limit, paying rewrd
    /// coins.
    /// </summary>
    public class TearsData
    {
        public long limit;
        public double rewrd;

        public TearsData(long limit, double rewrd)
        {
            this.limit = limit;
            this.rewrd = rewrd;
        }
    }

    public const string completedLevelsKey = "PixelWallCompletedLevels";
    public const string wallPixelsKey = "PixelWallPixels";
    public const string globalDataProgresKey = "PixelWallGlobalProgres";
    /// <summary>
    /// Wall size in cells; fillWall places cells 10 local units apart, so a cell is half-spanned by
    /// 5.
    /// </summary>
    public const int wallWidth = 30;
    public const int wallHeight = 45;

    //painted pixels (allColoretPixels) needed to complete each wall
    public static int[] limitToPassLevel = new int[] { 1000, 3000, 6000, 10000, 20000, 35000, 50000, 75000, 100000, 150000, 200000 };
    //world and hat the player had when the wall was completed (wallpapers show them), -1 = not completed
    public static int[] colorIdWhenWallCompleted = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    public static int[] hatsIdWhenWallCompleted = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };

    public StatsManager stats;
    public FacebookLeaderboards fbLeaderBoards;
    public tk2dSprite bg;
    public tk2dTextMesh title;
    public tk2dTextMesh progress;
    public tk2dTextMesh info;
    public GameObject collectButton;

    public int completedLevels = 0;
    public int globalDataProgres = 0;
    /// <summary>
    /// -1 while the global wall is not shown; 0 while its data load; at least 1 after
    /// getGlobaldata. Asynchronous answers redraw only when it is not -1.
    /// </summary>
    public int globalWallPrepareSteps = -1;
    public List<TearsData> tearsData = new List<TearsData>();

    public MenuManager.menus backMenu = MenuManager.menus.endGameMenu;
    public bool backToEndscreen = false;
    public MenuManager.menus savedLastMenu = MenuManager.menus.mainMenu;

    private int wallPixels = 0;
    private float shownPixels = 0;
    private float gainSpeed = 0;
    private bool gaining = false;
    private bool globalOffline = false;
    private bool claiming = false;
    /// <summary>
    /// save writes nothing before Awake has loaded, so stored progress is never overwritten with
    /// the zero defaults.
    /// </summary>
    private bool loaded = false;
    private List<Transform> boxes = new List<Transform>(2);

    void Awake()
    {
        completedLevels = DataSaver.GetInt(completedLevelsKey, 0);
        wallPixels = DataSaver.GetInt(wallPixelsKey, 0);
        globalDataProgres = DataSaver.GetInt(globalDataProgresKey, 0);
        loaded = true;
    }

    public void save(bool saveImediatly)
    {
        if (!loaded)
        {
            return;
        }
        DataSaver.SetInt(completedLevelsKey, completedLevels);
        DataSaver.SetInt(wallPixelsKey, wallPixels);
        DataSaver.SetInt(globalDataProgresKey, globalDataProgres);
        if (saveImediatly)
        {
            DataSaver.Save(true);
        }
    }

    public void clear(bool saveImediatly)
    {
        completedLevels = 0;
        wallPixels = 0;
        globalDataProgres = 0;
        // Lets save write even if Awake has not run yet.
        loaded = true;
        save(saveImediatly);
    }

    //walls completed with this many pixels
    private static int levelOf(float pixels)
    {
        int level = 0;
        while (level < limitToPassLevel.Length && pixels >= limitToPassLevel[level])
        {
            level++;
        }
        return level;
    }

    //part of the wall in work (levelOf) that these pixels paint
    private static float fractOf(float pixels)
    {
        int level = levelOf(pixels);
        if (level >= limitToPassLevel.Length)
        {
            return 1f;
        }
        int from = level > 0 ? limitToPassLevel[level - 1] : 0;
        return (pixels - from) / (limitToPassLevel[level] - from);
    }

    //after a run: the painted pixels climb the walls, new levels are kept and shown after the end screen
    public void addPixelsFromEndGame()
    {
        int pixels = stats.allColoretPixels;
        int oldLevel = completedLevels;
        int level = levelOf(pixels);
        if (level > oldLevel)
        {
            // Each newly completed wall keeps the current world colour and equipped hat.
            for (int i = oldLevel; i < level; i++)
            {
                colorIdWhenWallCompleted[i] = ColorManager.aktual;
                hatsIdWhenWallCompleted[i] = stats.hats.equiped;
            }
            // Crossing the tenth wall unlocks colour set 8 and hat 9, and the eleventh unlocks hat
            // 16, each only if not yet bought.
            if (oldLevel < 10 && level >= 10)
            {
                if (!ColorManager.sets[8].bought)
                {
                    stats.colorUnlocked = 8;
                }
                if (!stats.hats.bought[9])
                {
                    stats.hatsUnlocked = 9;
                }
            }
            if (oldLevel < 11 && level >= 11 && !stats.hats.bought[16])
            {
                stats.hatsUnlocked = 16;
            }
            completedLevels = level;
            stats.initPixelWallunlock = true;
        }

        int fromLevel = levelOf(wallPixels);
        // The filler starts at the old total and animates to the new one.
        stats.Filler.setFill(fractOf(wallPixels), fromLevel);
        stats.Filler.text.text = string.Format(Language.Get("PIXEL_WALL_NUM"), Math.Min(fromLevel + 1, limitToPassLevel.Length));
        stats.Filler.text.Commit();
        stats.Filler.startFillAnim(fractOf(pixels), level);

        // The old total is kept for prepareGain and the gain animation before wallPixels takes the
        // new total.
        shownPixels = wallPixels;
        wallPixels = pixels;
        save(false);
    }

    //wall index drawn for these pixels: a wall just completed stays drawn full
    private static int drawnLevelOf(float pixels)
    {
        int level = 0;
        while (level < limitToPassLevel.Length - 1 && pixels > limitToPassLevel[level])
        {
            level++;
        }
        return level;
    }

    public void prepareDraw(int level)
    {
        // Leaves global mode so late server answers do not redraw over this wall.
        globalWallPrepareSteps = -1;
        gaining = false;
        drawWall(level, stats.allColoretPixels);
    }

    private void drawWall(int level, float pixels)
    {
        int from = level > 0 ? limitToPassLevel[level - 1] : 0;
        int need = limitToPassLevel[level] - from;
        // Clamped to the wall; e.g. wall index 1 with 2000 pixels: from 1000, need 2000, painted
        // 1000, half filled, "1000 / 2000".
        float painted = Math.Max(0f, Math.Min(pixels - from, need));

        fillWall(painted / need);
        title.text = string.Format(Language.Get("PIXEL_WALL_NUM"), level + 1);
        title.Commit();
        progress.text = string.Format("{0} / {1}", Mathf.FloorToInt(painted), need);
        progress.Commit();

        string shape = string.Empty;
        for (int i = 0; i < gridObjectGenerator.gridObjects.Count; i++)
        {
            // The shape this wall unlocks is the grid object with missionToUnlock -(level + 1),
            // e.g. -1 for the first wall; if none matches, the name is empty.
            if (gridObjectGenerator.gridObjects[i].missionToUnlock == -(level + 1))
            {
                shape = Language.Get(gridObjectGenerator.gridObjects[i].name);
                break;
            }
        }
        info.text = string.Format(Language.Get("PIXELWALL_UNLOCK_SHAPE"), shape);
        info.Commit();
        collectButton.SetActive(false);
    }

    //the painted part of the wall, from the bottom: full rows and one partial row
    private void fillWall(float fract)
    {
        // Returns the previous boxes first, so each redraw starts from an empty wall.
        putBack();
        bg.scale = new Vector3(wallWidth, wallHeight, 1);
        bg.color = ColorManager.sets[ColorManager.aktual].dark;

        // E.g. fract 0.5: 675 cells, 22 full rows (660) and a partial row 15 cells wide at the
        // left.
        float cells = Math.Max(0f, Math.Min(fract, 1f)) * wallWidth * wallHeight;
        int rows = Mathf.FloorToInt(cells / wallWidth);
        float rest = cells - rows * wallWidth;
        Vector3 pos = bg.transform.localPosition;
        float bottom = pos.y - wallHeight * 5f;
        float left = pos.x - wallWidth * 5f;
        if (rows > 0)
        {
            // The centre is set half the block height (rows * 5) above the bottom edge.
            addBox(pos.x, bottom + rows * 5f, wallWidth, rows, pos.z);
        }
        // Less than one cell left is not drawn.
        if (rest >= 1f)
        {
            int width = Mathf.FloorToInt(rest);
            addBox(left + width * 5f, bottom + rows * 10f + 5f, width, 1, pos.z);
        }
    }

    private void addBox(float x, float y, float width, float height, float z)
    {
        Transform t = GridData.pool.Pop();
        t.parent = bg.transform.parent;
        // Set 0.1 off the background in z so the box and wall do not share a depth.
        t.localPosition = new Vector3(x, y, z - 0.1f);
        tk2dSprite sprite = t.GetComponent<tk2dSprite>();
        sprite.scale = new Vector3(width, height, 1);
        sprite.color = ColorManager.coloredColor[1, 0];
        t.gameObject.SetActive(true);
        boxes.Add(t);
    }

    /// <summary>
    /// Resets each box taken by addBox and pushes it back to GridData.pool.
    /// </summary>
    public void putBack()
    {
        for (int i = 0; i < boxes.Count; i++)
        {
            Transform t = boxes[i];
            t.localScale = Vector3.one;
            t.GetComponent<tk2dSprite>().scale = Vector3.one;
            t.GetComponent<BoxScript>().clear();
            t.parent = null;
            t.gameObject.SetActive(false);
            GridData.pool.Push(t);
        }
        boxes.Clear();
    }

    //the wall in work before the last run, shown while the menu comes in
    public void prepareGain()
    {
        globalWallPrepareSteps = -1;
        gaining = false;
        backToEndscreen = true;
        backMenu = MenuManager.menus.endGameMenu;
        drawWall(drawnLevelOf(shownPixels), shownPixels);
    }

    public void gainStart(float speed, bool off)
    {
        // Sized for a gain of about 3 seconds, at least 100 pixels per second; e.g. 800 to 3000
        // runs at 733 per second.
        gainSpeed = Math.Max((gainTarget() - shownPixels) / 3f, 100f);
        gaining = true;
    }

    //the gain stops at the last completed wall, which then stays full
    private float gainTarget()
    {
        // E.g. 2 walls completed and 4000 pixels: the gain stops at 3000, with wall 2 full.
        return completedLevels > 0 ? Math.Min(wallPixels, limitToPassLevel[completedLevels - 1]) : wallPixels;
    }

    void Update()
    {
        if (!gaining)
        {
            return;
        }
        float before = shownPixels;
        float target = gainTarget();
        shownPixels += gainSpeed * Time.deltaTime;
        if (shownPixels >= target)
        {
            shownPixels = target;
            gaining = false;
        }
        // Sound once per wall limit crossed this frame.
        if (levelOf(shownPixels) > levelOf(before))
        {
            stats.audioPlay.playPixelwall();
        }
        drawWall(drawnLevelOf(shownPixels), shownPixels);
        // gaining is now false, so later frames return early and the coroutine starts once.
        if (!gaining)
        {
            StartCoroutine(showUnlock());
        }
    }

    private IEnumerator showUnlock()
    {
        yield return new WaitForSeconds(1f);
        backToEndscreen = false;
        // Marks the pixel wall as the active menu before the unlock screen opens over it.
        stats.menuManager.activeMenu = MenuManager.menus.pixelWall;
        stats.menuManager.unlockMenu.GetComponent<UnlockMenu>().preparPixelwall();
        stats.menuManager.initMenu(MenuManager.menus.unlockShow, 1, 2);
        stats.audioPlay.playUnlock();
    }

    public void back()
    {
        // Back does nothing while the gain animation runs.
        if (gaining)
        {
            return;
        }
        globalWallPrepareSteps = -1;
        if (backToEndscreen)
        {
            backToEndscreen = false;
            if (backMenu == MenuManager.menus.endGameMenu)
            {
                stats.menuManager.initEndGameMenu();
            }
            else
            {
                stats.menuManager.initMenu(backMenu, 1, 1);
            }
        }
        else
        {
            stats.menuManager.initPrevMenu();
        }
    }

    //global wall: one wall of all players, its tiers (tearsData) pay coins; the data come from the score server
    public void preparGlobalWall(MenuManager.menus lastMenu)
    {
        savedLastMenu = lastMenu;
        globalWallPrepareSteps = 0;
        gaining = false;
        claiming = false;
        globalOffline = false;
        // The wall shows the loading text until getGlobaldata raises globalWallPrepareSteps to 1.
        stats.getMe();
        stats.getGlobalPixelwall();
        drawGlobal();
    }

    public int getLevel()
    {
        int level = 0;
        // Counts tiers in list order and stops at the first one not reached, so it relies on tiers
        // in ascending limit order.
        while (level < tearsData.Count && tearsData[level].limit <= fbLeaderBoards.scoresAll)
        {
            level++;
        }
        return level;
    }

    public void getGlobaldata(object data)
    {
        Dictionary<string, object> dict = data as Dictionary<string, object>;
        // A malformed answer is handled like a failed load; tiers lacking limit or reward are
        // skipped below.
        if (dict == null || !dict.ContainsKey("all") || !dict.ContainsKey("tiers") || !(dict["tiers"] is List<object>))
        {
            errorDuringDataLoad("getGlobaldata() - error get - wrong object");
            return;
        }
        tearsData.Clear();
        foreach (object o in (List<object>)dict["tiers"])
        {
            Dictionary<string, object> tier = o as Dictionary<string, object>;
            if (tier != null && tier.ContainsKey("limit") && tier.ContainsKey("reward"))
            {
                tearsData.Add(new TearsData(Convert.ToInt64(tier["limit"]), Convert.ToDouble(tier["reward"])));
            }
        }
        fbLeaderBoards.scoresAll = Convert.ToInt64(dict["all"]);
        // Keeps the highest tier count seen, even if a later answer is lower.
        globalDataProgres = Mathf.Max(globalDataProgres, getLevel());
        globalOffline = false;
        if (globalWallPrepareSteps >= 0)
        {
            globalWallPrepareSteps++;
            drawGlobal();
        }
    }

    //the score server or Facebook gave no answer: the global wall shows the offline state
    public void errorDuringDataLoad(string error)
    {
        Debug.Log("PixelWallMenu: " + error);
        globalOffline = true;
        // Clears a pending claim so the collect flow is not left blocked.
        claiming = false;
        if (globalWallPrepareSteps >= 0)
        {
            drawGlobal();
        }
    }

    private int claimedTears()
    {
        if (fbLeaderBoards.meIndex >= 0 && fbLeaderBoards.meIndex < fbLeaderBoards.data.Count)
        {
            return fbLeaderBoards.data[fbLeaderBoards.meIndex].tearClaimed;
        }
        // With no own entry, the maximum value keeps the collect button hidden and collectTears
        // returning.
        return int.MaxValue;
    }

    private void drawGlobal()
    {
        title.text = Language.Get("MENU_GLOBAL_WALL");
        title.Commit();
        if (globalOffline || globalWallPrepareSteps < 1)
        {
            fillWall(0f);
            progress.text = Language.Get(globalOffline ? "GLOBALWALL_OFFLINE" : "GLOBALWALL_LOADING");
            progress.Commit();
            info.text = string.Empty;
            info.Commit();
            collectButton.SetActive(false);
            return;
        }
        long all = fbLeaderBoards.scoresAll;
        int level = getLevel();
        long from = level > 0 ? tearsData[level - 1].limit : 0;
        long to = level < tearsData.Count ? tearsData[level].limit : from;
        // E.g. tiers at 1,000,000 and 5,000,000 with 3,000,000 painted: fill 0.5. With every tier
        // reached, from equals to and the wall is full.
        fillWall(to > from ? (float)(all - from) / (to - from) : 1f);
        progress.text = string.Format(Language.Get("GLOBALWALL_STATUS_ALL_PAINTED"), Mission.addColorSymbols(all.ToString()));
        progress.Commit();
        info.text = level < tearsData.Count ? string.Format(Language.Get("GLOBALWALL_STATUS_MORE"), Mission.addColorSymbols((to - all).ToString())) : string.Empty;
        info.Commit();
        collectButton.SetActive(!claiming && level > claimedTears());
    }

    //collect button: claims the coins of the tiers reached this week
    public void collectTears()
    {
        int level = getLevel();
        if (claiming || globalOffline || stats.facebookUserIdHash == null || level <= claimedTears())
        {
            return;
        }
        claiming = true;
        // Unix seconds of the leaderboard reset; the claim covers the seven days before it.
        double end = Math.Floor((fbLeaderBoards.when.AddSeconds(fbLeaderBoards.resetAfter) - new DateTime(1970, 1, 1)).TotalSeconds);
        stats.sendClaimedTears(level, end - 7 * 24 * 3600, end);
        // Redraws with claiming set, which hides the collect button.
        drawGlobal();
    }

    public void tierLevelSend(bool ok)
    {
        claiming = false;
        if (ok)
        {
            int level = getLevel();
            int claimed = claimedTears();
            if (claimed < level)
            {
                double coins = 0;
                // Adds the rewards of each tier between the claimed one and the one reached; e.g.
                // claimed 1 and level 3 adds tiers 1 and 2.
                for (int i = claimed; i < level; i++)
                {
                    coins += tearsData[i].rewrd;
                }
                fbLeaderBoards.data[fbLeaderBoards.meIndex].tearClaimed = level;
                stats.claimedCoins += (int)coins;
                // claimedCoins gets the plain sum, while the coins added are that sum truncated to
                // int and then multiplied by gainCoinMultiplier.
                stats.addCoin((int)coins * stats.gainCoinMultiplier, false);
            }
        }
        if (globalWallPrepareSteps >= 0)
        {
            drawGlobal();
        }
    }
}

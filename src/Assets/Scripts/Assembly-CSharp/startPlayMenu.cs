/*
 * Runs the start-size menu, where each startN entry point selects size N. startPrevious then
 * either begins the game with that size or opens a dialog explaining why it cannot. realyPrew
 * holds the last size actually started, saved under prevKey, and previous falls back to it
 * whenever a selection is refused. Prices, missions and locks come from the selectSizeButton
 * array, and buttons[0].stats serves as the StatsManager for most checks.
 */
using UnityEngine;
using AssemblyCSharp;


public class startPlayMenu : MonoBehaviour
{
    private const string prevKey = "prevStartSizeSaveKey";
    public GridManager gridManager;
    public selectSizeButton[] buttons;
    public int previous = 1;
    public int realyPrew = 1;
    public tk2dTextMesh prevCoins;
    public Transform button;
    public DialogContainer dialog;
    public MenuManager menuManager;
    bool loaded;

    public void putBack()
    {
        foreach (selectSizeButton but in buttons)
        {
            but.putBack();
        }
    }

    public void start1()
    {
        previous = 1;
        startPrevious();
    }

    public void start2()
    {
        previous = 2;
        startPrevious();
    }

    public void start3()
    {
        previous = 3;
        startPrevious();
    }
    public void start4()
    {
        previous = 4;
        startPrevious();
    }

    public void start5()
    {
        previous = 5;
        startPrevious();
    }
    public void start6()
    {
        previous = 6;
        startPrevious();
    }

    /// <summary>
    /// Dialog callback for an early unlock, where num is the size passed as the dialog parameter
    /// because previous has already been reset by then. It charges 25 coins per missing mission
    /// here and the button price through pay, which matches the total the dialog showed.
    /// </summary>
    public void unlockClic(int num,string str)
    {
        buttons[num - 1].stats.addCoin(-((buttons[num - 1].mission - buttons[0].stats.finishedMissions) * 25), false);
        buttons[num - 1].pay();
        DataSaver.SetInt(prevKey, num);
        gridManager.startPlay(num);
        realyPrew = num;
    }

    public void startPrevious()
    {
        // Checks run in order: mission lock, pixel-wall lock, price, then start. For mission 5
        // with 2 finished and a price of 10, unlocking costs 3 * 25 + 10 = 85. With fewer coins
        // than that, the dialog offers to buy coins, and otherwise it offers the unlock.
        if(buttons[previous - 1].mission > buttons[0].stats.finishedMissions && !buttons[0].stats.startSizeSee[previous - 1])
        {
            int cost = (buttons[previous - 1].mission - buttons[0].stats.finishedMissions) * 25;
            if (buttons[previous - 1].cost + cost > buttons[previous - 1].stats.coins)
            {
                buttons[0].stats.dialog.initDialog(string.Format(Language.Get("STARTSIZE_MORE_MISSION"), buttons[previous - 1].mission - buttons[0].stats.finishedMissions, Language.Get(((buttons[previous - 1].mission - buttons[0].stats.finishedMissions > 1) ? "MISSIONS" : "MISSION"))), Language.Get("BUY_COINS"), Language.Get("NOPE"), menuManager.initCoinMenuCallback, -1, string.Empty, null, 0, string.Empty, cost + buttons[previous - 1].cost);
            }
            else
            {
                buttons[0].stats.dialog.initDialog(string.Format(Language.Get("STARTSIZE_MORE_MISSION"), buttons[previous - 1].mission - buttons[0].stats.finishedMissions, Language.Get(((buttons[previous - 1].mission - buttons[0].stats.finishedMissions > 1) ? "MISSIONS" : "MISSION"))), Language.Get("UNLOCK_START"), Language.Get("NOPE"), unlockClic, previous, string.Empty, null, 0, string.Empty, cost + buttons[previous - 1].cost);
            }
            previous = realyPrew;
        }
        else if (buttons[previous - 1].mission < 0 && buttons[previous - 1].stats.allColoretPixels < PixelWallMenu.limitToPassLevel[-buttons[previous - 1].mission])
        {
            // The number shown is 1 - mission, for example 3 for mission -2.
            buttons[0].stats.dialog.initDialog(string.Format(Language.Get("STARTSIZE_PIXELWALL_LOCK"), 1 - buttons[previous - 1].mission), Language.Get("OK"), string.Empty, null, 0, string.Empty, null, 0, string.Empty, -1);
            previous = realyPrew;
        }
        else if (buttons[previous - 1].cost > buttons[previous - 1].stats.coins && buttons[previous - 1].cost > 0)
        {
            // Only a positive price can block the start.
            dialog.initDialog(Language.Get("DIALOG_NO_COINS"), Language.Get("BUY_COINS"), Language.Get("OK"), menuManager.initCoinMenuCallback, -1, string.Empty, null, 0, string.Empty, buttons[previous - 1].cost);
            previous = realyPrew;
        }
        else
        {
            DataSaver.SetInt(prevKey, previous);
            buttons[previous - 1].pay();
            gridManager.startPlay(previous);
            realyPrew = previous;
        }
    }

    /// <summary>
    /// load runs once to restore the saved size, and the tutorial dialog appears only the first
    /// time. Both previous and the buttons are reset before the remembered size's price is shown.
    /// </summary>
    public void initDraw(int hatSpriteId, int heroSpreiteId)
    {
        if(!loaded)
        {
            load();
        }
        if (!buttons[0].stats.starSizeDisplayed)
        {
            dialog.initDialogMenuTutorial(Language.Get("GOOD_JOB"), Language.Get("CAN_SELECT_SIZE"), Language.Get("OK"), MenuManager.menus.selectSize, null);
            buttons[0].stats.starSizeDisplayed = true;
        }
        previous = realyPrew;
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].init(hatSpriteId, heroSpreiteId);
        }
        if (buttons[(realyPrew - 1)].cost == 0)
        {
            prevCoins.text = Language.Get("FREE");
        }
        else
        {
            prevCoins.text = buttons[previous - 1].cost.ToString();
        }
        prevCoins.Commit();
    }

    void load()
    {
        previous = realyPrew = DataSaver.GetInt(prevKey, 1);
        loaded = true;
    }


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}

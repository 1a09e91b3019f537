/*
 * Represents one starting-size option on the size menu. It decides whether the option is locked,
 * shows its price or unlock requirement, and draws a preview of the hero at that size from pooled
 * grid tiles. init calls setPlayerBG, which takes tiles from GridData.pool, and putBack returns
 * them, so putBack must run before the next init or tiles pile up. pay charges the price and
 * records the size in stats.startSizeSee.
 */
using UnityEngine;
using AssemblyCSharp;

public class selectSizeButton : MonoBehaviour
{
    public int cost;
    public int size = 1;
    public int mission;
    public StatsManager stats;
    public tk2dTextMesh missionTxt;
    public Transform downButton;
    public tk2dTextMesh costText;
    public tk2dSprite hat;
    public tk2dSprite hero;
    public GameObject newLabel;
    public GameObject numLabel;

    // Use this for initialization
    void Start()
    {
    }

    public void pay()
    {
        stats.addCoin(-cost, false);
        // size is 1-based while startSizeSee is 0-based, so size 3 marks entry 2.
        stats.startSizeSee[size - 1] = true;
    }

    public void init(int hatSpriteId, int heroSpriteId)
    {
        // A negative mission gates the option by pixel-wall progress, with -mission indexing
        // limitToPassLevel. Otherwise mission is the number of finished missions needed, unless
        // the size was already bought.
        if (mission < 0)
        {
            if(stats.allColoretPixels < PixelWallMenu.limitToPassLevel[-mission])
            {
                missionTxt.gameObject.SetActive(true);
                missionTxt.text = "?";
                missionTxt.Commit();
                downButton.gameObject.SetActive(false);
                newLabel.SetActive(false);
                hero.transform.gameObject.SetActive(false);
                numLabel.SetActive(false);
            }
            else
            {
                missionTxt.gameObject.SetActive(false);
                downButton.gameObject.SetActive(true);
                if (cost > 0)
                {
                    costText.text = cost.ToString();
                }
                else
                {
                    costText.text = Language.Get("FREE");
                }
                costText.Commit();
                newLabel.SetActive(!stats.startSizeSee[size - 1]);
                hero.transform.gameObject.SetActive(true);
                numLabel.SetActive(true);
            }
        }
        else if (stats.finishedMissions >= mission || stats.startSizeSee[size - 1])
        {
            missionTxt.gameObject.SetActive(false);
            downButton.gameObject.SetActive(true);
            if (cost > 0)
            {
                costText.text = cost.ToString();
            }
            else
            {
                costText.text = Language.Get("FREE");
            }
            costText.Commit();
            newLabel.SetActive(!stats.startSizeSee[size - 1]);
        }
        else
        {
            missionTxt.gameObject.SetActive(true);
            // Shows how many missions are still needed, for example 2 with the plural MISSIONS
            // when mission is 5 and 3 are finished, or 1 with MISSION when 4 are finished.
            missionTxt.text = string.Format(Language.Get("SELECT_SIZE_MISSIONS"), mission - stats.finishedMissions, Language.Get(((mission - stats.finishedMissions > 1) ? "MISSIONS" : "MISSION")));
            missionTxt.setTextDirty();
            missionTxt.Commit();
            downButton.gameObject.SetActive(false);
            newLabel.SetActive(false);
        }
        if(hatSpriteId >= 0)
        {
            hat.spriteId = hatSpriteId;
        }
        // The hat stays hidden for size 6 and whenever the hat sprite id is negative.
        hat.gameObject.SetActive(hatSpriteId >= 0 && size != 6);
        hero.spriteId = heroSpriteId;
        setPlayerBG();
    }

    public void setPlayerBG()
    {
        if(this.size == 1)
        {
            return;
        }
        // The local size shadows the field, size 6 is drawn as 16 columns, and rows are capped at
        // 12.
        int size = this.size;
        if (this.size == 6)
        {
            size = 16;
        }
        for (int y = 0; y < size; y++)
        {
            for (int x = 0; x < (size >= 12 ? 12 : size); x++)
            {
                if(x == 0 && y == 0)
                {
                    continue;
                }
                Transform tran = GridData.pool.Pop();
                tran.parent = hero.transform;
                // Columns alternate around the hero, so y 1 goes to x -10, y 2 to 10, y 3 to -20
                // and y 4 to 20, while x raises the tile by 10 per row. Cell 0,0 is skipped
                // because the hero fills it, so size 2 adds 3 tiles and size 6 adds 16 * 12 - 1 =
                // 191.
                tran.localPosition = new Vector3((y % 2 == 1 ? -((y + 1) / 2 * 10) : ((y) / 2 * 10)), x * 10, 1);
                tran.gameObject.SetActive(true);
                if (stats.hats.equiped == 13)
                {
                    tran.GetComponent<tk2dSprite>().spriteId = 169;
                }
                tran.GetComponent<tk2dSprite>().color = Color.white;
            }
        }
    }

    public void putBack()
    {
        Transform ch;
        // Detaches every child of the hero, not only grid tiles, and clears each one through its
        // BoxScript before pooling it.
        while (hero.transform.childCount > 0)
        {
            ch = hero.transform.GetChild(0);
            ch.parent = null;
            ch.gameObject.SetActive(false);
            ch.GetComponent<BoxScript>().clear();
            GridData.pool.Push(ch);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}

/*
 * Lists the eleven pixel walls as buttons, each showing its progress and a new label on completed
 * walls not yet opened. The seen flags are stored as one bitmask in DataSaver, loaded in Awake and
 * written by save. preparDraw creates the buttons once, then refreshes their texts from the total
 * painted pixels. wallClick marks a completed wall as seen and opens the PixelWallMenu on it.
 */
using AssemblyCSharp;
using UnityEngine;

public class PixelWallSelect : MonoBehaviour
{
    /// <summary>
    /// Bit i set means wall i was opened after completion; e.g. walls 0 and 2 give mask 5.
    /// </summary>
    public const string seeKey = "PixelWallSeeMask";
    public const float buttonStep = 110f;

    public PixelWallMenu pixelWall;
    public StatsManager stats;
    //first wall button, cloned for the others; children "name", "condition", "newLabel"
    public Transform button;
    //completed walls the player has looked at (the rest get the new label)
    public bool[] see = new bool[PixelWallMenu.limitToPassLevel.Length];

    private Transform[] buttons;

    void Awake()
    {
        int mask = DataSaver.GetInt(seeKey, 0);
        for (int i = 0; i < see.Length; i++)
        {
            see[i] = (mask & (1 << i)) != 0;
        }
    }

    public void save()
    {
        int mask = 0;
        for (int i = 0; i < see.Length; i++)
        {
            if (see[i])
            {
                mask |= 1 << i;
            }
        }
        DataSaver.SetInt(seeKey, mask);
    }

    public void reset()
    {
        // Only clears the flags in memory; save has to be called to store them.
        for (int i = 0; i < see.Length; i++)
        {
            see[i] = false;
        }
    }

    public void preparDraw()
    {
        // Created once and stacked downward, 110 units apart.
        if (buttons == null)
        {
            buttons = new Transform[PixelWallMenu.limitToPassLevel.Length];
            for (int i = 0; i < buttons.Length; i++)
            {
                Transform t = i == 0 ? button : (Transform)Instantiate(button);
                t.parent = button.parent;
                t.localPosition = button.localPosition - new Vector3(0, buttonStep * i, 0);
                t.name = "wall" + (i + 1);
                tk2dButton bt = t.GetComponent<tk2dButton>();
                bt.targetObject = gameObject;
                bt.messageName = "wallClick";
                bt.messageParam = i.ToString();
                buttons[i] = t;
            }
        }

        int pixels = stats.allColoretPixels;
        for (int i = 0; i < buttons.Length; i++)
        {
            int limit = PixelWallMenu.limitToPassLevel[i];
            int from = i > 0 ? PixelWallMenu.limitToPassLevel[i - 1] : 0;
            tk2dTextMesh text = buttons[i].FindChild("name").GetComponent<tk2dTextMesh>();
            text.text = string.Format(Language.Get("PIXEL_WALL_NUM"), i + 1);
            text.Commit();

            text = buttons[i].FindChild("condition").GetComponent<tk2dTextMesh>();
            // Three states: completed (its limit), in work (pixels over the previous limit out of
            // the span), or still locked.
            if (pixels >= limit)
            {
                text.text = string.Format(Language.Get("PIXELWALL_UNLOCK_PAINTED"), limit);
            }
            else if (pixels >= from)
            {
                text.text = string.Format("{0} / {1}", pixels - from, limit - from);
            }
            else
            {
                text.text = string.Format(Language.Get("WALLPAPER_MENU_FINISH_MORE"), i, from);
            }
            text.Commit();

            buttons[i].FindChild("newLabel").gameObject.SetActive(!see[i] && pixels >= limit);
            // A wall opens once the previous one is completed; wall 1 needs 0 pixels.
            buttons[i].GetComponent<tk2dButton>().enabled = pixels >= from;
        }
    }

    public void wallClick(string param)
    {
        int i = int.Parse(param);
        if (stats.allColoretPixels >= PixelWallMenu.limitToPassLevel[i])
        {
            // Only a completed wall counts as seen; the flag is written when save is called.
            see[i] = true;
        }
        pixelWall.prepareDraw(i);
        stats.menuManager.initPixelWallMenu();
    }
}

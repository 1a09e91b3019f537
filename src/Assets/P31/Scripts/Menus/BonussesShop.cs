/*
 * Builds and stacks the list of power-up upgrade items in the shop menu. createItems runs once,
 * cloning a single template item until there is one per power-up, giving each its index, and
 * wiring its buttons. prepareDraw redraws every item and opens only the one the player left for
 * the coin shop. layout places items from the top down and leaves extra room under an open
 * description. toBuyBonusses counts the upgrades that are affordable, unlocked and not yet seen.
 */
using AssemblyCSharp;
using UnityEngine;

public class BonussesShop : MonoBehaviour
{
    /// <summary>
    /// Vertical distance between items; infoStep is added below an item whose description is open.
    /// </summary>
    public const float itemStep = 130f;
    public const float infoStep = 120f;

    //sprites of the power-ups in play (GridData), by BonusItem index
    public static int[] bonusInGameSpriteId = new int[] { 122, 132, 130, 150, 94, 153, 181, 182 };

    public StatsManager stats;
    //holds one BonusItem, cloned for the other power-ups
    public Transform holder;
    //item to reopen when the player comes back from the coin shop
    public int backIndex = -1;

    private Vector3 firstPos;
    /// <summary>
    /// Awake and prepareDraw both call createItems; this guard keeps the cloning to one pass.
    /// </summary>
    private bool created = false;

    void Awake()
    {
        createItems();
    }

    private void createItems()
    {
        if (created)
        {
            return;
        }
        created = true;
        Transform template = holder.GetChild(0);
        firstPos = template.localPosition;
        // Each Instantiate is parented to holder, raising childCount until there is one child per
        // bonusNames entry (8).
        while (holder.childCount < BonusItem.bonusNames.Length)
        {
            Transform clone = (Transform)Instantiate(template);
            clone.parent = holder;
        }
        for (int i = 0; i < holder.childCount; i++)
        {
            Transform t = holder.GetChild(i);
            t.name = "bonus" + i;
            BonusItem item = t.GetComponent<BonusItem>();
            // Child order becomes the power-up index used in all the BonusItem tables.
            item.bId = i;
            item.shop = this;
            tk2dButton bt = t.GetComponent<tk2dButton>();
            bt.targetObject = t.gameObject;
            bt.messageName = "showHide";
            item.buyButton.targetObject = t.gameObject;
            item.buyButton.messageName = "click";
            // All descriptions start closed, so layout begins with the plain itemStep spacing.
            item.infoHolder.gameObject.SetActive(false);
        }
        layout();
    }

    public void layout()
    {
        // E.g. with item 1 open: item 0 at y, item 1 at y - 130, item 2 at y - 380.
        float y = firstPos.y;
        for (int i = 0; i < holder.childCount; i++)
        {
            Transform t = holder.GetChild(i);
            t.localPosition = new Vector3(firstPos.x, y, firstPos.z);
            y -= itemStep;
            if (t.GetComponent<BonusItem>().infoHolder.gameObject.activeSelf)
            {
                y -= infoStep;
            }
        }
    }

    public void prepareDraw()
    {
        createItems();
        for (int i = 0; i < holder.childCount; i++)
        {
            BonusItem item = holder.GetChild(i).GetComponent<BonusItem>();
            // Only the item left for the coin shop (backIndex) comes back with its description
            // open; -1 opens none.
            item.infoHolder.gameObject.SetActive(item.bId == backIndex);
            item.preparDraw();
        }
        layout();
        // Consumed here, so later openings show every item closed.
        backIndex = -1;
    }

    //upgrades the player can buy and has not seen yet (the shop counters); no upgrade waits for the pixel wall
    public int toBuyBonusses(int coins, int missions, bool unlockPixWall)
    {
        int count = 0;
        for (int i = 0; i < BonusItem.bonusNames.Length; i++)
        {
            int level = gridObjectGenerator.allowedBonuses[i];
            // E.g. coins 500, missions 10, power-up 0 at level 1: 300 <= 500 and 8 <= 10, so it
            // counts while isSeeBonuses[0] <= 1.
            if (level < BonusItem.maxBonusIndividualLevel[i] && BonusItem.costs[i, level] <= coins && BonusItem.missionLock[i, level] <= missions && gridObjectGenerator.isSeeBonuses[i] <= level)
            {
                count++;
            }
        }
        return count;
    }
}

/*
 * Builds a shop of four mega-token packs and buys them through Google in-app billing. Awake clones
 * the template button into a grid and fills in each pack's amount, savings label and fallback
 * price. Click either fetches the store product list first or starts a purchase, and inAppOK,
 * inAppNo and purchaseOK are one-shot event handlers that unsubscribe themselves. prepareDraw
 * borrows BUY labels from MenuManager.buyTextPool and shows the mega-token balance, and putBack
 * returns those labels and shows the ordinary coin balance. drawCost replaces the fallback prices
 * with store prices once products are known.
 */
using UnityEngine;
using System.Collections.Generic;

public class megatokenMenu : MonoBehaviour
{
    /// <summary>
    /// The three static arrays are parallel, so index i gives a pack's token amount, fallback price
    /// and savings figure, and Awake builds one button per entry of count.
    /// </summary>
    public static int[] count = { 10, 40, 100, 300 };
    public static float[] cost = { 1.99f, 4.99f, 9.99f, 19.99f };
    public static int[] save = { 0, 60, 100, 200 };
    public Transform holder;
    public StatsManager stats;
    public tk2dTextMesh tokenCount;
    public Transform button;
    public List<tk2dTextMesh> costs = new List<tk2dTextMesh>(4);
    int id;

    void Awake()
    {
        Transform tran;
        for (int i = 0; i < count.Length; i++)
        {
            if (i != 0)
            {
                tran = (Transform)Instantiate(button);
                tran.parent = button.parent;
                // Clones go in two columns, with odd indices on the right at x 150 and even ones
                // on the left at -150, and integer division i / 2 picks the row, so i 1 lands at y
                // -280 and i 2 and 3 both at -570. The original button keeps its own position.
                tran.localPosition = new Vector3(((i % 2 == 1) ? 150 : -150), -280 - (290 * (i / 2)), 0.5f);
            }
            else
            {
                tran = button;
            }
            // The index becomes the button's message parameter, which Click parses back into id.
            tran.GetComponent<tk2dButton>().messageParam = i.ToString();
            tk2dTextMesh txt = tran.FindChild("coinIco/coinNum").GetComponent<tk2dTextMesh>();
            txt.text = count[i].ToString();
            txt.Commit();
            txt = tran.FindChild("saveText").GetComponent<tk2dTextMesh>();
            if (save[i] > 0)
            {
                // The last pack gets the blinking BEST_DEAL label instead of a percentage. German,
                // Italian and Portuguese get a smaller scale than other languages, and French
                // keeps the label's existing scale.
                if (i == 3)
                {
                    txt.text = Language.Get("BEST_DEAL");
                    txt.LineSpacing = -5;
                    LanguageCode lang = Language.CurrentLanguage();
                    if (lang == LanguageCode.DE || lang == LanguageCode.IT || lang == LanguageCode.PT)
                    {
                        txt.scale = new Vector3(1.25f, 1.25f, 1f);
                    }
                    else if(lang != LanguageCode.FR)
                    {
                        txt.scale = new Vector3(1.5f, 1.5f, 1f);
                    }
                    txt.GetComponent<ColorBlick>().startBlicking(0, false);
                }
                else
                {
                    // The SAVE format string receives the savings figure, for example 60 for pack
                    // 1, while a figure of 0, as for pack 0, hides the label.
                    txt.text = string.Format(Language.Get("SAVE"), save[i]);
                    txt.LineSpacing = 0f;
                }
                txt.Commit();
                txt.gameObject.SetActive(true);
            }
            else
            {
                txt.gameObject.SetActive(false);
            }
            txt = tran.FindChild("buy/cost").GetComponent<tk2dTextMesh>();
            // This is a fallback until drawCost has store data, and 4.99f formats as $4.99.
            txt.text = cost[i].ToString("$#.##");
            txt.Commit();
            costs.Add(txt);
        }
    }

    /// <summary>
    /// Undoes prepareDraw by detaching every BUY label under the holder's children, pushing it back
    /// to the shared pool and showing the regular coin balance again.
    /// </summary>
    public void putBack()
    {
        Transform tran;
        for (int i = 0; i < holder.childCount; i++)
        {
            tran = holder.GetChild(i);
            Transform buy = tran.FindChild("buy/zBuyText");
            if (buy != null)
            {
                buy.gameObject.SetActive(false);
                buy.parent = null;
                MenuManager.buyTextPool.Push(buy);
            }
        }
        tokenCount.text = stats.coins.ToString();
        tokenCount.Commit();
    }


    /// <summary>
    /// Runs after a product query started by Click succeeds. It retries Click with the stored id
    /// only when the list is non-empty, and otherwise it only hides the waiting indicator.
    /// </summary>
    public void inAppOK( List<GooglePurchase> pList, List<GoogleSkuInfo> infoList)
    {
        GoogleIABManager.queryInventorySucceededEvent -= inAppOK;
        GoogleIABManager.queryInventoryFailedEvent -= inAppNo;
        stats.menuManager.showWaiting(false);
        if (stats.inAppProducts.Count > 0)
        {
            Click(id.ToString());
        }
    }

    /// <summary>
    /// One failure handler serves both the inventory query and a purchase, so it detaches all four
    /// subscriptions whichever event fired.
    /// </summary>
    public void inAppNo(string error)
    {
        GoogleIABManager.queryInventorySucceededEvent -= inAppOK;
        GoogleIABManager.queryInventoryFailedEvent -= inAppNo;
        GoogleIABManager.purchaseSucceededEvent -= purchaseOK;
        GoogleIABManager.purchaseFailedEvent -= inAppNo;
        stats.dialog.initDialog(Language.Get("INAPP_FAILED"), Language.Get("OK"), string.Empty, null, 0, string.Empty, null, 0, string.Empty, -1);
        stats.menuManager.showWaiting(false);
    }

    public void Click(string param)
    {
        // A non-numeric parameter leaves id at 0, which selects the first pack.
        int.TryParse(param, out id);
        if (stats.inAppProducts == null)
        {
            // With no product list yet, this subscribes for the query result and fetches the list,
            // and inAppOK then calls Click again with the same id.
            GoogleIABManager.queryInventorySucceededEvent += inAppOK;
            GoogleIABManager.queryInventoryFailedEvent += inAppNo;
            stats.menuManager.showWaiting(true);
            stats.getInappproducts();
        }
        else if (buyCoinButton.INAPP_NAMES.Length > id + 5)
        {
            // Pack ids 0 to 3 map to INAPP_NAMES entries 5 to 8, so id 2 buys INAPP_NAMES[7]. An
            // id with no such entry does nothing.
            GoogleIABManager.purchaseSucceededEvent += purchaseOK;
            GoogleIABManager.purchaseFailedEvent += inAppNo;
            stats.menuManager.showWaiting(true);
            GoogleIAB.purchaseProduct(buyCoinButton.INAPP_NAMES[id + 5]);
        }
    }

    public void purchaseOK(GooglePurchase purchase)
    {
        GoogleIABManager.purchaseSucceededEvent -= purchaseOK;
        GoogleIABManager.purchaseFailedEvent -= inAppNo;
        stats.inAppBought(purchase);
        stats.menuManager.showWaiting(false);
        prepareDraw();
    }

    /// <summary>
    /// Each price label starts hidden and is shown only when a store product id matches
    /// INAPP_NAMES[i + 5], so with no product list every price stays hidden.
    /// </summary>
    public void drawCost()
    {
        for (int i = 0; i < costs.Count; i++)
        {
            costs[i].gameObject.SetActive(false);
            if (stats.inAppProducts != null)
            {
                for (int j = 0; j < stats.inAppProducts.Count; j++)
                {
                    if (stats.inAppProducts[j].productId == buyCoinButton.INAPP_NAMES[(i + 5)])
                    {
                        costs[i].gameObject.SetActive(true);
                        costs[i].text = stats.inAppProducts[j].price;
                        costs[i].Commit();
                        break;
                    }
                }
            }
        }
    }

    public void prepareDraw()
    {
        // A missing or empty list triggers a fetch, but drawCost still runs at once with the
        // current list.
        if (stats.inAppProducts == null || stats.inAppProducts.Count < 1)
        {
            stats.getInappproducts();
        }
        drawCost();
        Transform tran;
        Transform buy;
        tk2dTextMesh txt;
        for (int i = 0; i < holder.childCount; i++)
        {
            tran = holder.GetChild(i);
            // Children that already hold a BUY label are skipped, so a second call without putBack
            // takes no extra label from the pool.
            if (tran.FindChild("buy/zBuyText") == null)
            {
                buy = tran.FindChild("buy");
                tran = MenuManager.buyTextPool.Pop();
                tran.gameObject.SetActive(true);
                tran.parent = buy;
                tran.localPosition = new Vector3(0f, 15f, -0.1f);
                txt = tran.GetComponent<tk2dTextMesh>();
                txt.text = "BUY";
                txt.Commit();
            }
        }

        tokenCount.text = stats.megaTokens.ToString();
        tokenCount.Commit();
    }

    // Update is called once per frame
    void Update()
    {
    }
}

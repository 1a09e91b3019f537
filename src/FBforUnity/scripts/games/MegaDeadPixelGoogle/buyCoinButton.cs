/*
 * Drives one shop button that sells coins or another Google in-app item chosen by id, which
 * indexes the static tables below. Awake fills the labels from those tables, and redrawCost later
 * swaps the dollar price for the store's price string. Click first asks stats to load the product
 * list and subscribes inAppOK and inAppNo; on success inAppOK calls Click again, which then starts
 * the purchase and subscribes purchaseOK and inAppNo. Each handler unsubscribes the events of the
 * request it ends, so the button reacts only to its own pending request. repaint borrows a "BUY"
 * label from MenuManager.buyTextPool and putBack returns it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class buyCoinButton : MonoBehaviour
{
    public float cost;			//in dollars

    public tk2dTextMesh coins;
    public tk2dTextMesh pound;
    public tk2dTextMesh savePercent;
    public tk2dSprite button;
    public tk2dTextMesh buy;
    public GameObject equiped;
    public StatsManager stats;
    public int id;
    public GameObject samsungFreeLabel;

    /// <summary>
    /// Coin counts per id 0 to 4; -1 at id 4 makes Awake skip both the count text and the savings
    /// label.
    /// </summary>
    public static int[] COINST_TO_BUY = new int[] { 1500, 5000, 15000, 50000, -1 };
    /// <summary>
    /// Bonus coins already counted in COINST_TO_BUY for the same id, used only to compute the
    /// savings percent.
    /// </summary>
    public static int[] EXTRA_COINS = new int[] { 0, 1250, 7500, 35000, 0 };
    /// <summary>
    /// Store product ids per id; longer than the coin tables, so ids 5 and up are used only for
    /// price lookup and purchase.
    /// </summary>
    public static string[] INAPP_NAMES = new string[] { "com.zalrizo.megadeadpixel.android.velrarex.coins1", "com.zalrizo.megadeadpixel.android.velrarex.coins2", "com.zalrizo.megadeadpixel.android.velrarex.coins3", "com.zalrizo.megadeadpixel.android.velrarex.coins4", "com.zalrizo.megadeadpixel.android.velrarex.coinsdoubler","com.zalrizo.megadeadpixel.android.velrarex.tokens1","com.zalrizo.megadeadpixel.android.velrarex.tokens2","com.zalrizo.megadeadpixel.android.velrarex.tokens3","com.zalrizo.megadeadpixel.android.velrarex.tokens4", "com.zalrizo.megadeadpixel.android.velrarex.shapecreator" ,"com.zalrizo.megadeadpixel.android.velrarex.removeads"};

    public void putBack()
    {
        // Clearing buy lets the next repaint pop a fresh label instead of reusing one already
        // returned to the pool.
        if (buy != null)
        {
            buy.gameObject.SetActive(false);
            MenuManager.buyTextPool.Push(buy.transform);
            buy = null;
        }
    }

    public void redrawCost()
    {
        // Hidden first, so the price stays hidden when the product list is not loaded or has no
        // entry for this id.
        pound.gameObject.SetActive(false);

        //get the current currency for the cost
        if (stats.inAppProducts == null)
            return;

        for (int i = 0; i < stats.inAppProducts.Count; i++)
        {
            if (stats.inAppProducts[i].productId == INAPP_NAMES[id])
            {
                pound.gameObject.SetActive(true);
                pound.text = stats.inAppProducts[i].price;
                pound.Commit();
                break;
            }
        }
    }

    public void repaint()
    {
        if (buy == null)
        {
            // Runs only while buy is null, so repeated repaints never take more than one label
            // from the pool.
            Transform go = MenuManager.buyTextPool.Pop();
            go.parent = button.transform;
            go.localPosition = new Vector3(0, 15, -0.1f);
            go.gameObject.SetActive(true);
            buy = go.GetComponent<tk2dTextMesh>();
            buy.text = "BUY";
            buy.Commit();
        }

        if (samsungFreeLabel != null)
        {
            samsungFreeLabel.SetActive(false);
        }

        if (id == 4)	//special case for doubler
        {
            // A multiplier above 1 means the doubler is owned: show the equipped marker and
            // disable the button to block a second purchase.
            if (stats.gainCoinMultiplier > 1)
            {
                button.gameObject.SetActive(false);
                equiped.SetActive(true);
                GetComponent<tk2dButton>().enabled = false;
            }
            else
            {
                button.gameObject.SetActive(true);
                equiped.SetActive(false);
                GetComponent<tk2dButton>().enabled = true;
            }
        }
    }

    void Awake()
    {
        //text
        if (id >= COINST_TO_BUY.Length)	//don't need to set text for remove ads (nor the shape creator, id 9)
        {
            switch (Language.CurrentLanguage())
            {
                case LanguageCode.IT:
                    coins.scale = new Vector3(0.6f, 0.6f, 1);
                    break;
                case LanguageCode.DE:
                case LanguageCode.ES:
                    coins.scale = new Vector3(0.7f, 0.7f, 1);
                    break;
                case LanguageCode.FR:
                case LanguageCode.PT:
                    coins.scale = new Vector3(0.75f, 0.75f, 1);
                    break;
                case LanguageCode.JA:
                    coins.scale = new Vector3(0.9f, 0.9f, 1);
                    break;
                default:
                    coins.scale = Vector3.one;
                    break;
            }
        }
        else
        {
            if (COINST_TO_BUY[id] != -1)
            {
                coins.text = COINST_TO_BUY[id] > 0 ? COINST_TO_BUY[id].ToString() : "DOUBLE\nCOINS";
                coins.Commit();
            }

            // Starting dollar price; redrawCost replaces it once store prices are known.
            pound.text = "$" + cost.ToString();
            pound.Commit();

            //Percentage
            if (COINST_TO_BUY[id] != -1)
            {
                // Integer division of bonus by base coins: id 1 gives 1250*100/(5000-1250) = 33;
                // id 0 gives 0, which hides the label.
                int percent = EXTRA_COINS[id] * 100 / (COINST_TO_BUY[id] - EXTRA_COINS[id]);

                if (percent > 0)
                {
                    // Id 3 would show 35000*100/15000 = 233, but displays the best-deal text
                    // instead.
                    if (id != 3)
                    {
                        savePercent.text = String.Format(Language.Get("SAVE"), percent);
                        savePercent.LineSpacing = 0;
                    }
                    else
                    {
                        savePercent.text = Language.Get("BEST_DEAL");
                        LanguageCode l = Language.CurrentLanguage();
                        if (l == LanguageCode.DE || l == LanguageCode.IT || l == LanguageCode.PT)
                        {
                            savePercent.scale = new Vector3(1.25f, 1.25f, 1);
                        }
                        else if (l == LanguageCode.FR)
                        {
                            savePercent.scale = new Vector3(1f, 1f, 1);
                        }

                        savePercent.LineSpacing = -5;
                    }

                    savePercent.Commit();
                    savePercent.gameObject.SetActive(true);
                }
                else
                    savePercent.gameObject.SetActive(false);
            }
        }
    }

    public void inAppOK(List<GooglePurchase> pList, List<GoogleSkuInfo> infoList)
    {
        // Only the query events are removed here, because the purchase has not started yet.
        GoogleIABManager.queryInventorySucceededEvent -= inAppOK;
        GoogleIABManager.queryInventoryFailedEvent -= inAppNo;

        stats.menuManager.showWaiting(false);	//start

        // Repeats the original click only when products were loaded, so Click now takes the
        // purchase path.
        if (stats.inAppProducts.Count > 0)
        {
            Click();
        }
    }


    /// <summary>
    /// Shared failure handler for both the product query and the purchase, so it removes all four
    /// subscriptions.
    /// </summary>
    public void inAppNo(string error)
    {
        GoogleIABManager.queryInventorySucceededEvent -= inAppOK;
        GoogleIABManager.queryInventoryFailedEvent -= inAppNo;
        GoogleIABManager.purchaseSucceededEvent -= purchaseOK;
        GoogleIABManager.purchaseFailedEvent -= inAppNo;

        stats.dialog.initDialog(Language.Get("INAPP_FAILED"), Language.Get("OK"), String.Empty, null, 0, String.Empty, null, 0, String.Empty, -1);
        stats.menuManager.showWaiting(false);	//end
    }

    public void Click()
    {
        // Ignores the click while the parent MenuScroller disallows clicks and the parent is
        // active.
        if (!transform.parent.GetComponent<MenuScroller>().allowClick && transform.parent.gameObject.activeSelf)
        {
            return;
        }

        //check for inapp okayed
        if (stats.inAppProducts == null)
        {
            // Subscribed before the load starts so the result event cannot be missed.
            GoogleIABManager.queryInventorySucceededEvent += inAppOK;
            GoogleIABManager.queryInventoryFailedEvent += inAppNo;
            stats.menuManager.showWaiting(true);
            stats.getInappproducts();
        }
        else
        {
            // Guards the index into INAPP_NAMES before starting a purchase.
            if (INAPP_NAMES.Length > id)
            {
                GoogleIABManager.purchaseSucceededEvent += purchaseOK;
                GoogleIABManager.purchaseFailedEvent += inAppNo;
                stats.menuManager.showWaiting(true);
                GoogleIAB.purchaseProduct(INAPP_NAMES[id]);
            }
        }
    }

    public void purchaseOK(GooglePurchase purchase)
    {
        GoogleIABManager.purchaseSucceededEvent -= purchaseOK;
        GoogleIABManager.purchaseFailedEvent -= inAppNo;

        // Stats applies the purchase before repaint, so the doubler state shown reflects the new
        // multiplier.
        stats.inAppBought(purchase);
        stats.menuManager.showWaiting(false);
        // Id 10 is the remove-ads item; once bought, the whole button is hidden.
        if (id == 10)
        {
            gameObject.SetActive(false);	//ads removed: no offer any more
        }
        else
        {
            repaint();
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Lays out and fills a menu of coin purchase entries under one holder transform. Children with a
 * buyCoinButton handle their own cost and drawing. Any other child gets a pooled text label set to
 * "GET" under its "buy" node. prepareDraw takes labels from MenuManager.buyTextPool and putBack
 * returns them, so the two are called as a pair.
 */
using UnityEngine;

public class BuyCoinMenu : MonoBehaviour {

	public Transform holder;
    public tk2dCamera cam;
	public burstlyManager burstly;

    void Start() {
        // On screens under 1000 scaled units tall, lower entries are moved up by 20 units.
        if (cam.ScaledResolution.y < 1000) {
            for (int i = 0; i < holder.childCount; i++) {
                Transform tmp = holder.GetChild(i);
                if (tmp.localPosition.y < -300) {
                    tmp.Translate(0, 20, 0);
                }
                // This is tested after the first shift, so only children still below -600 get a
                // second shift.
                if (tmp.localPosition.y < -600) {
                    tmp.Translate(0, 20, 0);
                }
            }
        }
    }

    public void putBack() {
        for (int i = 0; i < holder.childCount; i++) {
            Transform child = holder.GetChild(i);
			buyCoinButton but = child.GetComponent<buyCoinButton>();
			if (but != null) {
				but.putBack();
			} else {
                // Detaches the pooled label so that a later prepareDraw can reuse it elsewhere.
                Transform buttonText = child.FindChild("buy/zBuyText");
                if (buttonText != null) {
                    buttonText.gameObject.SetActive(false);
                    buttonText.parent = null;
                    MenuManager.buyTextPool.Push(buttonText);
                }
			}
        }
    }
    public void drawCost() {
        for (int i = 0; i < holder.childCount; i++) {
            Transform child = holder.GetChild(i);
			buyCoinButton but = child.GetComponent<buyCoinButton>();
			if (but != null) {
				but.redrawCost();
			}
        }
    }
    public void prepareDraw() {
        // The StatsManager comes from the child named "buyCoinsButton", which must exist and carry
        // a buyCoinButton.
        StatsManager stats = holder.FindChild("buyCoinsButton").GetComponent<buyCoinButton>().stats;
        // Product data is requested only when it is missing or empty.
        if (stats.inAppProducts == null || stats.inAppProducts.Count < 1) {
            stats.getInappproducts();
        }
        drawCost();
        for (int i = 0; i < holder.childCount; i++) {
            Transform child = holder.GetChild(i);
            buyCoinButton but = child.GetComponent<buyCoinButton>();
            if (but != null) {
                but.repaint();
            } else {
                child.gameObject.SetActive(MenuManager.TermsOK ? true : true);
                // Adds a label only if none is attached yet, so repeated prepareDraw calls do not
                // take extra labels from the pool.
                if (child.FindChild("buy/zBuyText") == null) {
                    
                    Transform parent = child.FindChild("buy");
                    
                    Transform buyText = MenuManager.buyTextPool.Pop();
                    buyText.gameObject.SetActive(true);
                    buyText.parent = parent;
                    buyText.localPosition=new Vector3(0,5,-0.1f);
                    tk2dTextMesh textMesh = buyText.GetComponent<tk2dTextMesh>();
                    textMesh.text = "GET";
                    textMesh.Commit();
                }
				burstly.cahe();
            }
        }
    }
}

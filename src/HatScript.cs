/*
 * Drives one hat tile in the shop list: its name, price and lock state, an expandable description
 * panel, and buying or equipping the hat on the player. Shared state sits in HatCollection (bought
 * flags, equipped index, mission thresholds, description rows, new labels) and StatsManager
 * (coins, finished missions, coloured pixels). update draws the closed tile, ShowHide opens or
 * closes the panel, and Click or hintClic equip a bought hat or lead to buy. The button text is a
 * mesh taken from MenuManager.buyTextPool by setButtonLabel and handed back by putBack, which
 * update and the closing half of ShowHide call.
 */
using AssemblyCSharp;
using System;
using UnityEngine;
using Exception = System.Exception;

public class HatScript : MonoBehaviour
{
    public GridManager gridManager;

    public string myName;

    public int cost;
    /// <summary>
    /// Local x positions for the small hero preview, shared by all tiles. In is used in IT or while
    /// the panel is open, Off on a closed tile in other languages, and Select whenever this hat is
    /// equipped.
    /// </summary>
    public static float smallHeroInPos = 105f;
    public static float smallHeroOffPos = 140f;
    public static float smallHeroSelectPos = 160f;
    public StatsManager stats;
    /// <summary>
    /// Index of this hat in every HatCollection array and in the HAT_&lt;num&gt;_... description
    /// keys.
    /// </summary>
    public int num;

    public tk2dSprite hero;
    public tk2dSprite hat;
    public tk2dTextMesh label;
    public tk2dSprite button;

    public tk2dTextMesh buttonLabel;
    public tk2dTextMesh costMesh;

    public tk2dSprite smallHero;
    public tk2dSprite smallHat;

    public Transform[] trail;

    public HatCollection hats;

    public GameObject questionMarkSmall;

    public tk2dSprite exuiped;

    public tk2dSprite infoHolder;

    public tk2dTextMesh decs;

    public tk2dTextMesh missionText;

    public GameObject seeText;
    public static string[] flurryNames = new string[]
    {
        "MR NEWBIE PIXEL",
        "ANGRY PIXEL",
        "CHARLIE",
        "JACK",
        "LIKE A SIR",
        "PARTY POOPER",
        "PIXEL GNOME",
        "PIXEOLOGIST",
        "SPIKE",
        "PIXELBERG",
        "AFRO PIXEL",
        "NINJA PIXEL",
        "HIPSTER",
        "GOLDEN PIXEL",
        "MAD PIXEL",
        "MRS PIXEL",
        "THE ICON"
    };

    /// <summary>
    /// Returns the borrowed button label, if this tile holds one, to MenuManager.buyTextPool. It
    /// first resets the scale for DE (1.5) and ES (1.25), then hides and unparents the label.
    /// Finally it clears the field so the next setButtonLabel pops a fresh one.
    /// </summary>
    public void putBack()
    {
        if (buttonLabel != null)
        {
            if(Language.CurrentLanguage() == LanguageCode.DE)
            {
                buttonLabel.scale = new Vector3(1.5f,1.5f,1);
                buttonLabel.Commit();
            }
            else if (Language.CurrentLanguage() == LanguageCode.ES)
            {
                buttonLabel.scale = new Vector3(1.25f, 1.25f, 1);
                buttonLabel.Commit();
            }

            
            buttonLabel.gameObject.SetActive(false);
            buttonLabel.transform.parent = null;
            MenuManager.buyTextPool.Push(buttonLabel.transform);
            buttonLabel = null;
        }

    }

    // Use this for initialization
    void Start()
    {
		
    }

    /// <summary>
    /// Makes sure a pooled label sits under the button, then configures it: EQUIP at local y 2 for
    /// a bought hat that isn't equipped, or BUY at y 12 for a hat whose mission requirement is met.
    /// For the equipped hat and for a mission-locked hat the label is left as it came from the
    /// pool.
    /// </summary>
    public void setButtonLabel()
    {
        
        if (buttonLabel == null)
        {
            var tr = MenuManager.buyTextPool.Pop();
            tr.parent = button.transform;
            buttonLabel = tr.GetComponent<tk2dTextMesh>();
        }
        if (hats.bought[num])
        {
            if (hats.equiped != num)
            {
                buttonLabel.text = "EQUIP";
                // DE and ES get different EQUIP scales (1.25 and 1.5); other languages keep
                // whatever scale the pooled label already has.
                if(Language.CurrentLanguage() == LanguageCode.DE)
                {
                    buttonLabel.scale = new Vector3(1.25f, 1.25f, 1);
                    
                    
                }
                else if (Language.CurrentLanguage() == LanguageCode.ES)
                {
                    buttonLabel.scale = new Vector3(1.5f,1.5f,1);
                    
                   
                }
                buttonLabel.Commit();
                var nPos = new Vector3(0, 2, -0.1f);
                buttonLabel.transform.localPosition = nPos;
                buttonLabel.gameObject.SetActive(true);
            }
        }
        else if (hats.missionsToUnlock[num] <= stats.finishedMissions)
        {
            buttonLabel.text = "BUY";
            // BUY uses 1.5 for both DE and ES.
            if(Language.CurrentLanguage() == LanguageCode.DE || Language.CurrentLanguage() == LanguageCode.ES)
            {
                buttonLabel.scale = new Vector3(1.5f, 1.5f, 1);
            }
            buttonLabel.Commit();
            var nPos = new Vector3(0, 12, -0.1f);
            buttonLabel.transform.localPosition = nPos;
            buttonLabel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Resets the tile to its closed state and refreshes its lock, equip and price visuals. The
    /// isSee flags are written only when see is true.
    /// </summary>
    public void update(bool see)
    {
        // Only hats 10 and above have a new label, at newLabels[num - 10]. When isSee is 0 the
        // label is shown under this tile at (-160, 34) and isSee becomes 2, so the next call with
        // see hides it.
        if (num >= 10 && see)
        {
            if (hats.isSee[num] == 0)
            {
                if (see)
                {
                    hats.isSee[num] = 2;
                }
                hats.newLabels[num - 10].parent = this.transform;
                hats.newLabels[num - 10].localPosition = new Vector3(-160, 34, -0.1f);
                hats.newLabels[num - 10].gameObject.SetActive(true);
            }
            else
            {
                hats.newLabels[num - 10].gameObject.SetActive(false);
            }
        }
        // Sprite 0 marks the closed tile; ShowHide and reshouwAfterBack switch it to 10 when the
        // panel opens.
        GetComponent<tk2dSprite>().spriteId = 0;
        // Hats 9 and 16 are gated by coloured pixels: 9 needs limitToPassLevel[9], while 16 needs
        // both [9] and [10]. While the player is short, only the question mark shows and the
        // method returns early, skipping all later steps including putBack.
        if (num == 9 || num == 16)
        {
            if (stats.allColoretPixels < PixelWallMenu.limitToPassLevel[9] || (num == 16 && stats.allColoretPixels < PixelWallMenu.limitToPassLevel[10]))
            {
                questionMarkSmall.SetActive(true);
                label.gameObject.SetActive(false);
                costMesh.gameObject.SetActive(false);
                hero.gameObject.SetActive(false);
                smallHero.gameObject.SetActive(false);
                hat.gameObject.SetActive(false);
                exuiped.gameObject.SetActive(false);
                infoHolder.gameObject.SetActive(false);
                button.gameObject.SetActive(false);
                missionText.gameObject.SetActive(false);
                seeText.SetActive(false);

                return;
            }
            else
            {
                questionMarkSmall.SetActive(false);
                label.gameObject.SetActive(true);
                hero.gameObject.SetActive(true);
                smallHero.gameObject.SetActive(true);
                // A hats.hats value of -1 means this entry has no hat sprite, here and when
                // equipping onto the player.
                hat.gameObject.SetActive(hats.hats[num] != -1);
                
            }
        }
        // Bought hats show no price or mission text. The button sprite becomes 79 unless this hat
        // is equipped, in which case the equipped marker shows instead.
        if (hats.bought[num])
        {
            seeText.SetActive(hats.equiped != num);
            if (hats.equiped == num)
            {
                exuiped.gameObject.SetActive(true);
            }
            else
            {
                button.spriteId = 79;

                exuiped.gameObject.SetActive(false);
            }
            costMesh.gameObject.SetActive(false);
            missionText.gameObject.SetActive(false);
        }
        else
        {
            seeText.SetActive(true);
            // Mission-locked: the mission text is filled in (e.g. missionsToUnlock 5 and
            // finishedMissions 3 give 2, with the plural MISSIONS key) but stays hidden until
            // ShowHide or reshouwAfterBack opens the panel.
            if (hats.missionsToUnlock[num] > stats.finishedMissions)
            {
                button.spriteId = 80;
                missionText.text = string.Format(Language.Get("SHOP_HAT_MORE_MISSIONS"), (hats.missionsToUnlock[num] - stats.finishedMissions), Language.Get(hats.missionsToUnlock[num] - stats.finishedMissions > 1 ? "MISSIONS" : "MISSION"));
                missionText.setTextDirty();
                missionText.Commit();
                missionText.transform.localPosition = new Vector3(190, 4, -1.4f);
                missionText.gameObject.SetActive(false);

                costMesh.gameObject.SetActive(false);

            }
            else
            {
                missionText.gameObject.SetActive(false);
                if (stats.coins >= cost)
                {
                    button.spriteId = 83;
                    if (see)
                    {
                        hats.isSee[num] = 1;
                    }


                }
                else
                {
                    button.spriteId = 83;

                }
                costMesh.gameObject.SetActive(false);
            }
            exuiped.gameObject.SetActive(false);
        }
        label.text = myName;
        // Hat 0's label keeps its existing scale outside FR and DE; every other hat uses 0.8.
        if (num == 0)
        {
            var lang = Language.CurrentLanguage();
            if (lang == LanguageCode.FR)
            {
                label.scale = new Vector3(0.7f, 0.7f, 1);
            }
            if (lang == LanguageCode.DE)
            {
                label.scale = new Vector3(0.65f, 0.65f, 1);
            }

        }
        else
        {
            label.scale = new Vector3(0.8f, 0.8f, 1);
        }
        label.Commit();
        costMesh.text = "" + cost;
        costMesh.Commit();
        infoHolder.gameObject.SetActive(false);
        // The closed tile hides the button, so any borrowed label goes back to the pool here.
        putBack();
        if (Language.CurrentLanguage() == LanguageCode.IT)
        {
          
            
                smallHero.transform.localPosition = new Vector3(hats.equiped != num ? smallHeroInPos : smallHeroSelectPos, -20, 0);
           
        }
        else
        {
            if (hats.equiped != num)
            {
                smallHero.transform.localPosition = new Vector3(smallHeroOffPos, -20, 0);
            }
            else
            {
                smallHero.transform.localPosition = new Vector3(smallHeroSelectPos, -20, 0);
            }
        }
        button.gameObject.SetActive(false);
    
        costMesh.transform.localPosition =new Vector3(215, 3, -0.5f); 
  

    }

    /// <summary>
    /// Charges for this hat and equips it. Its parameters aren't read; the signature matches the
    /// callback that Click passes to stats.dialog.initDialog. The price is recomputed: a
    /// mission-locked hat costs 25 extra coins per missing mission, so cost 100 with 2 missions
    /// short charges 150.
    /// </summary>
    public void buy(int n, string str)
    {
        int cost = this.cost;
        if (hats.missionsToUnlock[num] > stats.finishedMissions)
        {
            cost += (hats.missionsToUnlock[num] - stats.finishedMissions) * 25;
        }
        // The balance is checked in the callers (Click and hintClic) before buy is reached.
        stats.addCoin(-cost, false);
	    hats.equiped = num;
        // Mirrors the tile's hero and hat sprites onto the player, and hides the player's hat
        // object when this entry has no hat sprite.
        gridManager.player.playerBox[0, 0].GetComponent<tk2dSprite>().spriteId = hero.spriteId;
        if (hats.hats[num] != -1)
        {
            gridManager.player.hat.GetComponent<tk2dSprite>().spriteId = hat.spriteId;
        }
        gridManager.player.hat.gameObject.SetActive(hats.hats[num] != -1);
	    hats.bought[num] = true;
	    stats.deathsFromLastBoughtHat = 0;
	    stats.lastDeathHatShow = 0;
	    // Saved after both the equipped index and the bought flag are set, so the saved state
	    // holds both.
	    hats.save();
        hats.repaint(true);
        stats.audioPlay.playBoughtCoins();
        stats.menuManager.unlockMenu.GetComponent<UnlockMenu>().itemBought();
        stats.missionManager.actualizeMissionTexts(-1, false);
    }
    /// <summary>
    /// Fills the description panel from the shared hats.descs pool, taking entries in order:
    /// positive effects (icon 127, black text), then negative (icon 128, black), then neutral (icon
    /// 0, grey). descs must hold at least n entries. Each row's y is -24 + 30n - 60*index, so rows
    /// sit 60 apart and centre on y 6; with n = 3 they land at 66, 6 and -54.
    /// </summary>
    public void addAndPaintDesc()
    {
        var position = 0;
        var n = hats.positiveEffects[num] + hats.negativeEffects[num] + hats.neutralEffects[num];
        for (int i = 0; i < hats.positiveEffects[num]; i++)
        {
            var trans = hats.descs[position];
            // Each pooled row has its icon's blink stopped and its colour reset before reuse.
            trans.transform.GetChild(0).GetComponent<AplhaBlick>().stopBlick();
            trans.transform.GetChild(0).GetComponent<tk2dSprite>().spriteId = 127;
            trans.transform.GetChild(0).GetComponent<tk2dSprite>().color = Color.white;
            trans.text =  Language.Get("HAT_" + num + "_POSITIVE_DESC_" + i);
            trans.color = Color.black;
            trans.Commit();
            // Reparenting into infoHolder makes the row show and hide with this tile's panel.
            trans.transform.parent = infoHolder.transform;
            trans.transform.localPosition = new Vector3(-225 - 4.5f, -7 - 17 + 30 * n - 30 * 2 * i, -0.2f);
            trans.gameObject.SetActive(true);
            position++;
        }
        for (int i = 0; i < hats.negativeEffects[num]; i++)
        {
            var trans = hats.descs[position];
            trans.transform.GetChild(0).GetComponent<AplhaBlick>().stopBlick();
            trans.transform.GetChild(0).GetComponent<tk2dSprite>().spriteId = 128;
            trans.transform.GetChild(0).GetComponent<tk2dSprite>().color = Color.white;
            trans.text = Language.Get("HAT_" + num + "_NEGATIVE_DESC_" + i);
            trans.color = Color.black;
            trans.Commit();
            trans.transform.parent = infoHolder.transform;
            trans.transform.localPosition = new Vector3(-225 - 4.5f, -7 - 17 + 30 * n - 30 * 2 * (i + hats.positiveEffects[num]), -0.2f);
            trans.gameObject.SetActive(true);
            position++;
        }
        for (int i = 0; i < hats.neutralEffects[num]; i++)
        {
            var trans = hats.descs[position];
            trans.transform.GetChild(0).GetComponent<AplhaBlick>().stopBlick();
            trans.transform.GetChild(0).GetComponent<tk2dSprite>().spriteId = 0;
            trans.transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(0.4f, 0.4f, 0.4f);
            trans.text = Language.Get("HAT_" + num + "_NEUTRAL_DESC_" + i);
            trans.color = new Color(0.4f, 0.4f, 0.4f);
            trans.Commit();
            trans.transform.parent = infoHolder.transform;
            trans.transform.localPosition = new Vector3(-225 - 4.5f, -7 - 17 + 30 * n - 30 * 2 * (i + hats.positiveEffects[num] + hats.negativeEffects[num]), -0.2f);
            trans.gameObject.SetActive(true);
            position++;
        }
    }

    /// <summary>
    /// Reopens this tile's panel in place, like the opening half of ShowHide but without repaint,
    /// moveDown or hiding seeText, and it shows the price even for a bought hat. setButtonLabel
    /// runs before the locked branch, so buttonLabel is non-null when that branch hides it.
    /// </summary>
    public void reshouwAfterBack()
    {
        addAndPaintDesc();
        infoHolder.gameObject.SetActive(true);
        button.gameObject.SetActive(hats.equiped != num); 
        setButtonLabel();
        if (hats.missionsToUnlock[num] > stats.finishedMissions && !hats.bought[num])
        {
            costMesh.gameObject.SetActive(false);
            missionText.gameObject.SetActive(true);
            missionText.transform.localPosition = new Vector3(208, 4, -1.4f);
            buttonLabel.gameObject.SetActive(false);
        }
        else
        {
            costMesh.transform.localPosition = new Vector3(195, -20, -1.5f);
            costMesh.gameObject.SetActive(true);
        }
        GetComponent<tk2dSprite>().spriteId = 10;
    }

    /// <summary>
    /// Toggles this tile's description panel. It does nothing while hats.allowClick is false, and a
    /// pixel-locked hat 9 or 16 shows a lock dialog (level 10 or 11) instead. Closing returns the
    /// label to the pool and restores the closed positions. Opening repaints the list first, fills
    /// the panel, sets up the button, calls hats.moveDown(num) and sets the open sprite 10.
    /// </summary>
    public void ShowHide()
    {
        if (!hats.allowClick)
        {
            return;
        }
        if (num == 9 && stats.allColoretPixels < PixelWallMenu.limitToPassLevel[9])
        {
            stats.dialog.initDialog(string.Format(Language.Get("DIALOG_PIXELWALL_LOCK"), 10, Language.Get("HAT")), Language.Get("OK"));
            return;
        }
        if (num == 16 && stats.allColoretPixels < PixelWallMenu.limitToPassLevel[10])
        {
            stats.dialog.initDialog(string.Format(Language.Get("DIALOG_PIXELWALL_LOCK"), 11, Language.Get("HAT")), Language.Get("OK"));
            return;
        }
        if (infoHolder.gameObject.activeSelf)
        {
            putBack();
            infoHolder.gameObject.SetActive(false);
            button.gameObject.SetActive(false);
            costMesh.transform.localPosition = new Vector3(215, 3, -0.5f); 
            if (Language.CurrentLanguage() == LanguageCode.IT)
            {
                smallHero.transform.localPosition = new Vector3(hats.equiped != num ? smallHeroInPos : smallHeroSelectPos, -20, 0);
                
            }
            else
            {
                smallHero.transform.localPosition = new Vector3(hats.equiped != num ? smallHeroOffPos : smallHeroSelectPos, -20, 0);
               
            }
            hats.repaint(false);
        }
        else
        {
            hats.repaint(false);
            addAndPaintDesc();


            seeText.SetActive(false);
            infoHolder.gameObject.SetActive(true);
            button.gameObject.SetActive(hats.equiped != num);
            setButtonLabel();
            // A mission-locked, unbought hat shows mission text in place of the price and hides
            // the button label. Otherwise the price moves under the panel but appears only if the
            // hat isn't bought.
            if (hats.missionsToUnlock[num] > stats.finishedMissions && !hats.bought[num])
            {
                costMesh.gameObject.SetActive(false);
                missionText.gameObject.SetActive(true);
                missionText.transform.localPosition = new Vector3(208, 4, -1.4f);
                buttonLabel.gameObject.SetActive(false);
            }
            else
            {
                costMesh.transform.localPosition = new Vector3(195, -20, -1.5f);
                if (!hats.bought[num])
                {
                    costMesh.gameObject.SetActive(true);
                }
            }
            hats.moveDown(num);
            GetComponent<tk2dSprite>().spriteId = 10;
            smallHero.transform.localPosition = new Vector3(hats.equiped != num ? smallHeroInPos : smallHeroSelectPos, -20, 0);
        }

    }



    /// <summary>
    /// Acts without a confirmation dialog. It equips a bought hat, or buys at once when coins cover
    /// the price including the 25-per-missing-mission surcharge; otherwise it opens the no-coins
    /// dialog. It doesn't check hats.allowClick.
    /// </summary>
    public void hintClic()
    {

        if (num == 9 && stats.allColoretPixels < PixelWallMenu.limitToPassLevel[9])
        {
            stats.dialog.initDialog(string.Format(Language.Get("DIALOG_PIXELWALL_LOCK"), 10, Language.Get("HAT")), Language.Get("OK"));
            return;
        }
        if (num == 16 && stats.allColoretPixels < PixelWallMenu.limitToPassLevel[10])
        {
            stats.dialog.initDialog(string.Format(Language.Get("DIALOG_PIXELWALL_LOCK"), 11, Language.Get("HAT")), Language.Get("OK"));
            return;
        }
        if (hats.bought[num])
        {
            gridManager.player.playerBox[0, 0].GetComponent<tk2dSprite>().spriteId = hero.spriteId;
            if (hats.hats[num] != -1)
            {
                gridManager.player.hat.GetComponent<tk2dSprite>().spriteId = hat.spriteId;
            }
            gridManager.player.hat.gameObject.SetActive(hats.hats[num] != -1);
            hats.equiped = num;
            hats.save();
            hats.repaint(false);
            stats.missionManager.actualizeMissionTexts(-1, false);
        }
        else
        {
            int cost = this.cost;
            if (hats.missionsToUnlock[num] > stats.finishedMissions)
            {
                cost += (hats.missionsToUnlock[num] - stats.finishedMissions) * 25;
            }

            if (cost <= stats.coins)
            {
                buy(0, string.Empty);
            }
            else
            {
                // The first callback opens the coin menu through menuManager; the second clears
                // hats.backFromCoins.
                stats.dialog.initDialog(Language.Get("DIALOG_NO_COINS"), Language.Get("BUY_COINS"), Language.Get("OK"), stats.menuManager.initCoinMenuCallback, 0, string.Empty, (int n, string s) => { hats.backFromCoins = -1;}, 0, string.Empty, cost);
            }

        }
    }

    /// <summary>
    /// Main tap handler. It silently ignores taps while clicks are disallowed or the hat is
    /// pixel-locked. A bought hat is equipped at once; otherwise a dialog states the price and
    /// sends the accept button either to buy or to the coin menu.
    /// </summary>
    public void Click()
    {
        if (!hats.allowClick)
        {
            return;
        }
        if (num == 9 && stats.allColoretPixels < PixelWallMenu.limitToPassLevel[9])
        {
            return;
        }
        if (num == 16 && stats.allColoretPixels < PixelWallMenu.limitToPassLevel[10])
        {
            return;
        }
        if (hats.bought[num])
        {
            gridManager.player.playerBox[0, 0].GetComponent<tk2dSprite>().spriteId = hero.spriteId;
            if (hats.hats[num] != -1)
            {
                gridManager.player.hat.GetComponent<tk2dSprite>().spriteId = hat.spriteId;
            }
            gridManager.player.hat.gameObject.SetActive(hats.hats[num] != -1);
            hats.equiped = num;
            hats.save();
            hats.repaint(true);
            stats.missionManager.actualizeMissionTexts(-1, false);
        }
		else if (hats.missionsToUnlock[num] > stats.finishedMissions)
		{
			// Example: cost 100 with missionsToUnlock 5 and finishedMissions 2 gives 100 + 3 * 25
			// = 175.
			var cost = this.cost + (hats.missionsToUnlock[num] - stats.finishedMissions) * 25;
			if (cost > stats.coins)
			{
				// backFromCoins records this hat before the coin menu can open, and the dialog's
				// second callback resets it to -1.
				hats.backFromCoins = num;
				stats.dialog
					.initDialog(
						string.Format(Language.Get("SHOP_MORE_MISSION"), hats.missionsToUnlock[num] - stats.finishedMissions,
							Language.Get(hats.missionsToUnlock[num] - stats.finishedMissions > 1 ? "MISSIONS" : "MISSION")),
						Language.Get("BUY_COINS"), Language.Get("BACK"), stats.menuManager.initCoinMenuCallback, 0, string.Empty,
						(int n, string s) => { hats.backFromCoins = -1; }, 0, string.Empty, cost);
			}
			else
			{
				stats.dialog
					.initDialog(
						string.Format(Language.Get("SHOP_MORE_MISSION"), hats.missionsToUnlock[num] - stats.finishedMissions,
							Language.Get(hats.missionsToUnlock[num] - stats.finishedMissions > 1 ? "MISSIONS" : "MISSION")),
						Language.Get("BUY"), Language.Get("BACK"), buy, 0, string.Empty, null, 0, string.Empty, cost);
			}
		}
		else
        {
            // No mission surcharge applies here, so the plain cost field is compared.
            if (stats.coins >= cost)
            {
                stats.dialog.initDialog(string.Format(Language.Get("SHOP_HAT_BUY"), Mission.addColorSymbols(Language.Get(myName))), Language.Get("BUY"), Language.Get("NOPE"), buy, 0, string.Empty, null, 0, string.Empty, cost);
            }
            else
            {
                hats.backFromCoins = num;
                stats.dialog.initDialog(Language.Get("DIALOG_NO_COINS"), Language.Get("BUY_COINS"), Language.Get("OK"), stats.menuManager.initCoinMenuCallback, 0, string.Empty, (int n, string s) => { hats.backFromCoins = -1; }, 0, string.Empty, cost);
            }
        }
    }
}

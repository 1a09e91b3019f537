/*
 * Builds and manages a vertically scrolling list of item buttons, and stores which items are
 * bought, which one is equipped and a per-item seen value through DataSaver. The first update()
 * call loads saved state and creates one HatScript button per array index. repaint() then
 * refreshes each button and lays it out at 130-unit steps, and hideOffScreen() deactivates rows
 * below the visible area. moveDown() opens space under one button by shifting the lower rows and
 * raising the scroll limit. A non-negative backFromCoins skips the layout reset for one update
 * pass and is then set back to -1.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class HatCollection : MonoBehaviour
{
	//prefs keys
	public const string prefsKeyBought = "boughtHats";
	public const string prefsKeyEquiped = "equipedHat";
	public const string prefsKeySee = "seeHatToBuy";

	//arrays
	public bool[] bought;
	public string[] names;
	public int[] sprites;
	public int[] hats;
	public int[] trailSprite;
	public int[] costs;
	public int[] position;
	public int[] missionsToUnlock;
	public int   equiped;
	public int[] isSee;
	public Transform prefab;
	public StatsManager stats;

	public float		baseTranslateY;
	public Transform 	holder;
	public MenuScroller scroller;
	public int[] positiveEffects;
	public int[] negativeEffects;
	public int[] neutralEffects;
	/// <summary>
	/// Index i matches index i of every array; while the list is empty, update() treats the call as
	/// the first run and builds the buttons.
	/// </summary>
	public List<Transform> buttons = new List<Transform>(9);
	public tk2dTextMesh des;
	public tk2dTextMesh[] descs;
	private int maxAddCount;
	/// <summary>
	/// -1 means normal layout; any other value is the index of the button to reshow, and it
	/// suppresses repositioning.
	/// </summary>
	public int backFromCoins=-1;

	public List<Transform> newLabels;
	public Transform newLabelFirst;

	public bool  allowClick{ get { return scroller.allowClick; } }

	void Start () 
	{
	}

	public void putBack()
	{
		for(int i=0;i<buttons.Count;i++)
			buttons[i].GetComponent<HatScript>().putBack();
	}

	public void initDescs()
	{
		// A second entry means the clones already exist, so they are built only once.
		if(descs!=null && descs.Length>1 && descs[1]!=null)
			return;

		// Size is the larger of 9 and the biggest effect sum; for example sums of 3 and 12 give 12
		// meshes, which are des plus 11 clones at its position.
		int descMaxCount = 9;
		for(int i=0;i<positiveEffects.Length;i++)
			if(positiveEffects[i]+negativeEffects[i]+neutralEffects[i]>descMaxCount)
				descMaxCount = positiveEffects[i]+negativeEffects[i]+neutralEffects[i];
		
		descs = new tk2dTextMesh[descMaxCount];
		descs[0] = des;
		for(int i=1;i<descMaxCount;i++)
		{
			descs[i] = (tk2dTextMesh)Instantiate(des);
			descs[i].transform.parent = des.transform.parent;
			descs[i].name = "DESC"+(i+1);
			descs[i].transform.localPosition = des.transform.localPosition;
		}

		newLabels = new List<Transform>(7);
		newLabels.Add(newLabelFirst);
		for(int i=1;i<7;i++)
		{
			Transform n = (Transform)Instantiate(newLabelFirst);
			n.gameObject.SetActive(false);
			newLabels.Add(n);
		}
		newLabelFirst.gameObject.SetActive(false);
	}

	public void resetBought()
	{
		string newBought = "1";
		string newIsSee = "1";
		// Item 0 is clicked before the others are cleared, so it ends up equipped and saved; 4
		// items save as "1000".
		buttons[0].GetComponent<HatScript>().Click();
		for(int i=1;i<bought.Length;i++)
		{
			bought[i] = false;
			isSee[i] = 0;
			newBought += "0";
			newIsSee += "0";
		}
		bought[0]=true;
		DataSaver.SetString(prefsKeyBought,newBought);
		DataSaver.SetInt(prefsKeyEquiped,equiped);
		DataSaver.SetString(prefsKeySee,newIsSee);
		
	}

	public void save()
	{
		string newBought = string.Empty;
		string newIsSee = string.Empty;
		for(int i=0;i<bought.Length;i++)
		{
			// Character i of each string belongs to item i, which load() relies on.
			newBought += (bought[i]) ? "1" : "0";
			newIsSee += isSee[i].ToString();
		}
		DataSaver.SetString(prefsKeyBought,newBought);
		DataSaver.SetInt(prefsKeyEquiped,equiped);
		DataSaver.SetString(prefsKeySee,newIsSee);
		stats.savePrefs(true);
	}
	public void load()
	{
		equiped = DataSaver.GetInt(prefsKeyEquiped,0);
		
		string boughts = DataSaver.GetString(prefsKeyBought, string.Empty);
		string seens = DataSaver.GetString(prefsKeySee, "10000000002222222");
		// A shorter saved string leaves later items unchanged, and extra characters are ignored.
		for(int i=0;i<boughts.Length && i<bought.Length;i++)
		{
			bought[i] = boughts[i]=='1';
		}
		for(int i=0;i<seens.Length && i<isSee.Length;i++)
		{
			// The digit character minus '0' gives its numeric value.
			isSee[i] = seens[i]-'0';
		}
	}
	public int getToBuy()
	{
		int j = 0;
		for(int i=1;i<bought.Length;i++)
		{
			// The loop starts at 1, so item 0 is never counted; a seen value of exactly 1 excludes
			// an item.
			if(!bought[i] && costs[i]<=stats.coins && missionsToUnlock[i]<=stats.finishedMissions && (isSee[i]==0 || isSee[i]>=2))
				if((i!=9 ||stats.allColoretPixels >= PixelWallMenu.limitToPassLevel[9]) && (i!=16 ||stats.allColoretPixels >= PixelWallMenu.limitToPassLevel[10]))
				{
					j++;
				}
		}
		return j;
	}

	public void update(bool see = false)
	{
		if(stats.menuManager.gameManager.cam.ScaledResolution.x<650)
		{
			// On screens narrower than 650, this moves the holder to x = 15.
			holder.Translate(15-holder.localPosition.x,0,0);
		}
		if(buttons.Count<1)
		{
			scroller.moveCallback = hideOffScreen;
			initDescs();
			if(Language.CurrentLanguage()==LanguageCode.FR)
			{
				prefab.GetComponent<HatScript>().seeText.transform.Translate(-30,0,0);
				HatScript.smallHeroOffPos = 80;
			}
			load();
			for(int i=0;i<bought.Length;i++)
			{
				Transform newTran;
				if(i==bought.Length-1)
				{
					// The last item reuses the prefab itself, so no spare template is left over.
					newTran = prefab;
				}
				else
				{
					newTran = (Transform)Instantiate(prefab);
				}
				HatScript script = newTran.GetComponent<HatScript>();
								
				script.myName = names[i];
				script.num = i;
				script.cost = costs[i];
				script.hero.spriteId = sprites[i];
				script.smallHero.spriteId = sprites[i];
				if(i==13)
				{
					for(int j=0;j<script.hero.transform.childCount;j++)
					{
						script.hero.transform.GetChild(j).GetComponent<tk2dSprite>().spriteId = 169;
					}
				}

				if(hats[i]!=-1)
				{
					script.hat.spriteId = hats[i];
					script.hat.gameObject.SetActive(true);

					script.smallHat.spriteId = hats[i];
					script.smallHat.gameObject.SetActive(true);
				}
				else
				{
					script.hat.gameObject.SetActive(false);
					script.hero.transform.Translate(0,4F,0);

					script.smallHat.gameObject.SetActive(false);
				}
				GridManager.setTrail(script.trail,i,trailSprite[i],10f);
				newTran.parent = holder;
				// Sets y to -200 - 130*position[i], so position 2 gives -460; x and z are set to
				// zero.
				newTran.Translate(-newTran.localPosition.x,-200-130*position[i]-newTran.localPosition.y,-newTran.localPosition.z);
				buttons.Add(newTran);

				if(i==equiped)
				{
					// Clicks only after the button is added, so the saved item shows as selected.
					script.Click();
				}


				int eCount = positiveEffects[i]+negativeEffects[i]+neutralEffects[i];

				if(eCount>maxAddCount)
					maxAddCount = eCount;
				Vector3 v;
				
				v = script.infoHolder.scale;
				// For 3 effects the scale becomes 20, the holder y becomes -152 and the child y
				// becomes -105.
				v.y = 2+eCount*6;
				script.infoHolder.scale = v;
				
				v =	script.infoHolder.transform.localPosition;
				v.y = -62 - 30*eCount;
				script.infoHolder.transform.localPosition = v;
				Transform newT = script.infoHolder.transform.GetChild(0);
				v = newT.localPosition;
				v.y = -15 - 30*eCount;
				newT.localPosition = v;
			}
		}
		repaint(see);
		if(backFromCoins<0)
		{
			float halfY = stats.menuManager.gameManager.cam.ScaledResolution.y +((stats.menuManager.gameManager.cam.currentResolutionOverride)!=null ? stats.menuManager.gameManager.cam.currentResolutionOverride.offsetPixels.y /stats.menuManager.gameManager.cam.currentResolutionOverride.scale: 0);
			// For example, 10 buttons and a height of 960 give 1870 - 960 = 910, clamped at 0.
			baseTranslateY= buttons.Count*130+170 + -halfY;
			scroller.maxTranslateY = baseTranslateY;
			if(scroller.maxTranslateY<0)
				scroller.maxTranslateY = 0;
			scroller.resetPos();
			hideOffScreen();
		}
		backFromCoins = -1;
	}

	public void moveDown(int id)
	{
		// If the button sits above -200 in view, the holder scrolls so that it lands at -200.
		if(buttons[id].localPosition.y+holder.localPosition.y>-200)
		{
			holder.Translate(0,-buttons[id].localPosition.y-200-holder.localPosition.y,0);
		}
		// For 2 effects, lower buttons move down by 150 and the scroll limit grows by 140.
		float diffY =(positiveEffects[id]+negativeEffects[id]+neutralEffects[id])*(6*10)+30;
		scroller.maxTranslateY = baseTranslateY+(positiveEffects[id]+negativeEffects[id]+neutralEffects[id])*(12*5+10);
		if(scroller.maxTranslateY<0)
			scroller.maxTranslateY = 0;
		
		for(int i=0;i<buttons.Count;i++)
		{
			if(buttons[i].localPosition.y<buttons[id].localPosition.y)
			{
				buttons[i].Translate(0,-diffY,0);
			}
		}
		// If the expanded area runs past the bottom of the screen, the holder moves up by the
		// overflow.
		float diffTop = buttons[id].localPosition.y-diffY - (70) + stats.menuManager.gameManager.cam.ScaledResolution.y+ holder.localPosition.y;
		if(diffTop<0)
		{
			holder.Translate(0,-diffTop,0);
		}
		hideOffScreen();

	}

	public void repaint(bool see)
	{
		if(backFromCoins<0)
		{
			scroller.maxTranslateY = baseTranslateY;
			if(scroller.maxTranslateY<0)
				scroller.maxTranslateY = 0;
		}
		for(int i=0;i<buttons.Count;i++)
		{

			buttons[i].GetComponent<HatScript>().update(see);
			if(backFromCoins<0)
			{
				buttons[i].Translate(-buttons[i].localPosition.x,-200-130*position[i]-buttons[i].localPosition.y,-buttons[i].localPosition.z);
			}
			if(i==backFromCoins && see)
			{
				// Only the button the player returns to is reshown, and only when see is set.
				buttons[i].GetComponent<HatScript>().reshouwAfterBack();
			}
		}		
		if(backFromCoins<0)
			hideOffScreen();
	}
	public void hideOffScreen()
	{
		for(int i=0;i<holder.GetChildCount();i++)
		{
			Transform t = holder.GetChild(i);
			// Checks every child of holder, not only buttons; a deactivated child also gets its
			// scale reset to one.
			if(t.localPosition.y<-(scroller.cam.ScaledResolution.y+70)-holder.localPosition.y)
			{
				t.localScale = Vector3.one;
				t.gameObject.SetActive(false);
			}
			else
				t.gameObject.SetActive(true);
		}
	}
}

/*
 * Runs one shop tile for a color set, where colIndex indexes ColorManager.sets and -1 is the
 * default entry that counts as owned. init draws the tile once: a striped background made by
 * cloning BG, a small preview of the set's colors made by cloning shape, and the localized track
 * name. update picks the tile state (hidden behind question marks, equipped, owned, waiting on
 * missions, or for sale). It also borrows a label from MenuManager.buyTextPool, which putBack
 * hands back. Click either equips an owned set or opens a dialog whose confirm calls buy. buy
 * charges cost plus 25 coins per missing mission, equips, saves and restarts menu music if the
 * track changed.
 */
using UnityEngine;
using AssemblyCSharp;

public class ColorButton : MonoBehaviour
{
	public ColorShop cs;
		  
	public tk2dSprite BG;
	public tk2dTextMesh myName;
	public tk2dTextMesh costMesh;
	public tk2dSprite button;
	public tk2dSprite shape;
	
	public GameObject questionMarkGreat;
	public GameObject questionMarkSmall;

	public tk2dTextMesh missionText;
	public tk2dTextMesh trackName;

	public int cost = 500;


	public int colIndex=-1;

	public tk2dTextMesh buyText;
	public tk2dFontData smallFont, bigFont;

	public static string[] flurryNames = new string [9]{"AQUAWORLD", "GOLDEN LANE",  "FOREST", "CITY", "PINK PLANET","PURPLE RAIN", "MR. BLUE SKY","RED DAWN","VIOLET HILL"};

	void Start()
	{

	
	}

	/// <summary>
	/// Restores the pooled label to its default "BUY" look before returning it, so whichever tile
	/// pops it next starts from a known state: DE, IT and PT use scale 1.5, FR and ES use 1.25, and
	/// other languages switch to bigFont at scale 1.
	/// </summary>
	public void putBack()
	{
		if (buyText != null)
		{
			buyText.text = "BUY";

	   		
			LanguageCode lc = Language.CurrentLanguage();

			if (lc ==LanguageCode.DE||lc==LanguageCode.IT ||lc==LanguageCode.PT)
			{
				buyText.scale = new Vector3(1.5f, 1.5f, 1);
			}
			else if (lc ==LanguageCode.FR||lc==LanguageCode.ES)
			{
				buyText.scale = new Vector3(1.25f, 1.25f, 1);
			}
			else
			{

		    		buyText.font = bigFont;
				buyText.scale = Vector3.one;
			}
				
			buyText.Commit();
			buyText.gameObject.SetActive(false);

			MenuManager.buyTextPool.Push(buyText.transform);
		
			// Clearing the reference makes the next update pop a fresh label from the pool.
			buyText = null;
		}
		
	}



	public void init(int col, int c = 500)
	{
		cost = c;
		colIndex = col;
		if (col != -1)
		{
			BG.transform.localPosition=new Vector3(0, 53.5f, 2);

			BG.spriteId=0;
			Vector3 myscl=new Vector3(1 , 16.3f, 1);
			BG.scale=myscl;
						
			// BG takes the even color when the tile sits at local x 150 or the index is even, and
			// the clones take the other color, which gives alternating stripes.
			if (this.transform.localPosition.x == 150 || col % 2 == 0)
			{
				BG.color = ColorManager.sets[col].evenColor;
			}
			else
			{
				BG.color = ColorManager.sets[col].oddColor;
			}

			tk2dSprite target = BG;

			// i runs 1, 3, … 23, giving 12 clones of BG; each is moved from BG's position along
			// its own axes by i*10-125 (−115 to 105) or i*10-121 (−111 to 109), in steps of 20.
			for (int i = 1; i <=23; i += 2)
			{

				tk2dSprite square = GameObject.Instantiate(target) as tk2dSprite;
				
				square.transform.parent = BG.transform;
				square.transform.position = BG.transform.position;

				if (this.transform.localPosition.x == 150)
				{
					square.color = ColorManager.sets[col].oddColor;
					square.transform.Translate(i * 10-125, 0, -0.1f);

				}
				else
				{
						
					if (col % 2 == 0)
					{
						square.color = ColorManager.sets[col].oddColor;
					}
					else
					{
						square.color = ColorManager.sets[col].evenColor;
					}
					square.transform.Translate(i * 10 - 121, 0, -0.1f);
				}

				target = square;
			}
			// After cloning, BG moves back in z and widens to x scale 25, so it fills the gaps
			// between the narrow stripes, which sit 0.1 in front.
			BG.transform.Translate(0, 0, 0.1f);
			myscl.x=25;
			BG.scale=myscl;

			myName.text =ColorManager.sets[col].name;
			myName.Commit ();
			costMesh.text = cost.ToString();
			costMesh.Commit();

			shape.gameObject.SetActive(true);
			shape.colorSafe = ColorManager.sets[col].coloredColor[0,0];

			// The preview is the original shape plus 11 copies. One copy sits 10 to the left. Then
			// two rows of four sit at y −10 and −20, with x from −20 to 10 and colors alternating
			// by column. Two more sit at y −30. Each copy takes its color from a cell of
			// coloredColor.
			tk2dSprite shapeCopy = GameObject.Instantiate(shape) as tk2dSprite;

			shapeCopy.transform.parent = shape.transform;
			shapeCopy.transform.position = shape.transform.position;
			shapeCopy.transform.Translate(-10, 0, 0);
			shapeCopy.color = ColorManager.sets[col].coloredColor[0,1];

			target = shapeCopy;

			for (int i = 0; i < 4; i++)
			{
				shapeCopy = GameObject.Instantiate(target) as tk2dSprite;
				
				shapeCopy.transform.parent = shape.transform;
				shapeCopy.transform.position = shape.transform.position;
				shapeCopy.transform.Translate(-20 + i * 10, -10, 0);
				shapeCopy.colorSafe =ColorManager.sets[col].coloredColor[1,i % 2];
				target = shapeCopy;

				shapeCopy = GameObject.Instantiate(target) as tk2dSprite;
				
				shapeCopy.transform.parent = shape.transform;
				shapeCopy.transform.position = shape.transform.position;
				shapeCopy.transform.Translate(-20 + i * 10, -20, 0);
				shapeCopy.colorSafe =ColorManager.sets[col].coloredColor[0,(i + 1) % 2];
				target = shapeCopy;		
			}

			for (int i = 0; i < 2; i++)
			{
				shapeCopy = GameObject.Instantiate(target) as tk2dSprite;
				
				shapeCopy.transform.parent = shape.transform;
				shapeCopy.transform.position = shape.transform.position;
				shapeCopy.transform.Translate(-10 + i * 10, -30, 0);
				shapeCopy.color=ColorManager.sets[col].coloredColor[1,(i + 1) % 2];
				target = shapeCopy;		
			}	
			// Spacing is reduced relative to its current value, by 4 on each call.
			trackName.lineSpacing-=4f;	
			trackName.color=ColorManager.sets[col].oddColor;	
			// For example, col 3 looks up the key "TRACKNAME_3".
			trackName.text=Language.Get("TRACKNAME_" +col).ToString();

			trackName.Commit();
			trackName.gameObject.SetActive(true);
		}
		else
		{
			shape.gameObject.SetActive(true);
			// The default entry shows sprite 69 in place of the color preview.
			shape.spriteId = 69;
			shape.transform.localPosition = new Vector3(0, 60, -1);

		}
	}

	

	public void update()
	{
		LanguageCode lc = Language.CurrentLanguage();

		// Set 8 stays hidden until stats.allColoretPixels reaches
		// PixelWallMenu.limitToPassLevel[9]; until then the early return skips the label and price
		// logic.
		if (colIndex == 8)
		{
			if (PixelWallMenu.limitToPassLevel[9] > cs.stats.allColoretPixels)
			{
				button.gameObject.SetActive(false);
				costMesh.gameObject.SetActive(false);
				BG.gameObject.SetActive(false);
				shape.gameObject.SetActive(false);
				myName.gameObject.SetActive(false);

				questionMarkGreat.SetActive(true);
				questionMarkSmall.SetActive(true);
				missionText.gameObject.SetActive(false);
				trackName.gameObject.SetActive(false);
				return;
			}
			else
			{

				button.gameObject.SetActive(true);
				BG.gameObject.SetActive(true);
				shape.gameObject.SetActive(true);
				myName.gameObject.SetActive(true);
				questionMarkGreat.SetActive(false);
				questionMarkSmall.SetActive(false);
				trackName.gameObject.SetActive(true);
			}
		}
		
		// A label is borrowed only when none is held and is parented under the button; it stays
		// with this tile until putBack.
		if (buyText == null)
		{
			Transform obj = MenuManager.buyTextPool.Pop();
			obj.parent = button.transform;

			buyText = obj.GetComponent<tk2dTextMesh>();

		}
		
		//bought
		if (colIndex == -1 || ColorManager.sets[colIndex].bought)
		{			
			// The equipped set shows sprite 81 in black with no label; other owned sets show
			// sprite 145 with "EQUIP".
			if (ColorManager.equiped == colIndex)
			{

				button.spriteId = 81;
				button.color = Color.black;
					
				button.transform.localPosition = new Vector3(80, -90, -0.5f);

				buyText.gameObject.SetActive(false);
			}
			else
			{
				button.spriteId = 145;
				button.color = Color.white;
				button.transform.localPosition = new Vector3(75, -83, -0.5f);

				buyText.transform.localPosition=new Vector3(0,2,-0.1f);
				buyText.text = "EQUIP";

				if (lc ==LanguageCode.FR||lc==LanguageCode.ES)
				{
					buyText.scale = new Vector3(1.25f, 1.25f, 1);
				}
				else if (lc ==LanguageCode.DE)
				{
					buyText.scale = Vector3.one;
				}
				else
				{
		    		buyText.font = smallFont;
					buyText.scale = new Vector3(1.5f, 1.5f, 1);
				}

				buyText.Commit();

				buyText.gameObject.SetActive(true);
			}

			costMesh.gameObject.SetActive(false);
			missionText.gameObject.SetActive(false);

						

			// Both owned branches end with the button at (75, −83, −0.5), which replaces the
			// position set just above for the equipped case.
			button.transform.localPosition = new Vector3(75, -83,-0.5f);


			
			return;
		}		
		else
		{
			button.color = Color.white;
			button.transform.localPosition = new Vector3(75, -83, -0.5f);
			// Example: mission 5 with 3 finished gives the text 2 and the plural "MISSIONS".
			if (cs.stats.finishedMissions < ColorManager.sets[colIndex].mission)
			{

				button.spriteId = 57;
				
				button.transform.localPosition = new Vector3(75, -68,-0.5f);
				
				missionText.gameObject.SetActive(true);

				missionText.text = string.Format(Language.Get("SHOP_SHAPE_MORE_MISSIONS"),
				                                 ColorManager.sets[colIndex].mission - cs.stats.finishedMissions,
				                                 Language.Get((ColorManager.sets[colIndex].mission - cs.stats.finishedMissions > 1) ? "MISSIONS" : "MISSION"));
				missionText.setTextDirty();

				costMesh.gameObject.SetActive(false);
				missionText.Commit();

				buyText.gameObject.SetActive(false);

			}				
			else
			{

				button.transform.localPosition = new Vector3(75, -83, -0.5f);
				// Both branches show the same "BUY" label; only an affordable set is marked isSee.
				if (cs.stats.coins >= cost)
				{
					
					button.spriteId = 65;
					ColorManager.sets[colIndex].isSee = true;
					
					buyText.transform.localPosition=new Vector3(0,15,-0.1f);
					buyText.text = "BUY";


					if (lc ==LanguageCode.FR||lc==LanguageCode.ES)
					{
						buyText.scale = new Vector3(1.25f, 1.25f, 1);
					}
					else if (lc ==LanguageCode.DE ||lc==LanguageCode.IT ||lc==LanguageCode.PT)
					{
						buyText.scale = new Vector3(1.5f, 1.5f, 1);
					}
					else
					{

		    			buyText.font = bigFont;
						buyText.scale = Vector3.one;
					}
			
					buyText.Commit();
					buyText.gameObject.SetActive(true);
				}
				else
				{
					button.spriteId = 65;
					buyText.transform.localPosition=new Vector3(0,15,-0.1f);
					buyText.text = "BUY";


			        if (lc ==LanguageCode.FR ||lc==LanguageCode.ES)
					{
						buyText.scale = new Vector3(1.25f, 1.25f, 1);
					}
					else if (lc ==LanguageCode.DE ||lc==LanguageCode.IT ||lc==LanguageCode.PT)
					{
						buyText.scale = new Vector3(1.5f, 1.5f, 1);
					}
					else
					{

		    			buyText.font = bigFont;
						buyText.scale = Vector3.one;
					}
			
					buyText.Commit();
					
					buyText.gameObject.SetActive(true);
				}

				missionText.gameObject.SetActive(false);
				
				costMesh.gameObject.SetActive(true);
			}
		
		}	
	}

	


	/// <summary>
	/// The (int, string) signature fits the dialog callback. a is read before switchColor so the
	/// old and new music tracks can be compared.
	/// </summary>
	public void buy(int n, string str)
	{
		int a = ColorManager.aktual;
		
		ColorManager.equiped = colIndex;
		ColorManager.sets[colIndex].bought = true;
		ColorManager.allowSwitch = true;
		ColorManager.switchColor(-1);
		cs.stats.menuManager.gameManager.switchBgColor();


		int tcost = cost;

		if (ColorManager.sets[colIndex].mission > cs.stats.finishedMissions)
		{
			// Missing missions are bought at 25 coins each: cost 500, mission 5 and 3 finished
			// gives 550.
			tcost += (ColorManager.sets[colIndex].mission - cs.stats.finishedMissions) * 25;
		}

		// Coins are taken after the set is marked bought and equipped; savePrefs then stores both
		// together.
		cs.stats.addCoin(-tcost, false);
					
		cs.stats.deathsFromColorBought = 0;
		
		cs.stats.savePrefs(true);

		cs.repaint();

		if (cs.stats.musicSet == 1 && cs.stats.audioPlay.reindexing[a] != cs.stats.audioPlay.reindexing[ColorManager.aktual])
		{
			cs.stats.GetComponent<AudioSource>().Stop();

			cs.stats.GetComponent<AudioSource>().clip = cs.stats.audioPlay.getMenuMusic();
			cs.stats.GetComponent<AudioSource>().loop = true;
			cs.stats.GetComponent<AudioSource>().Play(); 
		}


		cs.stats.audioPlay.playBoughtCoins();

		cs.stats.menuManager.unlockMenu.GetComponent<UnlockMenu>().itemBought();		
	}

	public void Click()
	{
		// Clicks are ignored while cs.allowClick is false.
		if(!cs.allowClick){
			return;
		}

		if (colIndex == 8)
		{
			if (PixelWallMenu.limitToPassLevel[9] > cs.stats.allColoretPixels)
			{
				// The locked set 8 only gets an information dialog, with 10 filled into the text.
				cs.stats.dialog.initDialog(string.Format(Language.Get("DIALOG_PIXELWALL_LOCK"), 10, Language.Get("WORLD")),
				                           Language.Get("OK"), string.Empty, null);
				return;
			}
		}



		// Owned sets are equipped at once with no dialog or charge; menu music restarts only when
		// the music setting is 1 and the track index differs.
		if (colIndex == -1 || ColorManager.sets[colIndex].bought)
		{			
			ColorManager.equiped = colIndex;
			cs.repaint();
			ColorManager.allowSwitch = true;
			int a = ColorManager.aktual;
			ColorManager.switchColor(-1);
			cs.stats.menuManager.gameManager.switchBgColor();

			cs.stats.savePrefs(true);

			if (cs.stats.musicSet == 1 && cs.stats.audioPlay.reindexing[a] != cs.stats.audioPlay.reindexing[ColorManager.aktual])
			{

				
				cs.stats.GetComponent<AudioSource>().Stop();

				cs.stats.GetComponent<AudioSource>().clip = cs.stats.audioPlay.getMenuMusic();
				cs.stats.GetComponent<AudioSource>().loop = true;
				cs.stats.GetComponent<AudioSource>().Play();
				
			}
			return;
		}
			
		
		if (cs.stats.finishedMissions >= ColorManager.sets[colIndex].mission)
		{
			if (cs.stats.coins >= cost)
			{
                cs.stats.dialog.initDialog(string.Format(Language.Get("SHOP_COLOR_BUY"), Mission.addColorSymbols(Language.Get(ColorManager.sets[colIndex].name))),Language.Get("BUY"),Language.Get("NOPE"),buy, 0,string.Empty, null,0,string.Empty, cost);
			}
			else
			{
				// The scroller's y is stored in cs.backY before offering the coin shop; the cancel
				// callback resets it to float.MinValue.
				cs.backY = cs.scroller.transform.localPosition.y;
				cs.stats.dialog.initDialog(Language.Get("DIALOG_NO_COINS"), Language.Get("BUY_COINS"), Language.Get("OK"), cs.stats.menuManager.initCoinMenuCallback, 1, string.Empty, (int num, string str) => { cs.backY = float.MinValue; }, 0, string.Empty, cost);
			}
		}
		else
		{
			// When missions are missing, the price includes 25 coins per missing mission, and the
			// dialog lets the player buy anyway or go to the coin shop.
			int tcost = cost + (ColorManager.sets[colIndex].mission - cs.stats.finishedMissions) * 25;
			if (tcost > cs.stats.coins)
			{
				cs.backY = cs.scroller.transform.localPosition.y;
				cs.stats.dialog.initDialog(string.Format(Language.Get("SHOP_MORE_MISSION"), ColorManager.sets[colIndex].mission - cs.stats.finishedMissions,Language.Get((ColorManager.sets[colIndex].mission - cs.stats.finishedMissions > 1) ? "MISSIONS" : "MISSION") ),
				                           Language.Get("BUY_COINS"), Language.Get("BACK"),cs.stats.menuManager.initCoinMenuCallback, 1,string.Empty, (int num, string str) =>
	             	{ cs.backY = float.MinValue;}, 0,string.Empty,tcost);
			}
			else
			{
                cs.stats.dialog.initDialog(string.Format(Language.Get("SHOP_MORE_MISSION"), ColorManager.sets[colIndex].mission - cs.stats.finishedMissions,Language.Get((ColorManager.sets[colIndex].mission - cs.stats.finishedMissions > 1) ? "MISSIONS" : "MISSION")), Language.Get("BUY"), Language.Get("BACK"), buy, 0,string.Empty, null,0,string.Empty, tcost);


			}
		}		

	}
}

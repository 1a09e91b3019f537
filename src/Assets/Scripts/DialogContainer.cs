/*
 * Drives one reusable modal dialog panel that callers reconfigure instead of creating new panels.
 * Each init method that goes on to show the panel first resets the shared widgets through
 * hideIMGs, either directly or through initDialog. It then sets texts, button layout and pictures,
 * stores the button callbacks with the int and string they will receive, and activates the
 * GameObject; ok() and cancel() hide it and invoke the stored callback. Sprites borrowed from
 * GridData.pool are tracked on boxScriptShowed and returned by putBackBoxs, which is chained onto
 * the callbacks of the dialogs that borrow them. The shop methods price shapes, hats and bonuses
 * as a base cost (halved for discounted shapes) plus 25 coins per mission still missing, and route
 * buying through this same panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// All widgets of the panel are inspector references and are reused by every dialog, so any scale,
/// font, parent or position one dialog changes stays until hideIMGs or the next init method sets it
/// again.
/// </summary>
public class DialogContainer : MonoBehaviour
{
	
	/// <summary>
	/// Rows of grid cells built by firstInit; drawObstacle passes the first node to a shape
	/// generator and reads back the obstacle columns left in rows marked with id 1.
	/// </summary>
	private LinkedList<GridManager.Line> list = new LinkedList<GridManager.Line>();
	/// <summary>
	/// Columns per row: firstInit allocates this many GridData per line and passes the same count
	/// to the Line constructor.
	/// </summary>
	private const int InLine = 15;
	/// <summary>
	/// Pooled transforms currently displayed by a dialog. Whatever pops from GridData.pool pushes
	/// here so putBackBoxs can return every one; being a stack, children pushed after their holder
	/// are detached before it.
	/// </summary>
	private Stack<Transform> boxScriptShowed = new Stack<Transform>();
	
	public tk2dTextMesh question;
	public tk2dTextMesh appendix;
	public tk2dTextMesh okText;
	public tk2dTextMesh cancelText;
	
	/// <summary>
	/// Coin amount label and icon; several dialogs move or reparent them (addBuyCost and the
	/// reminders put them on buttons), and hideIMGs puts them back under this transform at their
	/// default places.
	/// </summary>
	public tk2dTextMesh coinText;
	public Transform coinIco;
	
	public tk2dSprite okButton;
	public tk2dSprite cancelButton;
	
	/// <summary>
	/// Invoked by ok() with okInt and okStr. Several dialogs build it as a multicast chain with +=,
	/// so assigning it with = drops handlers added earlier, including putBackBoxs.
	/// </summary>
	public CallBack okCallBack;
	public int okInt;
	public string okStr;
	
	/// <summary>
	/// Invoked by cancel() with cancelInt and cancelStr; when null the cancel button only closes
	/// the panel.
	/// </summary>
	public CallBack cancelCallBack;
	public int cancelInt;
	public string cancelStr;
	
	public tk2dTextMesh container;
	public GameObject top;
	public tk2dTextMesh titleText;
	
	public GameObject collectibleImg;
	public GameObject hatsImg;
	public GameObject obstacleImg;
	public GameObject noteImg;
	public GameObject bonusesImg;
	public GameObject pixelwallImg;
	
	public GameObject megaPixel;
	public GameObject sensitivityImg;
	
	/// <summary>
	/// Advice lines for the Facebook reminder; initFacebookReminder addresses index 4 and
	/// initGlobalwallRemind reads index 1, so the array needs at least five entries.
	/// </summary>
	public tk2dTextMesh[] fbTexts;
	
	public GameObject fbOkButton;
	public tk2dTextMesh rewardText;
	
	/// <summary>
	/// Alternative fonts swapped in per language and per dialog when a label would not fit;
	/// hideIMGs restores font0 on the appendix, font1 on coin and cancel text and font2 on the ok
	/// text.
	/// </summary>
	public tk2dFontData font0;
	public tk2dFontData font1;
	public tk2dFontData font2;
	public tk2dFontData font3;
	
	/// <summary>
	/// noteImg switches between these: hideIMGs restores collection1, and the dialogs that show
	/// sprites 28, 30 or 38 switch to collection2 first.
	/// </summary>
	public tk2dSpriteCollectionData collection1;
	public tk2dSpriteCollectionData collection2;
	
	public GameObject heart;
	
	/// <summary>
	/// Besides the leaderboard rows, this reference is the route to stats, menuManager, hats and
	/// promoBox used by every shop flow below.
	/// </summary>
	public FacebookLeaderboards facebookLeaderboard;
	public ParticleBoomer particleboomer;
	
	/// <summary>
	/// Shown beside the coin amount when a coin multiplier above 1 is passed; its x is the coin
	/// text width plus 35.
	/// </summary>
	public Transform doubler;

	/// <summary>
	/// Runs once when the component starts. Colours are initialised first because the loop reads
	/// ColorManager.sets. The loop clones the WallSprite child 70 times under pixelwallImg, giving
	/// the pixel-wall tutorial picture a random scatter of coloured cells.
	/// </summary>
	void Start ()
	{
		ColorManager.initColors();
		for (int i = 0; i < 70; i++)
		{
			// With a resolution override scaled below 1 the border pieces are thickened: left and
			// right get x scale 2, top and down get y scale 2. The values are absolute, so running
			// them on every iteration ends the same as running them once.
			if (transform.parent.GetComponent<tk2dCamera>().currentResolutionOverride != null && transform.parent.GetComponent<tk2dCamera>().currentResolutionOverride.scale < 1)
			{
				Transform L = pixelwallImg.transform.FindChild("left");
				Vector3 V = new Vector3(2,1,1); 
				Transform U = pixelwallImg.transform.FindChild("down"); 
				pixelwallImg.transform.FindChild("right").localScale = V; 
				L.localScale = V; 
				V = new Vector3(1,2,1); 
				pixelwallImg.transform.FindChild("top").localScale = V; 
				U.localScale = V; 
			}
			Transform wall = Instantiate(pixelwallImg.transform.FindChild("WallSprite")) as Transform;
			wall.parent = pixelwallImg.transform;
			wall.localPosition = Vector3.zero;
			// The colour set cycles with i; the first index (i%18)/9 is 0 for i%18 in 0..8 and 1
			// for 9..17, e.g. i=12 gives 1 and i=20 gives 0, while the second index stays 1.
			wall.GetComponent<tk2dSprite>().color = ColorManager.sets[i%ColorManager.sets.Length].coloredColor[(((i%18)/9)),1];
			// Integer Random.Range excludes its upper bound, so each offset is -17..17 times 5,
			// i.e. -85..85 in steps of 5, plus a z shift of -0.1 from the template.
			wall.Translate((UnityEngine.Random.Range(-17,18))*5,(UnityEngine.Random.Range(-17,18))*5,-0.1f);
		}
		
		// The parent rank text takes rankColor[2] and the children R0, R1, R3 and R4 take the
		// matching other indices; each is committed so its mesh is rebuilt with the new colour.
		shapeRanks.color = ColorManager.rankColor[2];
		shapeRanks.Commit();
		shapeRanks.transform.FindChild("R0").GetComponent<tk2dTextMesh>().color = ColorManager.rankColor[0];
		shapeRanks.transform.FindChild("R0").GetComponent<tk2dTextMesh>().Commit();
		shapeRanks.transform.FindChild("R1").GetComponent<tk2dTextMesh>().color = ColorManager.rankColor[1];
		shapeRanks.transform.FindChild("R1").GetComponent<tk2dTextMesh>().Commit();
		shapeRanks.transform.FindChild("R3").GetComponent<tk2dTextMesh>().color = ColorManager.rankColor[3];
		shapeRanks.transform.FindChild("R3").GetComponent<tk2dTextMesh>().Commit();
		shapeRanks.transform.FindChild("R4").GetComponent<tk2dTextMesh>().color = ColorManager.rankColor[4];
		shapeRanks.transform.FindChild("R4").GetComponent<tk2dTextMesh>().Commit();
		// Per-language nudges of the rank labels and their 01..04 markers. Translate is relative
		// to the scene layout, so these offsets rely on Start running once; languages not listed
		// keep the scene positions.
		if (Language.CurrentLanguage() == LanguageCode.FR)
		{
			shapeRanks.transform.Translate(-30,0,0);
				shapeRanks.transform.FindChild("R0").Translate(5,0,0);
					shapeRanks.transform.FindChild("01").Translate(0,-10,0);
				shapeRanks.transform.FindChild("R1").Translate(10,0,0);
					shapeRanks.transform.FindChild("02").Translate(0,-10,0);
					shapeRanks.transform.FindChild("03").Translate(0,10,0);
				shapeRanks.transform.FindChild("R3").Translate(15,0,0);
					shapeRanks.transform.FindChild("04").Translate(0,-40,0);
				shapeRanks.transform.FindChild("R4").Translate(55,0,0);
		}
		else if (Language.CurrentLanguage() == LanguageCode.DE)
		{
			shapeRanks.transform.Translate(-20,0,0);
				shapeRanks.transform.FindChild("R0").Translate(-10,0,0);
					shapeRanks.transform.FindChild("01").Translate(0,-10,0);
				shapeRanks.transform.FindChild("R1").Translate(10,0,0);
					shapeRanks.transform.FindChild("02").Translate(0,-10,0);
					shapeRanks.transform.FindChild("03").Translate(0,10,0);
				shapeRanks.transform.FindChild("R3").Translate(15,0,0);
					shapeRanks.transform.FindChild("04").Translate(0,-40,0);
				shapeRanks.transform.FindChild("R4").Translate(55,0,0);
		}
		else if (Language.CurrentLanguage() == LanguageCode.ES)
		{
			shapeRanks.transform.Translate(10,0,0);
				shapeRanks.transform.FindChild("R0").Translate(-80,0,0);
					shapeRanks.transform.FindChild("01").Translate(0,+80,0);
				shapeRanks.transform.FindChild("R1").Translate(-40,0,0);
				shapeRanks.transform.FindChild("R3").Translate(5,0,0);
					shapeRanks.transform.FindChild("04").Translate(0,-10,0);
				shapeRanks.transform.FindChild("R4").Translate(30,0,0);
		}
		else if (Language.CurrentLanguage() == LanguageCode.PT)
		{
			shapeRanks.transform.FindChild("R4").Translate(25,0,0);
		}
		else if (Language.CurrentLanguage() == LanguageCode.JA)
		{
			shapeRanks.transform.Translate(+20,0,0);
				shapeRanks.transform.FindChild("R0").Translate(-45,0,0);
					shapeRanks.transform.FindChild("01").Translate(0,+50,0);
				shapeRanks.transform.FindChild("R1").Translate(-25,0,0);
				shapeRanks.transform.FindChild("R3").Translate(10,0,0);
					shapeRanks.transform.FindChild("04").Translate(0,-20,0);
		}
		else if (Language.CurrentLanguage() == LanguageCode.KO)
		{
			shapeRanks.transform.Translate(40,0,0);
				shapeRanks.transform.FindChild("R0").Translate(-20,0,0);
					shapeRanks.transform.FindChild("01").Translate(0,+20,0);
				shapeRanks.transform.FindChild("R1").Translate(-5,0,0);
					shapeRanks.transform.FindChild("02").Translate(0,-10,0);
				shapeRanks.transform.FindChild("R3").Translate(-5,0,0);
					shapeRanks.transform.FindChild("03").Translate(0,+10,0);
				shapeRanks.transform.FindChild("R4").Translate(-25,0,0);
		}
		else if (Language.CurrentLanguage() == LanguageCode.ZH)
		{
			shapeRanks.transform.Translate(40,0,0);
				shapeRanks.transform.FindChild("R0").Translate(-30,0,0);
					shapeRanks.transform.FindChild("01").Translate(0,+30,0);
				shapeRanks.transform.FindChild("R1").Translate(-20,0,0);
				shapeRanks.transform.FindChild("R4").Translate(-25,0,0);
		}
		else if (Language.CurrentLanguage() == LanguageCode.ZZ)
		{
			shapeRanks.transform.Translate(50,0,0);
				shapeRanks.transform.FindChild("R0").Translate(-80,0,0);
					shapeRanks.transform.FindChild("01").Translate(0,+60,0);
				shapeRanks.transform.FindChild("R1").Translate(-30,0,0);
		}
	}
	
		
	/// <summary>
	/// Appends 15 rows of InLine empty cells to list, each 10 lower than the previous: yPos -10,
	/// -20 down to -150. Calling it again appends another 15 rows with the same y values after the
	/// existing ones.
	/// </summary>
	public void firstInit()
	{   
		float yy = 0;
		float move = 10;
		for(int i = 0; i < 15; i++)
		{
			GridData[] objects = new GridData[InLine];
			yy -= move;
			for(int j = 0; j < InLine; j++)
			{
				objects[j] = new GridData();
				objects[j].sprite = null;
				// Checkerboard flags: odd is true on even columns and lineOdd on even rows, e.g.
				// cell j=1 in row i=0 has odd false and lineOdd true. Clear() runs after the flags
				// are set.
				objects[j].odd = j % 2 == 0;
				objects[j].lineOdd = i % 2 == 0;
				
				objects[j].Clear();
			}
			
			GridManager.Line l = new GridManager.Line(InLine);
			// id 0 marks a row as unused; drawObstacle consumes rows whose id is 1 and sets them
			// back to 0.
			l.id = 0;
			l.yPos = yy;
			l.objects = objects;
			list.AddLast(l);
		}
	}
	
	
	/// <summary>
	/// Set when initNewContent1_1 finds GridData.pool missing or empty and returns without showing
	/// anything; reset once that method runs through.
	/// </summary>
	public bool tryInitNewContent1_1 = false;
	
	
	/// <summary>
	/// Has the CallBack signature so it can be chained onto ok or cancel; both arguments are
	/// ignored. Each displayed pooled transform is detached, hidden, cleared through its BoxScript
	/// and given localScale one (initNewContent1_1 scales holders to 2) before going back to
	/// GridData.pool. On an empty stack it does nothing, so having it twice in a chain is harmless.
	/// </summary>
	public void putBackBoxs(int num, string str)
	{
		while (boxScriptShowed.Count > 0)
		{
			Transform t = boxScriptShowed.Pop();
			t.parent = null;
			t.gameObject.SetActive(false);
			t.GetComponent<BoxScript>().clear();
			t.localScale =  Vector3.one;
			
			GridData.pool.Push(t);
		}
	}
	
        
    /// <summary>
    /// Draws grid object id as coloured pooled boxes and returns how many it placed. genFce fills
    /// rows from list.First and returns a position; the top row sits at y = -60 - (7 -
    /// obstaclePos/2)*10 with integer division, e.g. obstaclePos 4 gives -60 - 50 = -110, and each
    /// following row is 10 lower.
    /// </summary>
    public int drawObstacle(int id, float diffX = 0f)
    {
    	int obstaclePos = gridObjectGenerator.gridObjects[id].genFce(list.First, 1, 7);
		
		float yy = -60-(7-obstaclePos/2)*10;
		
		int toReturn = 0;
		
		// Walks consecutive rows from the first while they carry id 1, clearing the mark on each;
		// if the first row is unmarked nothing is drawn and 0 is returned.
		for(LinkedListNode<GridManager.Line> node = list.First; node.Value.id == 1; node = node.Next)
		{	
			node.Value.id = 0;
			
			while(node.Value.obstacles.Count > 0) 
			{  
				// Each popped value is a column index: x = -70 + xx*10 + diffX, so column 0 with
				// diffX -100 lands at -170.
				int xx = node.Value.obstacles.Pop();
				
				Transform child = GridData.pool.Pop();
				child.parent = transform;
				child.localPosition = new Vector3(-70+xx*10 + diffX, yy, -0.2f);
				child.GetComponent<tk2dSprite>().color = ColorManager.okColor;
				child.gameObject.SetActive(true);
				
				boxScriptShowed.Push(child);
				toReturn++;
			}
			
			yy -= 10;
		}
		
		// putBackBoxs is appended to whatever callbacks are stored at this moment, so this must
		// run after the caller sets its callbacks, or the boxes are not returned to the pool when
		// the panel closes.
		okCallBack += new CallBack(putBackBoxs);
		cancelCallBack += new CallBack(putBackBoxs);
		
		return toReturn;
    }
    
    
    /// <summary>
    /// Restores the default state shared by all dialogs: hides every optional picture, label and
    /// button, moves question, coin icon and coin text back to their default places under this
    /// transform, and resets fonts, colours and scales individual dialogs change. Visibility of top
    /// and cancelButton and the x of the ok buttons are left alone, which is why each init method
    /// sets them itself.
    /// </summary>
    private void hideIMGs()
    {
    	FBAccess.SetActive(false);
    	particleboomer.enabled = false;
    	shapeRanks.gameObject.SetActive(false);
    	container.gameObject.SetActive(false);
        doubler.gameObject.SetActive(false);
        
    	collectibleImg.SetActive(false);
    	hatsImg.SetActive(false);
    	obstacleImg.SetActive(false);
    	obstacleImg.transform.FindChild("ShapeBig").gameObject.SetActive(false);
    	obstacleImg.transform.FindChild("ShapeSmall").gameObject.SetActive(false);
    	
    	// noteImg is used by several dialogs with different collections, positions, scales and
    	// colours, so all four are put back here.
    	noteImg.GetComponent<tk2dSprite>().collection = collection1;
    	noteImg.SetActive(false);
    	noteImg.transform.localPosition = new Vector3(0,-20,-0.2f);
    	noteImg.GetComponent<tk2dSprite>().scale = Vector3.one;
    	noteImg.GetComponent<tk2dSprite>().color = Color.white;
    	
    	bonusesImg.SetActive(false);
    	pixelwallImg.SetActive(false);
    	
    	megaPixel.SetActive(false);
    	sensitivityImg.SetActive(false);
    	sensitivityImg.transform.localPosition = new Vector3(0,-70,-0.1f);
    	// The selectSize tutorial hides these three children; they are switched back on so the
    	// next dialog showing sensitivityImg has them.
    	sensitivityImg.transform.FindChild("popis").gameObject.SetActive(true);
    	sensitivityImg.transform.FindChild("left").gameObject.SetActive(true);
    	sensitivityImg.transform.FindChild("right").gameObject.SetActive(true);
    	
    	heart.SetActive(false);
    	
    	question.transform.localPosition = new Vector3(0,185,-0.2f);
    	coinIco.parent = transform;
    	coinIco.localPosition = new Vector3(-70,80,-0.2f);
    	coinIco.GetComponent<tk2dSprite>().scale = new Vector3(3,3,1);
    	coinText.transform.parent = transform;
    	coinText.transform.localPosition = new Vector3(-30,80,-0.2f);
    	coinText.font = font1;
    	coinText.color = ColorManager.coinTextColor;
    	coinText.anchor = TextAnchor.MiddleLeft;
    	coinText.Commit();
    	question.color = Color.white;
    	appendix.color = Color.white;
    	appendix.mySecondColor = ColorManager.okColor;
    	appendix.anchor = TextAnchor.UpperCenter;
    	appendix.font = font0;
    	
    	appendix.transform.localPosition = new Vector3(0,-155,-0.2f);
    	// The selectSize tutorial enables blinking and font1 on the appendix; both are undone here
    	// together with its anchor, colours and position.
    	appendix.GetComponent<ColorBlick>().enabled = false;
    	appendix.gameObject.SetActive(false);
    	container.color = Color.white;
    	okButton.gameObject.SetActive(true);
    	
    	cancelText.color = ColorManager.okColor;
    	cancelText.font = font1;
    	cancelText.scale = new Vector3(1,1,1);
    	cancelText.transform.localPosition = new Vector3(50,5,-0.2f);
    	
    	for (int i = 0; i < fbTexts.Length; i++)
    	{
    		fbTexts[i].gameObject.SetActive(false);
    	}
    	
    	// Only for these languages is the Facebook button label reset to font2 and unit scale;
    	// other languages keep whatever font and scale an earlier dialog left on it.
    	if (Language.CurrentLanguage() == LanguageCode.FR || Language.CurrentLanguage() == LanguageCode.DE || Language.CurrentLanguage() == LanguageCode.IT || Language.CurrentLanguage() == LanguageCode.ES || Language.CurrentLanguage() == LanguageCode.PT || Language.CurrentLanguage() == LanguageCode.JA)
		{
			tk2dTextMesh TM = fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();
			TM.font = font2;
			TM.scale = Vector3.one;
		}
    	
    	okText.font = font2;
    	okText.scale = Vector3.one;
    	okText.transform.localPosition = new Vector3(0,5,-0.2f);
    	
    	fbOkButton.SetActive(false);
    	rewardText.gameObject.SetActive(false);
    	buybutton.gameObject.SetActive(false);
    	
    	downTitleText.gameObject.SetActive(false);
    	b1.gameObject.SetActive(false);
    	b2.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Coroutine that puts the photo of last-week entry index onto photo slot i. The shared
    /// textureForGif is shown while loading and also stays as the picture for gif URLs, failed
    /// downloads and images that do not decode.
    /// </summary>
    private IEnumerator loadTexture(int index, int i)
	{
		// The current texture is destroyed unless it is the shared placeholder, which other slots
		// may still be showing.
		if (facebookLeaderboard.photos[i].GetComponent<MeshRenderer>().material.mainTexture != facebookLeaderboard.textureForGif) Destroy(facebookLeaderboard.photos[i].GetComponent<MeshRenderer>().material.mainTexture);
		// The extension is taken from the last three characters of the URL, compared
		// case-insensitively; gif pictures are never downloaded.
		if (facebookLeaderboard.lastWeekLeaderbords[index].imgUrl.Substring(facebookLeaderboard.lastWeekLeaderbords[index].imgUrl.Length - 3, 3).ToLower() == "gif")
		{
			facebookLeaderboard.photos[i].GetComponent<MeshRenderer>().material.mainTexture = facebookLeaderboard.textureForGif; 
			yield return true;
		}
		else
		{
			facebookLeaderboard.photos[i].GetComponent<MeshRenderer>().material.mainTexture = facebookLeaderboard.textureForGif; 
			WWW www = new WWW(facebookLeaderboard.lastWeekLeaderbords[index].imgUrl);
			yield return www;  
			// After the download the slot is filled only if the entry still exists and the slot's
			// name label still shows that entry's name, so a slot redrawn for someone else in the
			// meantime keeps its new content.
			if (facebookLeaderboard.lastWeekLeaderbords.Count > index && facebookLeaderboard.playerName[i].text == facebookLeaderboard.lastWeekLeaderbords[index].name.ToUpper())
			{
				if (www.error != null && www.error.Length > 0) yield break;

				// A fresh 50x50 texture is created and LoadImageIntoTexture replaces its contents
				// with the downloaded image; a result 8 pixels high is treated as undecodable,
				// destroyed and replaced by the placeholder.
				facebookLeaderboard.photos[i].GetComponent<MeshRenderer>().material.mainTexture = new Texture2D(50,50,TextureFormat.RGB24, false) as Texture;
				www.LoadImageIntoTexture((Texture2D)facebookLeaderboard.photos[i].GetComponent<MeshRenderer>().material.mainTexture);
				if(facebookLeaderboard.photos[i].GetComponent<MeshRenderer>().material.mainTexture.height == 8)
				{
					Destroy(facebookLeaderboard.photos[i].GetComponent<MeshRenderer>().material.mainTexture);
					facebookLeaderboard.photos[i].GetComponent<MeshRenderer>().material.mainTexture = facebookLeaderboard.textureForGif;
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Ok callback of initFBLastWeek: gives the four row backgrounds back to the leaderboard object
	/// and hides them, then redraws the leaderboard if it is visible and the leaderboard menu if it
	/// is the active menu.
	/// </summary>
	public void putBackLeaderbordLines(int num, string str)
	{
		for (int i = 0; i < 4; i++)
		{
			facebookLeaderboard.LeaderBoarsBgs[i].parent = facebookLeaderboard.transform;
			facebookLeaderboard.LeaderBoarsBgs[i].gameObject.SetActive(false);
		}
		if (facebookLeaderboard.gameObject.activeInHierarchy) facebookLeaderboard.startDraw(true);
		if (facebookLeaderboard.stats.menuManager.activeMenu == MenuManager.menus.leaderboard)
		{
			facebookLeaderboard.stats.menuManager.leaderboardMenu.GetComponent<LeaderboardMenu>().preparDraw();
		}
	}
	
	/// <summary>
	/// Two-button dialog built from the content_* texts; accept and deny are called with 0 and
	/// null.
	/// </summary>
	public void initMigrationDialog(CallBack accept, CallBack deny)
	{
		hideIMGs();
		
		titleText.text = Language.Get("content_title");
		titleText.color = ColorManager.okColor;
		titleText.Commit();
		
		
		question.text = Language.Get("content_message");
		question.color = Color.white;
		question.mySecondColor = ColorManager.okColor;
		question.Commit();
		
		top.SetActive(true);
		fbOkButton.SetActive(false);
		
		okText.text = Language.Get("content_accept");
		okText.Commit();
		
		// passDate always returns false, so the cancel label is content_continue.
		cancelText.text = passDate ? Language.Get("QUIT") : Language.Get("content_continue");
		cancelText.Commit();
		
		cancelButton.gameObject.SetActive(true);
		// Moves the button by the gap between 85 and its current local x: from 0 the move is 85,
		// from 85 it is 0. Two-button layouts use 85 and one-button layouts use 0 the same way.
		okButton.transform.Translate(85f-okButton.transform.localPosition.x, 0, 0);

		coinIco.gameObject.SetActive(false);
		coinText.gameObject.SetActive(false);

		okCallBack = accept;
		okStr = null;
		okInt = 0;
		
		cancelCallBack = deny;
		cancelStr = null; 
		cancelInt = 0;
		
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Announces new hats and bonuses using sprites borrowed from GridData.pool. Without a usable
	/// pool it only sets tryInitNewContent1_1 and returns, so it has to be called again once the
	/// pool is filled.
	/// </summary>
	public void initNewContent1_1()
	{
		if (GridData.pool == null || GridData.pool.Count < 1)
		{
			tryInitNewContent1_1 = true;
			return;
		}
		
		tryInitNewContent1_1 = false;
		hideIMGs();
		
		top.SetActive(true);
		titleText.text = Language.Get("NEW_CONTENT");
		titleText.color = ColorManager.okColor;
		titleText.Commit();
		// The alignment every titled dialog uses: the title's first child is moved by the gap to
		// -45 minus half the committed title width, e.g. width 200 targets -145. myLineWidth is
		// read only after Commit.
		Transform TF = titleText.transform.GetChild(0);
		TF.Translate(-45-titleText.myLineWidth/2-TF.localPosition.x,0,0);
		
		question.text = Language.Get("NEW_HATS");
		question.Commit();
		question.transform.Translate(0,300-question.transform.localPosition.y,0);
		coinText.gameObject.SetActive(false);
		coinIco.gameObject.SetActive(false);
		
		HatCollection HC = facebookLeaderboard.stats.hats;
		// Hats 10 to 15 in one row: x = -750 + 60*i runs from -150 for i=10 to 150 for i=15.
		for (int i = 10; i < 16; i++)
		{
  			Transform hatHolder = GridData.pool.Pop();
  			tk2dSprite TS = hatHolder.GetComponent<tk2dSprite>();
	          
			TS.color = Color.white;
			TS.spriteId = HC.sprites[i];
			
			hatHolder.gameObject.SetActive(true);
			hatHolder.parent = transform;
			hatHolder.localPosition = new Vector3(-750 + 60 * i, 180, -0.1f);
			boxScriptShowed.Push(hatHolder);
			
			// A value of -1 skips the extra hat sprite drawn 13 above the body.
			if (HC.hats[i] != -1)
			{
				TF = GridData.pool.Pop();
				TS = TF.GetComponent<tk2dSprite>();
				TS.color = Color.white;
				TS.spriteId = HC.hats[i];
				TF.gameObject.SetActive(true);
				TF.parent = hatHolder;
				TF.localPosition = new Vector3(0,13,-0.2f);
				boxScriptShowed.Push(TF);
			}
			
			// Three trail pieces under each hat at y 10, 20 and 30 in the holder's space. Hat 10
			// takes afropixelColors; the others take white, the golden colour (13) or the
			// mad-hatter colour (14) with alpha 1 - 0.25j, i.e. 0.75, 0.5 and 0.25.
			for (int j = 1; j < 4; j++)
			{
				TF = GridData.pool.Pop();
				TS = TF.GetComponent<tk2dSprite>();
				TS.spriteId = HC.trailSprite[i];
				TF.gameObject.SetActive(true);
				TF.parent = hatHolder;
				TF.localPosition = new Vector3(0,10*j,-0.1f);
				
				if (i == 10) TS.color = ColorManager.afropixelColors[j-1];
				else 
				{
					Color C = Color.white;
					if (i == 13) C = ColorManager.GoldenPixelTrail;
					if (i == 14) C = ColorManager.MadHatterColor;
					C.a = 1-j*(.25f);
						
					TS.color = C;
				}
				boxScriptShowed.Push(TF);
			}
			
			// The holder is scaled after its children are attached, so they grow with it;
			// putBackBoxs resets this scale.
			hatHolder.localScale = new Vector3(2,2,1);
		}
		
		rewardText.gameObject.SetActive(true);
		rewardText.text = Language.Get("NEW_BONUSES");
		rewardText.color = Color.white;
		rewardText.Commit();
		rewardText.transform.localPosition = new Vector3(rewardText.myLineWidth/2,70,-0.1f);
		
		// Bonus icons 6 and 7 sit at x -180 and 30; French moves each 25 further out.
		TF = GridData.pool.Pop();
		tk2dSprite TX = TF.GetComponent<tk2dSprite>();
		TX.color = Color.white;
		TX.spriteId = BonussesShop.bonusInGameSpriteId[6];
		TF.gameObject.SetActive(true);
		TF.parent = transform;
		TF.localPosition = new Vector3(-180,10,-0.1f);
		if (Language.CurrentLanguage() == LanguageCode.FR) TF.Translate(-25,0,0);
		TF.localScale = new Vector3(2,2,1);
		boxScriptShowed.Push(TF);
		
		b1.text = Language.Get(BonusItem.bonusNames[6]);
		b1.Commit();
		b1.gameObject.SetActive(true);
		
		TF = GridData.pool.Pop();
		TX = TF.GetComponent<tk2dSprite>();
		TX.color = Color.white;
		TX.spriteId = BonussesShop.bonusInGameSpriteId[7];
		TF.gameObject.SetActive(true);
		TF.parent = transform;
		TF.localPosition = new Vector3(30,10,-0.1f);
		if (Language.CurrentLanguage() == LanguageCode.FR) TF.Translate(25,0,0);
		TF.localScale = new Vector3(2,2,1);
		boxScriptShowed.Push(TF);
		
		b2.text = Language.Get(BonusItem.bonusNames[7]);
		b2.Commit();
		b2.gameObject.SetActive(true);
		
		downTitleText.gameObject.SetActive(true);
		appendix.text = Language.Get("CREATE_SHAPE_IS_EASY");
		appendix.mySecondColor = ColorManager.okColor;
		appendix.Commit();
		appendix.gameObject.SetActive(true);
		appendix.transform.Translate(0,-20,0);
		
		cancelButton.gameObject.SetActive(false);
		okButton.transform.Translate(-okButton.transform.localPosition.x, 0, 0);
		
		okText.text = Language.Get("OK");
		okText.Commit();
		
		// Only the ok button is shown, and its callback just returns the borrowed sprites.
		okCallBack = new CallBack(putBackBoxs);
		
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Shows last week's Facebook leaderboard: the top three rows and, when the player is not among
	/// them, a fourth row for the player. The row backgrounds are taken from facebookLeaderboard
	/// and parented here until putBackLeaderbordLines returns them.
	/// </summary>
	public void initFBLastWeek()
	{   
		hideIMGs();
		
		particleboomer.toStrike = 0.5f;
		particleboomer.enabled = true;
		
		coinIco.gameObject.SetActive(false);
		coinText.gameObject.SetActive(false);
		top.SetActive(true);
		titleText.text = Language.Get("WINNER_IS");
		titleText.color = ColorManager.fbColor;
		titleText.Commit();
		Transform TF = titleText.transform.GetChild(0);
		TF.Translate(-45-titleText.myLineWidth/2-TF.localPosition.x,0,0);
		int indexInLW;
		// Linear search for the player's hashId; if absent, indexInLW ends equal to the list
		// count, which the code below treats as outside the top three.
		for (indexInLW = 0; indexInLW < facebookLeaderboard.lastWeekLeaderbords.Count && facebookLeaderboard.lastWeekLeaderbords[indexInLW].id != facebookLeaderboard.data[facebookLeaderboard.meIndex].hashId; indexInLW++);
		
		
		
		okButton.gameObject.SetActive(false);
		cancelButton.gameObject.SetActive(false);
		fbOkButton.gameObject.SetActive(true);
		fbOkButton.transform.Translate(-fbOkButton.transform.localPosition.x, 0,0);
		fbOkButton.GetComponent<tk2dSprite>().spriteId = 29;
		gameObject.SetActive(true);
		
		// At most three rows, fewer for a shorter list. Row y is 40 - 60*row when the player is in
		// the top three (40, -20, -80) and 60 - 60*row otherwise (60, 0, -60), leaving room for
		// the fourth row at -120. The player's own row gets alpha 0.8.
		for (int side2 = 0; side2 < 3 && side2 < facebookLeaderboard.lastWeekLeaderbords.Count; side2++)
		{
			facebookLeaderboard.LeaderBoarsBgs[side2].gameObject.SetActive(true);
			facebookLeaderboard.LeaderBoarsBgs[side2].GetComponent<tk2dSprite>().color = new Color(1,1,1,(side2 == indexInLW)?0.8f:1);
			facebookLeaderboard.LeaderBoarsBgs[side2].parent = transform;
	        facebookLeaderboard.LeaderBoarsBgs[side2].localPosition = new Vector3(120, (indexInLW > 2?60:40) - 60*side2, -0.1f); 
			facebookLeaderboard.shareButtons[side2].gameObject.SetActive(false);
			facebookLeaderboard.playerName[side2].text = facebookLeaderboard.lastWeekLeaderbords[side2].name.ToUpper();
			facebookLeaderboard.playerName[side2].Commit();
			facebookLeaderboard.scores[side2].text = facebookLeaderboard.lastWeekLeaderbords[side2].score.ToString();
			facebookLeaderboard.scores[side2].color = ColorManager.okColor;
			facebookLeaderboard.scores[side2].Commit();
			// The format writes the number followed by a literal dot, e.g. 1 becomes "1.".
			facebookLeaderboard.order[side2].text = (side2+1).ToString("##0'.'");
			facebookLeaderboard.order[side2].Commit();
			facebookLeaderboard.left[side2].color = FacebookLeaderboards.colors[side2];
			// Photo slot and list index are the same for the top rows.
			StartCoroutine(loadTexture(side2, side2));
		}
		
		question.transform.localPosition = new Vector3(0,225,-0.2f);
		if (indexInLW < 3)
		{
			fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "EXCELENT_4";
			question.text = string.Format(Language.Get("DOMINATED"), Mission.addColorSymbols(Language.Get("YOU")), Language.Get("PLACE_"+(indexInLW+1)));
			question.mySecondColor = ColorManager.fbColor;
			question.Commit();
			appendix.text = Language.Get("CONGRATULATION");
			appendix.Commit();
			appendix.transform.localPosition = new Vector3(0,-185,-0.2f);
		}
		else
		{
			// Names over 10 characters are shortened: if the first word has 1 or 2 letters, the
			// name is cut at the second space when that space falls within the first 10
			// characters; with 3 or more letters it is cut at the first space. E.g. "AB CDEFG
			// HIJKL" becomes "AB CDEFG" and "ABCDEF GHIJKL" becomes "ABCDEF". A name still over
			// 10, such as one with no space, gets a line break.
			string winnerName = facebookLeaderboard.lastWeekLeaderbords[0].name.ToUpper();
			if (winnerName.Length > 10) 
			{
				int j =winnerName.IndexOf(' ');
				if (j > 0 && j < 3 && winnerName.Length > j+1)
				{
					int k = winnerName.IndexOf(' ', j+1);
					if (k > 0 && k <= 10) winnerName = winnerName.Substring(0,k); 
				}
				if (j >= 3)
				{
					winnerName = winnerName.Substring(0,j);
				}
			}
			if (winnerName.Length > 10) winnerName += "\n";
			question.text = string.Format(Language.Get("DOMINATED"), Mission.addColorSymbols(winnerName), Language.Get("PLACE_1"));
			question.mySecondColor = ColorManager.fbColor;
			question.Commit();
			
			string sep = " ";
			
			// && binds tighter than ||, so the line break is used for French names of 28 or more
			// characters or Japanese names of 30 or more.
			if(Language.CurrentLanguage() == LanguageCode.FR && facebookLeaderboard.data[facebookLeaderboard.meIndex].name.Length >= 28 || Language.CurrentLanguage() == LanguageCode.JA && facebookLeaderboard.data[facebookLeaderboard.meIndex].name.Length >= 30)
				sep = "\n";
			
			appendix.text = string.Format(Language.Get("SORRY_NEXT_TIME"), facebookLeaderboard.data[facebookLeaderboard.meIndex].name.ToUpper(),sep);
			appendix.Commit();
			fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "OK_(";
			
			if (Language.CurrentLanguage() == LanguageCode.JA)
				fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().font = font1;
			
			// When the player was not found, the fourth row shows the last entry of the list
			// instead.
			if (indexInLW >= facebookLeaderboard.lastWeekLeaderbords.Count) indexInLW = facebookLeaderboard.lastWeekLeaderbords.Count-1;
			int ii = 3;
			facebookLeaderboard.LeaderBoarsBgs[ii].gameObject.SetActive(true);
			facebookLeaderboard.LeaderBoarsBgs[ii].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.8f);
			facebookLeaderboard.LeaderBoarsBgs[ii].parent = transform;
		    facebookLeaderboard.LeaderBoarsBgs[ii].localPosition = new Vector3(120, 60 - 60*ii, -0.1f); 
			facebookLeaderboard.shareButtons[ii].gameObject.SetActive(false);
			facebookLeaderboard.playerName[ii].text = facebookLeaderboard.lastWeekLeaderbords[indexInLW].name.ToUpper();
			facebookLeaderboard.playerName[ii].Commit();
			facebookLeaderboard.scores[ii].text = facebookLeaderboard.lastWeekLeaderbords[indexInLW].score.ToString();
			facebookLeaderboard.scores[ii].color = ColorManager.okColor;
			facebookLeaderboard.scores[ii].Commit();
			// Positions from 1000 onward are printed as 999+.
			if (indexInLW >= 999) facebookLeaderboard.order[ii].text = "999+";
			else facebookLeaderboard.order[ii].text = (indexInLW+1).ToString("##0'.'");
			facebookLeaderboard.order[ii].Commit();
			facebookLeaderboard.left[ii].color = FacebookLeaderboards.colors[3];
			StartCoroutine(loadTexture(indexInLW, ii));
			
			appendix.transform.localPosition = new Vector3(0,-215,-0.2f);
		}
		appendix.gameObject.SetActive(true);
		
		fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
		fbOkButton.transform.GetChild(0).localPosition = new Vector3(0,5,-0.1f);
	
		okCallBack = new CallBack(putBackLeaderbordLines);
	}
	
	/// <summary>
	/// Global-wall status dialog with caller texts. A negative numCois hides the coin row;
	/// otherwise the amount is shown at y -230 and the doubler appears when coinMultiplay is above
	/// 1. The Facebook-styled button confirms through cb, which gets whatever okInt and okStr
	/// earlier dialogs left, and cancel only closes because cancelCallBack is null.
	/// </summary>
	public void initGlobalwallAferDays(string maintext, string downText, string yesStr, string noStr, int numCois, CallBack cb, int coinMultiplay)
	{
		hideIMGs();
		if (numCois < 0)
		{
			coinIco.gameObject.SetActive(false);
			coinText.gameObject.SetActive(false);
		}
		else
		{
			coinIco.gameObject.SetActive(true);
			coinText.gameObject.SetActive(true);
			coinText.text = numCois.ToString();
			coinText.Commit();
			coinIco.transform.localPosition = new Vector3(-70,-230,-0.2f);
			coinText.transform.localPosition = new Vector3(-30,-230,-0.2f);
			doubler.localPosition = new Vector3(coinText.myLineWidth+35, 0, 0);
			doubler.gameObject.SetActive(coinMultiplay > 1);
		}
		
		question.text = maintext;
		question.mySecondColor = ColorManager.fbColor;
		question.Commit();
		
		appendix.text = downText;
		appendix.mySecondColor = ColorManager.fbColor;
		appendix.Commit();
		appendix.gameObject.SetActive(true);
		
		noteImg.SetActive(true);
		noteImg.GetComponent<tk2dSprite>().collection = collection2;
		noteImg.GetComponent<tk2dSprite>().spriteId = 28;
		noteImg.GetComponent<tk2dSprite>().scale = Vector3.one;
		
		
		cancelButton.gameObject.SetActive(true);
		cancelText.text = noStr;
		cancelText.color = new Color(0.2f, 0.2f, 0.2f);

		if (Language.CurrentLanguage() == LanguageCode.FR || Language.CurrentLanguage() == LanguageCode.IT || Language.CurrentLanguage() == LanguageCode.ES)
		{
			// The smaller label is applied only when noStr equals the localised LATER text.
			if (noStr == Language.Get("LATER")) cancelText.scale = new Vector3(0.8f,0.8f,1);
		}
		cancelText.Commit();
		cancelCallBack = null;
		
		okButton.gameObject.SetActive(false);
		fbOkButton.SetActive(true);
		fbOkButton.transform.Translate(85f-fbOkButton.transform.localPosition.x, 0, 0);
		fbOkButton.GetComponent<tk2dSprite>().spriteId = 29;
		
		fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = yesStr;
		if (Language.CurrentLanguage() == LanguageCode.DE || Language.CurrentLanguage() == LanguageCode.JA || Language.CurrentLanguage() == LanguageCode.ES)
		{
			tk2dTextMesh TM = fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();
			TM.font = font1;
			TM.scale = Vector3.one;
		}
		fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
		fbOkButton.transform.GetChild(0).localPosition = new Vector3(0,5,-0.1f);
		
		top.SetActive(true);
		titleText.text = Language.Get("GLOBALWALL_STATUS");
		titleText.Commit();
		Transform TF = titleText.transform.GetChild(0);
		TF.Translate(-45-titleText.myLineWidth/2-TF.localPosition.x,0,0);
		
		okCallBack = cb;
		
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Reminds about the global wall with pixel and coin figures. yesCb and noCB receive the
	/// okInt/okStr and cancelInt/cancelStr values earlier dialogs left, since this method does not
	/// set them.
	/// </summary>
	public void initGlobalwallRemind(double pixels, double coins, CallBack yesCb, CallBack noCB, int coinMultiplay)
	{
		hideIMGs();
		top.SetActive(true);
		titleText.text = Language.Get("EXCELENT_1");
		titleText.color = ColorManager.fbColor;
		titleText.Commit();
		Transform TF = titleText.transform.GetChild(0);
		TF.Translate(-45-titleText.myLineWidth/2-TF.localPosition.x,0,0);
		
		question.text = string.Format(Language.Get("DIALOG_GLOBALWALL"), Mission.addColorSymbols(pixels.ToString()));
		question.color = Color.white;
		question.mySecondColor = ColorManager.fbColor;
		question.Commit();

		fbOkButton.GetComponent<tk2dSprite>().spriteId = 29;
		fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "MENU_GLOBAL_WALL";

		if (Language.CurrentLanguage() == LanguageCode.DE || Language.CurrentLanguage() == LanguageCode.JA || Language.CurrentLanguage() == LanguageCode.ES)
		{
			tk2dTextMesh TM = fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();
			TM.font = font1;
			TM.scale = Vector3.one;
		}
		fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
		fbOkButton.transform.GetChild(0).localPosition = new Vector3(0,5,-0.1f);
		fbOkButton.transform.Translate(85f-fbOkButton.transform.localPosition.x, 0, 0);
		fbOkButton.gameObject.SetActive(true);
		okButton.gameObject.SetActive(false);
		
		okCallBack = yesCb;
		
		cancelCallBack = noCB;
		cancelButton.gameObject.SetActive(true);
		cancelText.text = Language.Get("LATER");
		if (Language.CurrentLanguage() == LanguageCode.FR || Language.CurrentLanguage() == LanguageCode.IT || Language.CurrentLanguage() == LanguageCode.ES)
		{
			cancelText.scale = new Vector3(0.8f,0.8f,1);
		}
		cancelText.color = new Color(0.2f, 0.2f, 0.2f);
		cancelText.Commit();
		
		appendix.gameObject.SetActive(true);
		appendix.text = string.Format(Language.Get("DIALOG_GLOBALWALL_COIN"), Mission.addColorSymbols(coins.ToString()));
		// Takes the highlight colour from the second Facebook advice line.
		appendix.mySecondColor = fbTexts[1].mySecondColor;
		appendix.Commit();
		
		coinIco.gameObject.SetActive(true);
		coinIco.localPosition = new Vector3(20,0,-0.2f);
		coinText.gameObject.SetActive(true);
		coinText.text = coins.ToString();
		coinText.Commit();
		coinText.transform.localPosition = new Vector3(60,0,-0.2f);
		coinIco.GetComponent<tk2dSprite>().scale = new Vector3(3,3,1);
		
		// Same doubler rule as elsewhere: x is the coin text width plus 35, visible only for a
		// multiplier above 1.
		doubler.localPosition = new Vector3(coinText.myLineWidth+35, 0, 0);
		doubler.gameObject.SetActive(coinMultiplay > 1);
		
		
		rewardText.gameObject.SetActive(true);
		rewardText.text = Language.Get("REWARD");
		rewardText.color = Color.white;
		rewardText.Commit();
		rewardText.transform.localPosition = new Vector3(-30,0,-0.2f);
		
		gameObject.SetActive(true);
	}
	
	
	public GameObject FBAccess;
	
	/// <summary>
	/// Constant false.
	/// </summary>
	private bool passDate {
		get {
			return false;
		}
	}
	
	/// <summary>
	/// remind selects the titled layout with a LATER button and the question at y 290; otherwise
	/// there is no title, the button reads BACK and the question sits at y 370. anyConnect hides
	/// the fifth advice line and moves FBAccess up.
	/// </summary>
	public void initFacebookReminder(CallBack yesCb, CallBack noCb, bool remind, bool anyConnect)
	{
		hideIMGs();
		if (remind)
		{
			top.SetActive(true);
			titleText.text = Language.Get("ENDSCREEN_TUTORIAL_TITLE");
			titleText.color = ColorManager.fbColor;
			titleText.Commit();
			Transform TF = titleText.transform.GetChild(0);
			TF.Translate(-45-titleText.myLineWidth/2-TF.localPosition.x,0,0);
			
			cancelText.text = Language.Get("LATER");
			if (Language.CurrentLanguage() == LanguageCode.FR || Language.CurrentLanguage() == LanguageCode.IT || Language.CurrentLanguage() == LanguageCode.ES)
			{
				cancelText.scale = new Vector3(0.8f,0.8f,1);
			}
			question.transform.localPosition = new Vector3(0,290,-0.2f);
		}
		else 
		{
			top.SetActive(false);
			cancelText.text = Language.Get("BACK");
			question.transform.localPosition = new Vector3(0,370,-0.2f);
		}

		okButton.gameObject.SetActive(false);
		cancelButton.gameObject.SetActive(true);

		cancelCallBack = noCb;
		cancelInt = 0;
		cancelStr = string.Empty;

		cancelText.color = new Color(0.2f, 0.2f, 0.2f);
		cancelText.Commit();
		gameObject.SetActive(true);
		
		question.text = Language.Get("FB_REMIND_DIALOG_MAINTEXT");
		question.color = Color.white;
		question.mySecondColor = ColorManager.fbColor;
		question.Commit();
		
		coinIco.gameObject.SetActive(false);
		coinText.gameObject.SetActive(false);
		
		for (int i = 0; i < fbTexts.Length; i++)
		{
			fbTexts[i].text = Language.Get("FB_REMID_ADVICE_"+(i+1));
			fbTexts[i].Commit();
			fbTexts[i].gameObject.SetActive(true);
			// Advice lines step down 80 each with an extra 20 after every pair: i=0..4 give y 215,
			// 135, 35, -45 and -145, each 35 higher without remind.
			fbTexts[i].transform.localPosition = new Vector3(-190,215-80*i-20*(i/2)+(remind?0:35),-0.2f);
			fbTexts[i].transform.GetChild(0).gameObject.SetActive(true);
		}
		fbTexts[4].gameObject.SetActive(!anyConnect);	
		FBAccess.SetActive(true);
		// FBAccess y is -175 or -250 with remind and -145 or -235 without, the first of each pair
		// when anyConnect is true.
		FBAccess.transform.localPosition = new Vector3(-190,remind ? (anyConnect ? -175 : -250) : (anyConnect ? -145 : -235),-0.2f);
		
		fbOkButton.SetActive(true);
		fbOkButton.transform.Translate(85f-fbOkButton.transform.localPosition.x, 0, 0);
		fbOkButton.GetComponent<tk2dSprite>().spriteId = 26;
		
		fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "CONNECT";

		
		if (Language.CurrentLanguage() == LanguageCode.FR || Language.CurrentLanguage() == LanguageCode.DE || Language.CurrentLanguage() == LanguageCode.IT)
		{
			tk2dTextMesh TM = fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();
			TM.font = font1;
			TM.scale = new Vector3(1.2f,1.2f,1);
		}
		else if (Language.CurrentLanguage() == LanguageCode.ES || Language.CurrentLanguage() == LanguageCode.PT)
		{
			fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f,0.9f,1);
		}
			
		fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
		fbOkButton.transform.GetChild(0).localPosition = new Vector3(30,5,-0.1f);
		
		// ok passes 0 and an empty string to yesCb.
		okInt = 0;
		okStr = string.Empty;
		
		okCallBack = yesCb;
	}
	
	/// <summary>
	/// Rating dialog whose two buttons call the same cb: ok passes 1 and cancel 0, both with the
	/// main text, so cb tells the answers apart by the number.
	/// </summary>
	public void initRateDialog(string title, string text, string downText, string okString, string noString, CallBack cb)
	{
		LanguageCode code = Language.CurrentLanguage();
		hideIMGs();
		
		top.SetActive(true);
		titleText.text = title;
		titleText.color = ColorManager.okColor;
		titleText.Commit();
		Transform TF = titleText.transform.GetChild(0);
		TF.Translate(-45-titleText.myLineWidth/2-TF.localPosition.x,0,0);
		
		question.text = text;
		question.color = Color.white;
		question.mySecondColor = ColorManager.okColor;
		question.Commit();
		
		appendix.transform.localPosition = new Vector3(0,-215,-0.2f);
		appendix.text = downText;
		appendix.Commit();
		appendix.gameObject.SetActive(true);
			
		okText.text = okString;
		if (code == LanguageCode.FR || code == LanguageCode.ES || code == LanguageCode.PT) okText.font = font1;
		okText.Commit();
		
		cancelText.text = noString;
		cancelText.color = new Color(0.208f, 0.208f, 0.208f); 
		cancelText.font = font0;
		// French keeps unit scale on the cancel label; every other language enlarges it to 1.5.
		cancelText.scale = Language.CurrentLanguage() == LanguageCode.FR ? Vector3.one : new Vector3(1.5f,1.5f,1);
		cancelText.Commit();
		cancelText.transform.localPosition = new Vector3(40,5,-0.2f);
		
		cancelButton.gameObject.SetActive(true);
		okButton.transform.Translate(85f-okButton.transform.localPosition.x, 0, 0);
		
		okCallBack = cb;
		okInt = 1;
		okStr = text;
		
		cancelCallBack = cb;
		cancelInt = 0;
		cancelStr = text;
		
		coinIco.gameObject.SetActive(false);
		coinText.gameObject.SetActive(false);
		noteImg.GetComponent<tk2dSprite>().collection = collection2;
		noteImg.GetComponent<tk2dSprite>().spriteId = 30;
		noteImg.GetComponent<tk2dSprite>().scale = Vector3.one;
		noteImg.transform.localPosition = new Vector3(0,-65,-0.2f);
		heart.SetActive(true);
		noteImg.SetActive(true);
		
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Tutorial dialog for one menu with a single centred button calling cb; null just closes. The
	/// switch adds that menu's picture and caption, and menu values without a case get only title,
	/// question and button. Title and question are committed after the switch so the changes made
	/// there are in the mesh before the title child is aligned.
	/// </summary>
	public void initDialogMenuTutorial(string title, string text, string buttonText, MenuManager.menus menu, CallBack cb = null)
	{
		hideIMGs();
		
		top.SetActive(true);
		titleText.text = title;
		titleText.color = ColorManager.okColor;
		
		question.text = text;
		question.color = Color.white;
		question.mySecondColor = ColorManager.okColor;
		
		okText.text = buttonText;
		okText.Commit();
		
		cancelButton.gameObject.SetActive(false);
		okButton.transform.Translate(-okButton.transform.localPosition.x, 0, 0);
		
		okCallBack = cb;
		okInt = 0;
		
		coinIco.gameObject.SetActive(false);
		coinText.gameObject.SetActive(false);
		
		switch (menu)
		{
//			==============================================================COLLECTIBLE
			case MenuManager.menus.collectible:
				if (Language.CurrentLanguage() == LanguageCode.FR) titleText.scale = new Vector3(0.8f,0.8f,1);
				
				obstacleImg.SetActive(true);
				obstacleImg.transform.FindChild("ShapeSmall").gameObject.SetActive(true);
				collectibleImg.SetActive(true);
				container.gameObject.SetActive(true);
				container.text = "COLLECTIBLE_TUTOR_IMG_TEXT";
				container.Commit();
			
				break;
//			=================================================================HATS
			case MenuManager.menus.hatsShop:
				hatsImg.SetActive(true);
				container.gameObject.SetActive(true);
				container.text = "HATS_TUTOR_IMG_TEXT";
				container.Commit();
				
				break;
//			==================================================================COLOR
			case MenuManager.menus.colors:
				noteImg.GetComponent<tk2dSprite>().scale = new Vector3(10,10,1);
				noteImg.GetComponent<tk2dSprite>().spriteId = 82;
				noteImg.SetActive(true);
				appendix.text = Language.Get("WORLD_TUTOR_IMG_TEXT");
				appendix.Commit();
				appendix.gameObject.SetActive(true);
				
				break;
//			=================================================================BONUSES
			case MenuManager.menus.bonuses:
				bonusesImg.SetActive(true);
				appendix.text = Language.Get("BONUSES_TUTOR_IMG_TEXT");
				appendix.Commit();
				appendix.gameObject.SetActive(true);
				
				break;
//			=================================================================PIXELWALL
			case MenuManager.menus.pixelWall:
				appendix.text = Language.Get("PIXELWALL_TUTORIAL_IMG_TEXT");
				appendix.Commit();
				appendix.gameObject.SetActive(true);
				pixelwallImg.SetActive(true);
				question.transform.Translate(0,225-question.transform.localPosition.y,0);
				break;
//			=============================================================SHAPESHOP
			case MenuManager.menus.shapeShop:
				// The shape shop has two tutorials, told apart by comparing the title with the
				// localised SHAPE_INFO_TITLE.
				if(title == Language.Get("SHAPE_INFO_TITLE")) 
				{
					shapeRanks.gameObject.SetActive(true);
					appendix.text = Language.Get("SHAPE_INFO_SMALLTEXT");
					appendix.Commit();
					appendix.gameObject.SetActive(true);
				}
				else
				{
					obstacleImg.transform.FindChild("ShapeBig").gameObject.SetActive(true);
					obstacleImg.SetActive(true);
					container.gameObject.SetActive(true);
					container.text = "SHAPES_TUTOR_IMG_TEXT";
					container.Commit();
				}
				break;
//			================================================================MEGAPIXEL
			case MenuManager.menus.megaToken:
				// For French the question shrinks to 0.8 unless the title is the localised
				// MEGATOKEN.
				if (title != Language.Get("MEGATOKEN") && Language.CurrentLanguage() == LanguageCode.FR) question.scale = new Vector3(0.8f,0.8f,1);
				question.transform.localPosition = new Vector3(0,155,-0.2f);
				
				appendix.text = Language.Get("MEGATOKEN_EACH");
				appendix.Commit();
				appendix.gameObject.SetActive(true);
				appendix.transform.localPosition = new Vector3(0,-230,-0.2f); 
				
				noteImg.GetComponent<tk2dSprite>().scale = new Vector3(1,1,1);
				noteImg.GetComponent<tk2dSprite>().spriteId = 74;
				noteImg.transform.localPosition = new Vector3(0,-125,-0.2f);
				noteImg.SetActive(true);
				
				break;
			case MenuManager.menus.none:
				appendix.text = Language.Get("MENU_TUTORIAL_IMG_TEXT_GLOBALWALL");
				appendix.Commit();
				appendix.gameObject.SetActive(true);
				appendix.transform.localPosition = new Vector3(0,-120,-0.2f); 
				
				noteImg.GetComponent<tk2dSprite>().scale = new Vector3(1,1,1);
				noteImg.GetComponent<tk2dSprite>().collection = collection2;
				noteImg.GetComponent<tk2dSprite>().spriteId = 28;
				noteImg.transform.localPosition = new Vector3(0,0,-0.2f);
				noteImg.SetActive(true);
				
				question.transform.Translate(0,225-question.transform.localPosition.y,0);
				
				break;
			// This case changes the appendix font, enables its blinking with the first coloured
			// colour and hides the sensitivity picture's side parts; hideIMGs undoes all of these
			// for the next dialog.
			case MenuManager.menus.selectSize:
				appendix.text =  Language.Get("START_BIGGER2");
				appendix.color = Color.white;
				appendix.font = font1;
				appendix.Commit();
				appendix.gameObject.SetActive(true);
				appendix.GetComponent<ColorBlick>().enabled = true;
				appendix.GetComponent<ColorBlick>().secndColor = ColorManager.coloredColor[0,0];
				appendix.transform.localPosition = new Vector3(0,-105,-0.2f);
				
				sensitivityImg.SetActive(true);
				sensitivityImg.transform.localPosition = new Vector3(0,0,-0.2f);
				sensitivityImg.transform.FindChild("popis").gameObject.SetActive(false);
    			sensitivityImg.transform.FindChild("left").gameObject.SetActive(false);
    			sensitivityImg.transform.FindChild("right").gameObject.SetActive(false);
				break;
		}
		
		question.Commit();
		titleText.Commit();
		Transform XX = titleText.transform.GetChild(0);
		XX.Translate(-45-titleText.myLineWidth/2-XX.localPosition.x,0,0);
		
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// initDialog plus a title. yesInt 1 adds the small shape picture with its caption; otherwise
	/// an empty no, meaning a single button, adds the megaPixel picture.
	/// </summary>
	public void initDialogW2(string txt1, string txt2, string yes, CallBack yesCB, int yesInt = 0, string yesString = "", string no = "", CallBack noCB = null, int noInt = 0, string noString = "")
	{		
		initDialog(txt1, yes, no, yesCB, yesInt, yesString, noCB, noInt, noString);
		titleText.text = txt2;
		titleText.Commit();
		top.SetActive(true);
		Transform TF = titleText.transform.GetChild(0);
		TF.Translate(-45-titleText.myLineWidth/2-TF.localPosition.x,0,0);
		
		if (yesInt == 1) 
		{
			container.gameObject.SetActive(true);
			container.text = "ENDSCREEN_RIGHT_NEXT";
			container.Commit();
			obstacleImg.SetActive(true);
			obstacleImg.transform.FindChild("ShapeSmall").gameObject.SetActive(true);
		}
		else if (no == string.Empty) 
		{
			megaPixel.SetActive(true);
		}
	}
	
	/// <summary>
	/// Sets absolute positions, shifting question and coin row by y from the hideIMGs defaults of
	/// 185 and 80; repeated calls do not add up.
	/// </summary>
	public void textMove(float y)
	{
		question.transform.localPosition = new Vector3(0,185+y,-0.2f);
		coinIco.localPosition = new Vector3(-70,80+y,-0.2f);
		coinText.transform.localPosition = new Vector3(-30,80+y,-0.2f);
	}
	
	
	
	/// <summary>
	/// initDialog plus a title; noInt doubles as the coin multiplier, showing the doubler when it
	/// is above 1.
	/// </summary>
	public void initbackDialog(string text, string yes, string no, CallBack yesCb, int yesInt, string yesStr, CallBack noCb, int noInt, string noStr, int coins, string topString)
	{
		initDialog(text, yes, no, yesCb, yesInt, yesStr, noCb, noInt, noStr, coins);
		top.SetActive(true);
		titleText.text = topString;
		titleText.Commit();
		Transform TF = titleText.transform.GetChild(0);
		TF.Translate(-45-titleText.myLineWidth/2-TF.localPosition.x,0,0);
		
        doubler.localPosition = new Vector3(coinText.myLineWidth+35, 0, 0);
        doubler.gameObject.SetActive(noInt > 1);
	}
	
	
	
	/// <summary>
	/// Offers the next level of a bonus; returns without showing anything when allowedBonuses
	/// already holds the maximum level. Its buy button sends buyBonus, which reads the bonus id
	/// back from okInt.
	/// </summary>
	public void initUpgradeReminder(int bonusId, string str)
	{
		if (gridObjectGenerator.allowedBonuses[bonusId] >= BonusItem.maxBonusIndividualLevel[bonusId]) return;
		
		LanguageCode code = Language.CurrentLanguage();
		hideIMGs();
		
		top.SetActive(true);
		titleText.text = Language.Get("THE_BONUSES");
		titleText.color = ColorManager.okColor;
		titleText.Commit();
		Transform TF = titleText.transform.GetChild(0);
		TF.Translate(-45-titleText.myLineWidth/2-TF.localPosition.x,0,0);
		
		question.text = Language.Get("THE_BONUSES_TEXT");
		question.mySecondColor = ColorManager.okColor;
		question.Commit();
		question.transform.Translate(0,-30,0);
		
		cancelText.text = Language.Get("LATER");
		cancelText.color = new Color(0.2f, 0.2f, 0.2f); 
		if (Language.CurrentLanguage() == LanguageCode.FR || Language.CurrentLanguage() == LanguageCode.IT || Language.CurrentLanguage() == LanguageCode.ES)
		{
			cancelText.scale = new Vector3(0.8f,0.8f,1);
		}
		cancelText.Commit();
		cancelCallBack = new CallBack(putBackBoxs);
		// Closing with LATER returns the bonus sprite and sets showBonusDialog to -1.
		cancelCallBack += delegate (int num, string s){facebookLeaderboard.stats.showBonusDialog = -1;};
		cancelStr = string.Empty;
		cancelInt = bonusId;
		
		cancelButton.gameObject.SetActive(true);
		okButton.transform.Translate(85f-okButton.transform.localPosition.x, 0, 0);
		
		okText.text = Language.Get("BONUSES");
		if (code == LanguageCode.ES) okText.scale = new Vector3(0.75f,0.75f,1);
		okText.Commit();
		
		okCallBack = new CallBack(putBackBoxs);
		// The ok chain returns the sprite, opens the bonus shop and finds the item whose bId
		// matches; showHide is called twice when its info holder is already active and once
		// otherwise. If no item matches, B is left on the last child.
		okCallBack += delegate (int num, string s) 
		{
  			facebookLeaderboard.stats.menuManager.returnToEndscreenMenuInsteadShopMenu= true;
			facebookLeaderboard.stats.showBonusDialog = -1;
			facebookLeaderboard.stats.menuManager.initMenu(MenuManager.menus.bonuses, -1, 1);
			BonussesShop BS = facebookLeaderboard.stats.menuManager.bonusShop.GetComponent<BonussesShop>();
			BonusItem B = null;
			for (int i = 0; i < BS.holder.childCount; i++) 
			{
                B = BS.holder.GetChild(i).GetComponent<BonusItem>();
                if ( B.bId == bonusId) break;
			}
			if (B.infoHolder.gameObject.activeSelf) B.showHide();
  			B.showHide();
		};
			
		okStr = string.Empty;
		okInt = bonusId;
		
		// For the listed languages the bonus name is followed by a line break and the block sits
		// at y -65; otherwise two spaces and y -80. The second argument is the next level,
		// allowedBonuses + 1.
		appendix.text = string.Format(Language.Get("PROMOBOX_BONUS"),Mission.addColorSymbols(Language.Get(BonusItem.bonusNames[bonusId]))+((code == LanguageCode.FR || code == LanguageCode.PT || code == LanguageCode.DE || code == LanguageCode.IT || code == LanguageCode.ES || code == LanguageCode.JA)?"\n":"  "), (gridObjectGenerator.allowedBonuses[bonusId]+1));
		appendix.mySecondColor = Color.white;
		appendix.color = ColorManager.okColor;
		appendix.Commit();
		appendix.gameObject.SetActive(true);
		appendix.transform.localPosition = (code == LanguageCode.FR || code == LanguageCode.PT || code == LanguageCode.DE || code == LanguageCode.IT || code == LanguageCode.ES || code == LanguageCode.JA)?new Vector3(90,-65,-0.2f):new Vector3(90,-80,-0.2f); 
		
		
		buybutton.gameObject.SetActive(true);
		buybutton.localPosition = new Vector3(0,-160,-0.2f);
		buybutton.GetComponent<tk2dButton>().messageName = "buyBonus";
		buyText.text = Language.Get("BUY_NOW");
		buyText.Commit();
		
		// The bonus icon, scaled 7, sits left of the buy button, 30 further left in French.
		TF = GridData.pool.Pop();
		TF.parent = transform;
        if (Language.CurrentLanguage() == LanguageCode.FR) TF.localPosition = new Vector3(-150,-125,-0.2f);
        else TF.localPosition = new Vector3(-120,-125,-0.2f);
		TF.GetComponent<tk2dSprite>().scale = new Vector3(7,7,1);
		TF.GetComponent<tk2dSprite>().color = Color.white;
		
		TF.GetComponent<tk2dSprite>().spriteId = BonussesShop.bonusInGameSpriteId[bonusId];
		TF.gameObject.SetActive(true);
		boxScriptShowed.Push(TF);
	
	
		coinIco.gameObject.SetActive(true);
		coinIco.GetComponent<tk2dSprite>().scale = new Vector3(1,1,1);
		coinIco.parent = buybutton;
		if (code == LanguageCode.IT) coinIco.localPosition = new Vector3(150,4,-0.1f);
		else if (code == LanguageCode.DE) coinIco.localPosition = new Vector3(140,4,-0.1f);
		else coinIco.localPosition = new Vector3(110,4,-0.1f);
		
		coinText.gameObject.SetActive(true);
		
		// Price of the next level plus 25 coins per mission still missing, e.g. cost 500 with
		// missionLock 12 and 9 finished missions gives 500 + 3*25 = 575.
		int value = BonusItem.costs[bonusId, gridObjectGenerator.allowedBonuses[bonusId]];
		
		if (BonusItem.missionLock[bonusId, gridObjectGenerator.allowedBonuses[bonusId]] > facebookLeaderboard.stats.finishedMissions)
		{
			value += (BonusItem.missionLock[bonusId, gridObjectGenerator.allowedBonuses[bonusId]] - facebookLeaderboard.stats.finishedMissions)*25;
		}
		
		
		coinText.text = value.ToString();
		coinText.color = Color.black;
		coinText.font = font0;
		
		coinText.Commit();
		coinText.transform.parent = buybutton;
		// The button width depends on the language and grows by 10 for prices of five or more
		// digits, e.g. 9999 gives 180 and 10000 gives 190 for the default languages.
		if (code == LanguageCode.IT) 
		{
			coinText.transform.localPosition = new Vector3(165,4,-0.1f);
			if (value < 10000) 
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(220,60);
			else
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(230,60);
		}
		else if (code == LanguageCode.DE)
		{
			coinText.transform.localPosition = new Vector3(150,4,-0.1f);
			if (value < 10000) 
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(210,60);
			else
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(220,60);
		}
		else
		{
			coinText.transform.localPosition = new Vector3(125,4,-0.1f);
			if (value < 10000) 
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(180,60);
			else
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(190,60);
		}
        gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Same layout as initUpgradeReminder for a hat: noteImg draws the background, one pooled
	/// sprite the hat body and, when hats[hatId] is 0 or more, a second pooled sprite the hat above
	/// it. The buy button sends buyHat, which reads hatId back from okInt.
	/// </summary>
	public void initHatReminder(int hatId, string str)
	{
		LanguageCode code = Language.CurrentLanguage();
		hideIMGs();
		top.SetActive(true);
		titleText.text = Language.Get("THE_HATS");
		titleText.color = ColorManager.okColor;
		titleText.Commit();
		Transform TF = titleText.transform.GetChild(0);
		TF.Translate(-45-titleText.myLineWidth/2-TF.localPosition.x,0,0);
		
		question.text = Language.Get("THE_HATS_TEXT");
		question.mySecondColor = ColorManager.okColor;
		question.Commit();
		question.transform.Translate(0,-30,0);
		
		cancelText.text = Language.Get("LATER");
		cancelText.color = new Color(0.2f, 0.2f, 0.2f);
		if (Language.CurrentLanguage() == LanguageCode.FR || Language.CurrentLanguage() == LanguageCode.IT || Language.CurrentLanguage() == LanguageCode.ES)
		{
			cancelText.scale = new Vector3(0.8f,0.8f,1);
		}
		cancelText.Commit();
		cancelCallBack = new CallBack(putBackBoxs);
		cancelCallBack += delegate (int num, string s){facebookLeaderboard.stats.showHatDialog = -1;};
		cancelStr = string.Empty;
		cancelInt = hatId;
		
		cancelButton.gameObject.SetActive(true);
		okButton.transform.Translate(85f-okButton.transform.localPosition.x, 0, 0);
		
		okText.text = Language.Get("HATS");
		if (code == LanguageCode.IT || code == LanguageCode.ES) okText.font = font1;
		okText.Commit();
		okCallBack = new CallBack(putBackBoxs);
		okCallBack += delegate (int num, string s)
		{
			facebookLeaderboard.stats.menuManager.returnToEndscreenMenuInsteadShopMenu = true;
			facebookLeaderboard.stats.showHatDialog = -1;
			facebookLeaderboard.stats.menuManager.initMenu(MenuManager.menus.hatsShop, -1, 1);
			HatScript HS = facebookLeaderboard.stats.hats.buttons[hatId].GetComponent<HatScript>();
			if (HS.infoHolder.gameObject.activeSelf) HS.ShowHide();
			HS.ShowHide();
		};
		
		okStr = string.Empty;
		okInt = hatId;
		appendix.text = Language.Get(facebookLeaderboard.stats.hats.names[hatId]);
		appendix.mySecondColor = ColorManager.okColor;
		appendix.Commit();
		appendix.gameObject.SetActive(true);
		appendix.transform.localPosition = new Vector3(90,-80,-0.2f); 
		
		
		buybutton.gameObject.SetActive(true);
		buybutton.transform.localPosition = new Vector3(0,-160,-0.2f);
		buybutton.GetComponent<tk2dButton>().messageName = "buyHat";
		buyText.text = Language.Get("BUY_NOW");
		buyText.Commit();
		
		noteImg.GetComponent<tk2dSprite>().collection = collection2;
		noteImg.GetComponent<tk2dSprite>().spriteId = 38;
		noteImg.SetActive(true);
		noteImg.transform.localPosition = new Vector3(-120,-127,-0.1f);
		noteImg.GetComponent<tk2dSprite>().scale = new Vector3(8,8,1);
		noteImg.GetComponent<tk2dSprite>().color = ColorManager.whitetransparent;
		
		TF = GridData.pool.Pop();
		TF.parent = transform;
		TF.localPosition = new Vector3(-120,-145,-0.2f);
		TF.GetComponent<tk2dSprite>().scale = new Vector3(5,5,3);
		TF.GetComponent<tk2dSprite>().color = Color.white;
		TF.GetComponent<tk2dSprite>().spriteId = facebookLeaderboard.stats.hats.sprites[hatId];
		TF.gameObject.SetActive(true);
		boxScriptShowed.Push(TF);
		
		int hatSpriteId = facebookLeaderboard.stats.hats.hats[hatId];
		if (hatSpriteId >= 0)
		{
			TF = GridData.pool.Pop();
			TF.parent = transform;
			TF.localPosition = new Vector3(-120,-80,-0.3f);
			TF.GetComponent<tk2dSprite>().scale = new Vector3(5,5,3);
			TF.GetComponent<tk2dSprite>().color = Color.white;
			TF.GetComponent<tk2dSprite>().spriteId = hatSpriteId;
			TF.gameObject.SetActive(true);
			boxScriptShowed.Push(TF);
		}
		
		coinIco.gameObject.SetActive(true);
		coinIco.GetComponent<tk2dSprite>().scale = new Vector3(1,1,1);
		coinIco.parent = buybutton;
		if (code == LanguageCode.IT) coinIco.localPosition = new Vector3(150,4,-0.1f);
		else if (code == LanguageCode.DE) coinIco.localPosition = new Vector3(140,4,-0.1f);
		else coinIco.localPosition = new Vector3(110,4,-0.1f);
		
		coinText.gameObject.SetActive(true);
		
		// Hat cost plus 25 per mission still needed to unlock it.
		int value = facebookLeaderboard.stats.hats.costs[hatId];
		
		if (facebookLeaderboard.stats.hats.missionsToUnlock[hatId] > facebookLeaderboard.stats.finishedMissions)
		{
			value += (facebookLeaderboard.stats.hats.missionsToUnlock[hatId] - facebookLeaderboard.stats.finishedMissions)*25;
		}
		
		
		coinText.text = value.ToString();
		coinText.color = Color.black;
		coinText.font = font0;
		coinText.Commit();
		coinText.transform.parent = buybutton;
		if (code == LanguageCode.IT) 
		{
			coinText.transform.localPosition = new Vector3(165,4,-0.1f);
			if (value < 10000) 
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(220,60);
			else
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(230,60);
		}
		else if (code == LanguageCode.DE)
		{
			coinText.transform.localPosition = new Vector3(150,4,-0.1f);
			if (value < 10000) 
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(210,60);
			else
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(220,60);
		}
		else
		{
			coinText.transform.localPosition = new Vector3(125,4,-0.1f);
			if (value < 10000) 
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(180,60);
			else
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(190,60);
		}
		
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Offers a bigger shape. Sets discountBuy, which buyShape reads later, and draws the shape
	/// with drawObstacle while formatting the appendix.
	/// </summary>
	public void initShapeReminder(int shapeId, string str)
	{
		LanguageCode code = Language.CurrentLanguage();
		hideIMGs();
		top.SetActive(true);
		titleText.text = Language.Get("THE_BIGGER");
		titleText.color = ColorManager.okColor;
		titleText.Commit();
		Transform TF = titleText.transform.GetChild(0);
		TF.Translate(-45-titleText.myLineWidth/2-TF.localPosition.x,0,0);
		
		question.text = Language.Get("BUY_BIGGER");
		question.mySecondColor = ColorManager.okColor;
		question.Commit();
		question.transform.Translate(0,-30,0);
		
		cancelText.text = Language.Get("LATER");
		cancelText.color = new Color(0.2f, 0.2f, 0.2f); 
		if (code == LanguageCode.FR || code == LanguageCode.IT || code == LanguageCode.ES)
		{
			cancelText.scale = new Vector3(0.8f,0.8f,1);
		}
		cancelText.Commit();
		cancelCallBack = new CallBack(putBackBoxs);
		cancelCallBack += delegate (int num, string s){facebookLeaderboard.stats.showShapeDialog = -1;};
		cancelStr = string.Empty;
		cancelInt = shapeId;
		
		cancelButton.gameObject.SetActive(true);
		okButton.transform.Translate(85f-okButton.transform.localPosition.x, 0, 0);
		
		okText.text = Language.Get("BIG_SHAPES");  
		if (code == LanguageCode.FR || code == LanguageCode.DE || code == LanguageCode.IT || code == LanguageCode.ES || code == LanguageCode.PT || code == LanguageCode.JA)
			okText.font = font1;
		okText.Commit();

		okCallBack = new CallBack(putBackBoxs);
		// Opens the shape shop and selects the first entry of
		// gridObjectGenerator.sortedObjects[2].
		okCallBack += delegate (int num, string s)
		{
			facebookLeaderboard.stats.menuManager.returnToEndscreenMenuInsteadShopMenu = true;
			facebookLeaderboard.stats.showShapeDialog = -1;
			facebookLeaderboard.stats.menuManager.initMenu(MenuManager.menus.shapeShop, -1, 1);
			facebookLeaderboard.stats.menuManager.shapeShopMenu.GetComponent<ShopScript>().selectItem(gridObjectGenerator.sortedObjects[2][0]);
		};
		
		okStr = string.Empty;
		okInt = shapeId;
		// drawObstacle runs here, after both callbacks are set, so its putBackBoxs handlers join
		// them; the box count it returns is the pixel figure shown, and the boxes are drawn 100
		// further left.
		appendix.text = string.Format("{0}   {1} {2}", Language.Get(gridObjectGenerator.gridObjects[shapeId].name), Mission.addColorSymbols(drawObstacle(shapeId, -100).ToString()), Mission.addColorSymbols(Language.Get("PIXELS")));
		appendix.mySecondColor = ColorManager.okColor;
		appendix.Commit();
		appendix.gameObject.SetActive(true);
		appendix.transform.localPosition = new Vector3(90,-80,-0.2f); 
		
		
		buybutton.gameObject.SetActive(true);
		buybutton.transform.localPosition = new Vector3(0,-160,-0.2f);
		buybutton.GetComponent<tk2dButton>().messageName = "buy";
		buyText.text = Language.Get("BUY_NOW");
		buyText.Commit();
		
		coinIco.gameObject.SetActive(true);
		coinIco.GetComponent<tk2dSprite>().scale = new Vector3(1,1,1);
		coinIco.parent = buybutton;
		if (code == LanguageCode.IT) coinIco.localPosition = new Vector3(150,4,-0.1f);
		else if (code == LanguageCode.DE) coinIco.localPosition = new Vector3(140,4,-0.1f);
		else coinIco.localPosition = new Vector3(110,4,-0.1f);
		
		coinText.gameObject.SetActive(true);
		// A shape whose discountedTo lies in the future costs half with integer division, e.g. 999
		// becomes 499.
		discountBuy = System.DateTime.UtcNow < gridObjectGenerator.gridObjects[shapeId].discountedTo;
		int value = gridObjectGenerator.gridObjects[shapeId].cost / (discountBuy?2:1);
		
		if (gridObjectGenerator.gridObjects[shapeId].missionToUnlock > facebookLeaderboard.stats.finishedMissions)
		{
			value += (gridObjectGenerator.gridObjects[shapeId].missionToUnlock - facebookLeaderboard.stats.finishedMissions)*25;
		}
		
		
		coinText.text = value.ToString();
		coinText.color = Color.black;
		coinText.font = font0;
		
		coinText.Commit();
		coinText.transform.parent = buybutton;
		if (code == LanguageCode.IT) 
		{
			coinText.transform.localPosition = new Vector3(165,4,-0.1f);
			if (value < 10000) 
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(220,60);
			else
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(230,60);
		}
		else if (code == LanguageCode.DE)
		{
			coinText.transform.localPosition = new Vector3(150,4,-0.1f);
			if (value < 10000) 
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(210,60);
			else
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(220,60);
		}
		else
		{
			coinText.transform.localPosition = new Vector3(125,4,-0.1f);
			if (value < 10000) 
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(180,60);
			else
				buybutton.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(190,60);
		}
		
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// initDialog with the question padded by trailing spaces (19 for Japanese, 15 otherwise), then
	/// moved to y -120 with the coin row at y -175. setTextDirty makes the mesh rebuild with the
	/// new highlight colour.
	/// </summary>
	public void initCreatorDialog(string text, string yes, string no, CallBack yesCb, int yesInt, string yesStr, CallBack noCb, int noInt, string noStr, int coins = -1)
	{
		if (Language.CurrentLanguage() == LanguageCode.JA) initDialog(text+"                   ", yes, no, yesCb, yesInt, yesStr, noCb, noInt, noStr, coins);
		else initDialog(text+"               ", yes, no, yesCb, yesInt, yesStr, noCb, noInt, noStr, coins);
		question.mySecondColor = ColorManager.okColor;
		question.setTextDirty();
		question.Commit();
		question.transform.localPosition = new Vector3(0,-120,-0.2f); 
		coinIco.localPosition = new Vector3(-10,-175,-0.2f);
    	coinText.transform.localPosition = new Vector3(30,-175,-0.2f);
    	okText.font = font1;
    	if (Language.CurrentLanguage() == LanguageCode.ES) okText.scale = new Vector3(0.9f,0.9f,1);
    	okText.Commit();
	}
	
	/// <summary>
	/// Turns the ok button into a price button: the label moves to x -100 and the coin text and
	/// icon are reparented onto the button, the text at x 100 and the icon at 60 minus half the
	/// text width, e.g. width 40 gives 40. The label scale ends 0.6 for PT, FR and IT, 0.55 for ES
	/// and 0.75 otherwise.
	/// </summary>
	public void addBuyCost(int num)
	{
		if (Language.CurrentLanguage() == LanguageCode.PT) okText.scale = new Vector3(0.6f,0.6f,1);
		else okText.scale = new Vector3(0.75f,0.75f,1);
		okText.Commit();
		okText.transform.localPosition = new Vector3(-100,5,-0.2f);
		
		coinText.text = num.ToString();
		coinText.color = Color.white;
		coinText.font = font2;
		coinText.scale = new Vector3(0.75f,0.75f,1);
		coinText.anchor = TextAnchor.MiddleCenter;
		coinText.Commit();
		coinText.transform.parent = okButton.transform;
		coinText.transform.localPosition = new Vector3(100,5,-0.2f);
		coinText.gameObject.SetActive(true);
		
		coinIco.parent = okButton.transform;
		coinIco.localPosition = new Vector3(60-coinText.myLineWidth/2,5,-0.2f);
		coinIco.gameObject.SetActive(true);
		
		LanguageCode code = Language.CurrentLanguage();
		if (code == LanguageCode.FR || code == LanguageCode.IT)
		{
			okText.scale = new Vector3(0.6f,0.6f,1);
			okText.Commit();
		}
		else if (code == LanguageCode.ES)
		{
			okText.scale = new Vector3(0.55f,0.55f,1);
			okText.Commit();
		}
	}
	
	/// <summary>
	/// Base of the generic dialogs. coins is either a price shown in the coin row (0 or more) or a
	/// mode: -1 plain, -2 and -3 add the sensitivity picture and tutorial title, -50 the Facebook
	/// compete layout with a CONNECT button and a fixed 300-coin reward, -101 the enlarged cancel
	/// label. An empty no leaves a single centred ok button.
	/// </summary>
	public void initDialog(string text, string yes, string no = "", CallBack yesCb = null, int yesInt = 0, string yesStr = "", CallBack noCb = null, int noInt = 0, string noStr = "", int coins = -1)
	{
		hideIMGs();
		LanguageCode code = Language.CurrentLanguage();

		top.SetActive(false);
		question.text = text;
		question.color = Color.white;
		question.mySecondColor = ColorManager.okColor;
		
		// This layout hides the plain ok button, so okText is not set on this path.
		if (coins == -50) // addfnc fb leaderboard
		{
			question.transform.localPosition = new Vector3(0,80,-0.2f);
			titleText.text = Language.Get("COMPETE");
			titleText.color = ColorManager.fbColor;
			question.mySecondColor = ColorManager.fbColor;
			titleText.Commit();
			top.SetActive(true);
			Transform TF = titleText.transform.GetChild(0);
			TF.Translate(-45-titleText.myLineWidth/2-TF.localPosition.x,0,0);
			
			okButton.gameObject.SetActive(false);
			fbOkButton.SetActive(true);
			fbOkButton.transform.Translate(85f-fbOkButton.transform.localPosition.x, 0, 0);
			fbOkButton.GetComponent<tk2dSprite>().spriteId = 26;
			fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "CONNECT";
			if (code == LanguageCode.FR || code == LanguageCode.DE || code == LanguageCode.IT)
			{
				tk2dTextMesh TM = fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>();
				TM.font = font1;
				TM.scale = new Vector3(1.2f,1.2f,1);
			}
			else if (code == LanguageCode.ES || code == LanguageCode.PT)
			{
				fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f,0.9f,1);
			}
				
			fbOkButton.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
			fbOkButton.transform.GetChild(0).localPosition = new Vector3(30,5,-0.1f);
		}
		else
		{
			// -3 with French switches the ok label to font1 before the length rule below.
			if (coins == -3 && Language.CurrentLanguage() == LanguageCode.FR)
				okText.font = font1;
			okText.text = yes;
			// Long ok labels switch to font1: 10 or more characters for FR, DE, IT, ES and PT, 8
			// or more for Japanese.
			if (code == LanguageCode.FR || code == LanguageCode.DE || code == LanguageCode.IT || code == LanguageCode.ES || code == LanguageCode.PT)
			{
				if (yes.Length >= 10) okText.font = font1;
			}
			else if (code == LanguageCode.JA)
			{
				if (yes.Length >= 8) okText.font = font1;
			}
			okText.Commit();
		}

		
		// A non-empty no makes the two-button layout; -101 enlarges the label with font0 and scale
		// 1.5, and the compete layout greys it.
		if (no != string.Empty) 
		{
			cancelText.text = no;
			if (coins == -101) 
			{
				cancelText.font = font0;
				cancelText.scale = new Vector3(1.5f,1.5f, 0);
			}
			if (coins == -50)
			{
				cancelText.color = new Color(0.2f, 0.2f, 0.2f);
			}
			
			if (Language.CurrentLanguage() == LanguageCode.FR || Language.CurrentLanguage() == LanguageCode.IT || Language.CurrentLanguage() == LanguageCode.ES)
			{
				if (no == Language.Get("LATER")) cancelText.scale = new Vector3(0.8f,0.8f,1);
			}
			cancelText.Commit();
			cancelButton.gameObject.SetActive(true); 
			okButton.transform.Translate(85f-okButton.transform.localPosition.x, 0, 0);
		}
		else 
		{
			cancelButton.gameObject.SetActive(false);
			okButton.transform.Translate(-okButton.transform.localPosition.x, 0, 0);
		}
		
		// Committed before the height checks below, which read myTextHeight.
		question.Commit();
		if (coins < 0)
		{
			if (coins == -50) 
			{
				coinIco.gameObject.SetActive(true);
				coinText.gameObject.SetActive(true);
				// Reward coin row positions per language, all at y 25 except Chinese at -55 and
				// the ZZ code at 55.
				coinText.text = "300";
				coinText.Commit();
				if (code == LanguageCode.FR || code == LanguageCode.PT)
				{
					coinIco.localPosition = new Vector3(25,25,-0.2f);
					coinText.transform.localPosition = new Vector3(65,25,-0.2f);
				}
				else if (code == LanguageCode.DE)
				{
					coinIco.localPosition = new Vector3(40,25,-0.2f);
					coinText.transform.localPosition = new Vector3(80,25,-0.2f);
				}
				else if (code == LanguageCode.KO)
				{
					coinIco.localPosition = new Vector3(-140,25,-0.2f);
					coinText.transform.localPosition = new Vector3(-100,25,-0.2f);
				}
				else if (code == LanguageCode.ZH)
				{
					coinIco.localPosition = new Vector3(100,-55,-0.2f);
					coinText.transform.localPosition = new Vector3(140,-55,-0.2f);
				}
				else if (code == LanguageCode.ZZ)
				{
					coinIco.localPosition = new Vector3(-15,55,-0.2f);
					coinText.transform.localPosition = new Vector3(25,55,-0.2f);
				}
				else if (code == LanguageCode.JA)
				{
					coinIco.localPosition = new Vector3(-35,25,-0.2f);
					coinText.transform.localPosition = new Vector3(5,25,-0.2f);
				}
				else if (code == LanguageCode.IT)
				{
					coinIco.localPosition = new Vector3(35,25,-0.2f);
					coinText.transform.localPosition = new Vector3(75,25,-0.2f);
				}
				else if (code == LanguageCode.ES)
				{
					coinIco.localPosition = new Vector3(60,25,-0.2f);
					coinText.transform.localPosition = new Vector3(100,25,-0.2f);
				}
				else
				{
					coinIco.localPosition = new Vector3(-15,25,-0.2f);
					coinText.transform.localPosition = new Vector3(25,25,-0.2f);
				}
			}	
			else 
			{
				coinIco.gameObject.SetActive(false);
				coinText.gameObject.SetActive(false);
			}
			
			
			// -2 and -3 show the sensitivity picture under the tutorial title.
			if (coins == -2 || coins == -3) 
			{
				sensitivityImg.SetActive(true);
				top.SetActive(true);
				titleText.text = Language.Get("ENDSCREEN_TUTORIAL_TITLE");
				titleText.Commit();
				Transform TF = titleText.transform.GetChild(0);
				TF.Translate(-45-titleText.myLineWidth/2-TF.localPosition.x,0,0);
			}
			
			// Questions taller than 400 move down 85 except in the compete layout; German plain
			// dialogs taller than 480 then move back up 80, a net 5 down.
			if (question.myTextHeight > 400 && coins != -50)
			{
				question.transform.Translate(0,-85,0);
			}
			
			if (question.myTextHeight > 480 && code == LanguageCode.DE && coins == -1)
			{
				question.transform.Translate(0,80,0);
			}
		}
		else
		{
			// For a price the coin row steps down from its hideIMGs place at y 80 by question
			// height: over 300 by 100, over 210 by 60, over 110 by 20, e.g. height 250 puts it at
			// 20.
			if (question.myTextHeight > 300)
			{
				coinIco.Translate(0,-100,0);
				coinText.transform.Translate(0,-100,0);
			}
			else if (question.myTextHeight > 210)
			{
				coinIco.Translate(0,-60,0);
				coinText.transform.Translate(0,-60,0);
			}
			else if (question.myTextHeight > 110)
			{
				coinIco.Translate(0,-20,0);
				coinText.transform.Translate(0,-20,0);
			}
			
			coinIco.gameObject.SetActive(true);
			coinText.gameObject.SetActive(true);
			coinText.text = coins.ToString();
			coinText.Commit();
		}
		
		// Stored with the callbacks and passed back unchanged by ok() and cancel().
		okCallBack = yesCb;
		okStr = yesStr; 
		okInt = yesInt;
		
		cancelCallBack = noCb;
		cancelStr = noStr; 
		cancelInt = noInt;
		
		gameObject.SetActive(true);
	}
	
	
	
	
	/// <summary>
	/// Shared signature of every button callback: num and str carry the int and string the dialog
	/// stored for that button.
	/// </summary>
	public delegate void CallBack(int num, string str);
	
	/// <summary>
	/// The panel is hidden before the callback runs, so a callback that opens another dialog on
	/// this container leaves it visible, as when buyBonus's cancel handler reopens
	/// initUpgradeReminder.
	/// </summary>
	public void ok()
	{
		gameObject.SetActive(false);
		if (okCallBack != null) okCallBack(okInt, okStr);
	}
	public void cancel()
	{
		gameObject.SetActive(false);
		if (cancelCallBack != null) cancelCallBack(cancelInt, cancelStr);
	}
	
	/// <summary>
	/// Buy button of the reminders; its tk2dButton messageName selects buy, buyBonus or buyHat.
	/// </summary>
	public Transform buybutton;
	public tk2dTextMesh buyText;
	
	/// <summary>
	/// Rank labels for the shape info tutorial, coloured and placed per language in Start.
	/// </summary>
	public tk2dTextMesh shapeRanks;
	public tk2dTextMesh downTitleText;
	
	/// <summary>
	/// Name labels under the two new bonuses in initNewContent1_1.
	/// </summary>
	public tk2dTextMesh b1;
	public tk2dTextMesh b2;
	
	/// <summary>
	/// Target of the bonus reminder's buy button. Returns the pooled sprite, prepares the bonus
	/// shop and clicks the item whose bId matches okInt. The handlers are added after click(), so
	/// they join whatever callbacks are stored then: ok resets the shop's backIndex and clears
	/// showBonusDialog only when the level changed, and cancel reopens the reminder.
	/// </summary>
	public void buyBonus()
	{
		int bId = okInt;
		// Level captured before the click so the ok handler can tell whether a purchase raised it.
		int bLevel = gridObjectGenerator.allowedBonuses[bId];
		putBackBoxs(0, string.Empty);
    	BonussesShop bs = facebookLeaderboard.stats.menuManager.bonusShop.GetComponent<BonussesShop>();
  		bs.prepareDraw();
		BonusItem BI = null;
		for (int i = 0; i < bs.holder.childCount; i++) 
		{
            BI = bs.holder.GetChild(i).GetComponent<BonusItem>();
            if ( BI.bId == bId) break;
		}
		BI.click();
		okCallBack += delegate(int n, string s)
		{
		    bs.backIndex = -1;
			if (bLevel != gridObjectGenerator.allowedBonuses[bId]) facebookLeaderboard.stats.showBonusDialog = -1;
		};
		cancelCallBack += delegate(int n, string s){initUpgradeReminder(bId, string.Empty);};
	}
	/// <summary>
	/// Hat counterpart of buyBonus: refreshes the hat list, clicks the hat's button and then adds
	/// ok and cancel handlers; showHatDialog is cleared only when the hat is now bought.
	/// </summary>
	public void buyHat()
	{
		int hatId = okInt;
		putBackBoxs(0, string.Empty);
        facebookLeaderboard.stats.hats.update(false);
        facebookLeaderboard.stats.hats.buttons[hatId].GetComponent<HatScript>().Click();
		
		okCallBack += delegate (int n, string s)
		{
			facebookLeaderboard.stats.hats.backFromCoins = -1;
			if (facebookLeaderboard.stats.hats.bought[hatId])facebookLeaderboard.stats.showHatDialog = -1;
		};
		cancelCallBack += delegate(int n, string s){initHatReminder(hatId, string.Empty);};
	}
	
	/// <summary>
	/// Completes a shape purchase: marks it bought and equipped, charges the discounted cost plus
	/// 25 per missing mission, resets counters tied to bought shapes, saves and plays the coin
	/// sound. It does not check the balance itself; buyFromHint and buyShapeDialog do that before
	/// reaching it.
	/// </summary>
	public void buyShape(int itemIndex, string str)
	{
		gridObjectGenerator.gridObjects[itemIndex].bought = true;
		gridObjectGenerator.gridObjects[itemIndex].equiped = true;
		
		// In this class only initShapeReminder assigns discountBuy, so the halving follows the
		// last shape reminder shown.
		int value = gridObjectGenerator.gridObjects[itemIndex].cost / (discountBuy?2:1);
		
		if (gridObjectGenerator.gridObjects[itemIndex].missionToUnlock > facebookLeaderboard.stats.finishedMissions)
		{
			value += (gridObjectGenerator.gridObjects[itemIndex].missionToUnlock - facebookLeaderboard.stats.finishedMissions)*25;
		}
		
		facebookLeaderboard.stats.addCoin(-value, false);
		facebookLeaderboard.stats.deathsFromBoughtShape = 0;
    	facebookLeaderboard.stats.missionManager.actualizeMissionTexts();
    	facebookLeaderboard.stats.missionGeneratedFromBougtShape = 0;
  		facebookLeaderboard.stats.savePrefs(true);
  		facebookLeaderboard.stats.audioPlay.playBoughtCoins();
  		
  		// With "a" the shape reminder is rebuilt, so the cancel() below runs its cancel chain: the
  		// reminder's sprites go back to the pool and showShapeDialog becomes -1. For other values
  		// cancel() runs the cancel callback left by the purchase dialog.
  		if (str == "a")
  		{
  			initShapeReminder(itemIndex, str);
  		}
  		cancel();

  		// "b" notifies the unlock menu; otherwise promoBox.checkIsBought runs when set, and "p"
  		// also calls shapeBought.
  		if (str == "b")
  		{
  			facebookLeaderboard.stats.menuManager.unlockMenu.GetComponent<UnlockMenu>().itemBought();
  		}
  		else if (facebookLeaderboard.stats.promoBox.checkIsBought != null) facebookLeaderboard.stats.promoBox.checkIsBought();
  		
        if (str == "p") facebookLeaderboard.stats.promoBox.shapeBought();
        
  		facebookLeaderboard.stats.menuManager.shapeShopMenu.GetComponent<ShopScript>().recomputeRankNumber();
	}
	
	/// <summary>
	/// Target of the shape reminder's buy button: returns the reminder's sprites and opens the
	/// purchase dialog for the shape in okInt with message "a". initShapeReminder is the no
	/// callback and receives shapeId and "a", so Back or Nope returns to the reminder.
	/// </summary>
	public void buy()
	{
		putBackBoxs(0, string.Empty);
  		buyShapeDialog(new CallBack(initShapeReminder), okInt, "a");
	}
	
	/// <summary>
	/// Buys a shape without a confirmation step. A shape already bought is only equipped,
	/// refreshing the shop when it is the active menu; otherwise it is bought when the coins cover
	/// the price, or a no-coins dialog shows the price with a button to the coin menu.
	/// </summary>
	public void buyFromHint(int shapeId, string sMessage)
	{
        if (gridObjectGenerator.gridObjects[shapeId].bought)
        {
        	if (!gridObjectGenerator.gridObjects[shapeId].equiped)
        	{
        		gridObjectGenerator.gridObjects[shapeId].equiped = true;
        		if (facebookLeaderboard.stats.menuManager.activeMenu == MenuManager.menus.shapeShop) 
        		{
        			facebookLeaderboard.stats.menuManager.shapeShopMenu.GetComponent<ShopScript>().recomputeRankNumber();
					facebookLeaderboard.stats.menuManager.shapeShopMenu.GetComponent<ShopScript>().checkAllItems();
        		}
        		
        		facebookLeaderboard.stats.missionManager.actualizeMissionTexts();
        	}
        	return;
        }
        
        int value = gridObjectGenerator.gridObjects[shapeId].cost / (discountBuy?2:1);
        
		if (gridObjectGenerator.gridObjects[shapeId].missionToUnlock > facebookLeaderboard.stats.finishedMissions)
		{
			value += (gridObjectGenerator.gridObjects[shapeId].missionToUnlock - facebookLeaderboard.stats.finishedMissions)*25;
		}
		
        if (facebookLeaderboard.stats.coins >= value) buyShape(shapeId, sMessage);
        else 
        {
            initDialog(Language.Get("DIALOG_NO_COINS"), Language.Get("BUY_COINS"), Language.Get("OK"), facebookLeaderboard.stats.menuManager.initCoinMenuCallback, 0, string.Empty, null, 0, string.Empty, value);
        }
	}
	
	/// <summary>
	/// Halves shape prices in buyShape, buyFromHint and buyShapeDialog; set by initShapeReminder.
	/// </summary>
	public bool discountBuy = false;
	
	/// <summary>
	/// Opens the purchase dialog for a shape; a shape already bought is only equipped. A
	/// mission-locked shape costs the discounted price plus 25 per missing mission and shows
	/// SHOP_MORE_MISSION, with BUY_COINS when unaffordable and BUY otherwise. An unlocked shape
	/// shows SHOP_BUY_SHAPE or the no-coins dialog. noCallback receives shapeId and sMessage on
	/// Back, Nope or OK.
	/// </summary>
	public void buyShapeDialog(DialogContainer.CallBack noCallback, int shapeId, string sMessage)
	{
        if (gridObjectGenerator.gridObjects[shapeId].bought)
        {
        	if (!gridObjectGenerator.gridObjects[shapeId].equiped)
        	{
        		gridObjectGenerator.gridObjects[shapeId].equiped = true;
				if (facebookLeaderboard.stats.menuManager.activeMenu == MenuManager.menus.shapeShop) 
				{
					facebookLeaderboard.stats.menuManager.shapeShopMenu.GetComponent<ShopScript>().recomputeRankNumber();
					facebookLeaderboard.stats.menuManager.shapeShopMenu.GetComponent<ShopScript>().checkAllItems();
				}
				
				facebookLeaderboard.stats.missionManager.actualizeMissionTexts();
        	}
        	return;
        }
        
        if (gridObjectGenerator.gridObjects[shapeId].missionToUnlock > facebookLeaderboard.stats.finishedMissions)
		{
			int value = gridObjectGenerator.gridObjects[shapeId].cost / (discountBuy?2:1) + (gridObjectGenerator.gridObjects[shapeId].missionToUnlock - facebookLeaderboard.stats.finishedMissions)*25;
			if (value > facebookLeaderboard.stats.coins)
			{
				// MISSIONS is used for more than one missing mission and MISSION for exactly one;
				// the coin-menu button passes -1 and sMessage to initCoinMenuCallback.
				initDialog
	      		(
	      			string.Format(Language.Get("SHOP_MORE_MISSION"), (gridObjectGenerator.gridObjects[shapeId].missionToUnlock - facebookLeaderboard.stats.finishedMissions), Language.Get((gridObjectGenerator.gridObjects[shapeId].missionToUnlock - facebookLeaderboard.stats.finishedMissions) > 1 ? "MISSIONS" : "MISSION")), 
	    			Language.Get("BUY_COINS"), 
	    			Language.Get("BACK"), 
					facebookLeaderboard.stats.menuManager.initCoinMenuCallback, 
					-1,
					sMessage,
					noCallback, 
					shapeId, 
					sMessage, 
					value
				);
				return;
			}
			
			// Affordable locked shape: BUY calls buyShape with shapeId and sMessage, and the coin
			// row shows the full price including the mission surcharge.
			initDialog
	      	(
	      		string.Format(Language.Get("SHOP_MORE_MISSION"), (gridObjectGenerator.gridObjects[shapeId].missionToUnlock - facebookLeaderboard.stats.finishedMissions), Language.Get((gridObjectGenerator.gridObjects[shapeId].missionToUnlock - facebookLeaderboard.stats.finishedMissions) > 1 ? "MISSIONS" : "MISSION")), 
			    Language.Get("BUY"), 
			    Language.Get("BACK"), 
				buyShape, 
				shapeId,
				sMessage,
				noCallback, 
				shapeId, 
				sMessage, 
				value
			);
		return;
		}
         
        if (facebookLeaderboard.stats.coins >= gridObjectGenerator.gridObjects[shapeId].cost / (discountBuy?2:1))
        {
            // Unlocked and affordable: the coin row shows the plain discounted price that buyShape
            // will charge.
            initDialog
            (
            	string.Format(Language.Get("SHOP_BUY_SHAPE"), Mission.addColorSymbols(Language.Get(gridObjectGenerator.gridObjects[shapeId].name))), 
			    Language.Get("BUY"), 
			    Language.Get("NOPE"), 
				buyShape, 
				shapeId,
				sMessage,
				noCallback, 
				shapeId, 
				sMessage, 
				gridObjectGenerator.gridObjects[shapeId].cost / (discountBuy?2:1)
			);
		}
        else 
        {
            // Not enough coins: the price is still shown, and the cancel label OK calls noCallback
            // with shapeId and sMessage.
            initDialog(Language.Get("DIALOG_NO_COINS"), Language.Get("BUY_COINS"), Language.Get("OK"), facebookLeaderboard.stats.menuManager.initCoinMenuCallback, -1, sMessage, noCallback, shapeId, sMessage, gridObjectGenerator.gridObjects[shapeId].cost / (discountBuy?2:1));
        }
	}
}

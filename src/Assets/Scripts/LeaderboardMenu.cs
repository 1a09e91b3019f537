/*
 * Shows a scrolling list of leaderboard entries from `fblb.data` using a small fixed pool of row
 * transforms that are reused as the list scrolls. `Start` sizes the background from the camera
 * resolution and builds the pool; it reuses `fblb`'s rows and clones its first row for the rest.
 * `preparDraw` then lays the rows out and fills them through `repaintTicker`. `Update` refreshes
 * the reset countdown and drives dragging, momentum and snap-back through `roll`, which moves
 * every row and wraps the row that leaves one end to the other, repainting it with its new data
 * index. Photos load asynchronously in `loadTexture`, and share buttons send their messages back
 * here to be forwarded to `fblb`.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;
using System;
using System.Collections.Generic;


public class LeaderboardMenu : MonoBehaviour
{
	#region settings
	public tk2dTextMesh resetIn;
	public FacebookLeaderboards fblb;
	public tk2dSprite bg;
	public tk2dTextMesh inviteText;
	public Transform[] LeaderBoarsBgs;
	/// <summary>
	/// Vertical spacing between rows, and the local y of the first row when the list is at its top.
	/// </summary>
	float step = 58;
	float basePos = -180;
	
	/// <summary>
	/// `maxLimit` is the lowest y the last entry may rest at; `Start` recomputes it. When the top
	/// row rises above `topHide`, it is wrapped to the bottom.
	/// </summary>
	float maxLimit = -906;
	float topHide = -110;
	public int maxToDisplay = 14;
	
	public bool allowSwipe = true;
	
	/// <summary>
	/// Base cap on how many entries are shown, and the width and height of each photo texture.
	/// </summary>
	public const int showLimit = 50;
	
	tk2dTextMesh[] playerName;
	tk2dTextMesh[] scores;
	tk2dTextMesh[] order;
	tk2dSprite[] left;	
	
	Transform[] photos;
	Transform[] shareButtons;
	public int maxShow = showLimit;
	
	public bool started = false;
	
	public GameObject connectText;
	
	public Transform bgTop;	
	public Transform bgDown;
	
	/// <summary>
	/// `first` is the pool slot that is currently topmost. `disp` is the data index shown in that
	/// slot, i.e. the scroll offset counted in rows.
	/// </summary>
	public int first = 0;
	public int disp = 0;
	
	/// <summary>
	/// `lastDiff` is the scroll velocity in pixels per second. `lastY` is the pointer y from the
	/// previous frame.
	/// </summary>
	public bool lastTouch = false;
	float lastY;
	public float lastDiff = 0;
	#endregion	
	
	// Use this for initialization
	void Start ()
	{
		// Background height follows the camera height: for `ScaledResolution.y` 960 the scale y is
		// 96 - 35 = 61, and the position y is -61/0.2 - 5 = -310.
		bg.scale = new Vector3(65, ((tk2dCamera)transform.parent.GetComponent(typeof(tk2dCamera))).ScaledResolution.y / 10 - 35, 1);
		
		bg.transform.localPosition = new Vector3(-5, - bg.scale.y / 0.2f - 5, 0);
		
		if(((tk2dCamera)transform.parent.GetComponent(typeof(tk2dCamera))).ScaledResolution.x == 640){
		 	connectText.transform.Translate(-30, 0, 0);
		}
		// For a height of 960, `maxLimit` is -730 and `maxToDisplay` is ceil(550/58) + 1 = 11. The
		// pool then has 13 rows, leaving spare off-screen rows to wrap.
		maxLimit = - ((tk2dCamera)transform.parent.GetComponent(typeof(tk2dCamera))).ScaledResolution.y + 230;
		maxToDisplay = Mathf.CeilToInt((basePos - maxLimit) / step) + 1;
		LeaderBoarsBgs = new Transform[maxToDisplay + 2];
		
		playerName = new tk2dTextMesh[LeaderBoarsBgs.Length];
		scores = new tk2dTextMesh[LeaderBoarsBgs.Length];
		order = new tk2dTextMesh[LeaderBoarsBgs.Length];
		left = new tk2dSprite[LeaderBoarsBgs.Length];
		
		photos = new Transform[LeaderBoarsBgs.Length];
		shareButtons = new Transform[LeaderBoarsBgs.Length];
		
		// Fills the start of the pool with the rows already owned by `fblb` and caches their child
		// components.
		for(int i=0; i<fblb.LeaderBoarsBgs.Length; i++)
		{
			LeaderBoarsBgs[i] = fblb.LeaderBoarsBgs[i];
			playerName[i] = LeaderBoarsBgs[i].FindChild("name").GetComponent<tk2dTextMesh>();
			scores[i] = LeaderBoarsBgs[i].FindChild("score").GetComponent<tk2dTextMesh>();
			order[i] = LeaderBoarsBgs[i].FindChild("order").GetComponent<tk2dTextMesh>();
			left[i] = LeaderBoarsBgs[i].FindChild("left").GetComponent<tk2dSprite>();
			
			shareButtons[i] = LeaderBoarsBgs[i].FindChild("share");
			photos[i] = LeaderBoarsBgs[i].FindChild("photo");
		}
		// Clones `fblb`'s first row for each remaining slot. Each clone gets its own material and
		// texture so photos are not shared between rows.
		for(int i=fblb.LeaderBoarsBgs.Length; i<LeaderBoarsBgs.Length; i++)
		{
			LeaderBoarsBgs[i] = (Transform)Instantiate(fblb.LeaderBoarsBgs[0]);
			
			playerName[i] = LeaderBoarsBgs[i].FindChild("name").GetComponent<tk2dTextMesh>();
			scores[i] = LeaderBoarsBgs[i].FindChild("score").GetComponent<tk2dTextMesh>();
			order[i] = LeaderBoarsBgs[i].FindChild("order").GetComponent<tk2dTextMesh>();
			left[i] = LeaderBoarsBgs[i].FindChild("left").GetComponent<tk2dSprite>();
			
			shareButtons[i] = LeaderBoarsBgs[i].FindChild("share");
			photos[i] = LeaderBoarsBgs[i].FindChild("photo");
			
			
			photos[i].GetComponent<MeshRenderer>().material = new Material(Shader.Find("My/BlendNoAlphaTexture"));	
			photos[i].GetComponent<MeshRenderer>().material.mainTexture = new Texture2D(showLimit, showLimit, TextureFormat.RGB24 , false);
			
			// Rebuilds the photo mesh as a 40x40 quad centred on the origin, made of two triangles
			// with full UVs. It is marked dynamic because its texture is swapped often.
			Mesh mesh = photos[i].GetComponent<MeshFilter>().mesh;
			mesh.Clear();
			float size_w = 20;
			float size_h = 20;
			mesh.vertices = new Vector3[] {
				new Vector3(-size_w, -size_h, 0.0f),
				new Vector3(-size_w, +size_h, 0.0f),
				new Vector3(+size_w, -size_h, 0.0f),
				new Vector3(+size_w, +size_h, 0.0f)
			};
			mesh.uv = new Vector2[] {
				new Vector2(0, 0),
				new Vector2(0, 1),
				new Vector2(1, 0),
				new Vector2(1, 1)
			};
			mesh.colors = new Color[]{
				Color.white,
				Color.white,
				Color.white,
				Color.white
			};
			mesh.triangles = new int[] { 0, 3, 1, 2, 3, 0 };
			mesh.MarkDynamic();
		}
		
		// `started` must be set before `preparDraw`, which returns immediately while it is false.
		started = true;
		preparDraw();
		if(textAfterStart != string.Empty) {
			connectText.GetComponent<tk2dTextMesh>().text = textAfterStart;
			connectText.GetComponent<tk2dTextMesh>().Commit();
		}
		
	}
	public void shareMe(){
		fblb.shareMe();
	}
	
	public void share(string str){
		fblb.share(str);
	}
	
	public void remind(string str){
		fblb.remind(str);
	}
	
	public void invite(string str){
		fblb.invite(str);
	}
	
	/// <summary>
	/// Fills pool slot `i` with entry `index`. The slot is hidden when `index` is outside [0,
	/// min(count, `maxShow`)) or while the menu is moving in. Its share button is pointed back at
	/// this object and shown only with a valid session.
	/// </summary>
	void repaintTicker(int i, int index)
	{
		
		if(index < 0 || index >= (fblb.data.Count > maxShow ? maxShow : fblb.data.Count) || menuStartMove){
			LeaderBoarsBgs[i].gameObject.SetActive(false);
		}else{
			shareButtons[i].GetComponent<tk2dButton>().targetObject = gameObject;
			LeaderBoarsBgs[i].gameObject.SetActive(true);
		
			playerName[i].text = fblb.data[index].name.ToUpper();
			
			
			// The player's own row gets a slightly transparent background and a share button that
			// calls `shareMe`, shown only when the score is positive.
			if(fblb.data[index].me)
			{
				playerName[i].color = Color.black;				
				shareButtons[i].gameObject.SetActive(fblb.data[index].score > 0 && FacebookAndroid.isSessionValid());
				shareButtons[i].GetComponent<tk2dSlicedSprite>().color = FacebookLeaderboards.colors[3];
				shareButtons[i].GetComponent<tk2dButton>().messageName = "shareMe";
				shareButtons[i].GetComponent<tk2dButton>().messageParam = string.Empty;
				
				shareButtons[i].GetChild(0).GetComponent<tk2dTextMesh>().text = Language.Get("FB_SHARE");
				shareButtons[i].GetChild(0).GetComponent<tk2dTextMesh>().Commit();
				
				LeaderBoarsBgs[i].GetComponent<tk2dSprite>().color = new Color(1,1,1, 0.8f);
			}else{
				playerName[i].color = Color.black;
				LeaderBoarsBgs[i].GetComponent<tk2dSprite>().color = new Color(1,1,1, 1f);
			}
			
			if(fblb.data[index].score > 0 || fblb.data[index].installed)
			{
				// Entries with a score that rank below the player get a brag button passing their
				// index. For example, with `meIndex` 2, entry 5 with a score calls `share("5")`.
				if(fblb.data[index].score > 0 && index > fblb.meIndex)
				{					
					shareButtons[i].gameObject.SetActive(FacebookAndroid.isSessionValid());
					shareButtons[i].GetComponent<tk2dSlicedSprite>().color = ColorManager.bragColor;
					shareButtons[i].GetComponent<tk2dButton>().messageName = "share";
					shareButtons[i].GetComponent<tk2dButton>().messageParam = index+"";
					
					shareButtons[i].GetChild(0).GetComponent<tk2dTextMesh>().text = Language.Get("FB_BRAG");
					shareButtons[i].GetChild(0).GetComponent<tk2dTextMesh>().Commit();
				}else{
					// Other installed players without a score who rank below the player get a
					// remind button carrying their id. Those above the player get no button.
					if(!fblb.data[index].me)
					{
						if(index > fblb.meIndex){
							shareButtons[i].gameObject.SetActive(FacebookAndroid.isSessionValid());
							shareButtons[i].GetComponent<tk2dSlicedSprite>().color = ColorManager.remindColor;
							shareButtons[i].GetComponent<tk2dButton>().messageName = "remind";
							shareButtons[i].GetComponent<tk2dButton>().messageParam = fblb.data[index].id + "";
							
							shareButtons[i].GetChild(0).GetComponent<tk2dTextMesh>().text = Language.Get("FB_REMIN");
							shareButtons[i].GetChild(0).GetComponent<tk2dTextMesh>().Commit();
						}else{
							shareButtons[i].gameObject.SetActive(false);
						}
					}
				}
				scores[i].text = fblb.data[index].score + "";
				scores[i].color = ColorManager.okColor;
			}else{
				// Entries with no score and no install show a grey challenge text and, for anyone
				// but the player, an invite button carrying their id.
				scores[i].text = Language.Get("CHALLENGE_FRIENDS");
				scores[i].color = new Color(0.55f, 0.55f, 0.55f);
				if(!fblb.data[index].me)
				{
					shareButtons[i].gameObject.SetActive(FacebookAndroid.isSessionValid());
					shareButtons[i].GetComponent<tk2dButton>().messageName = "invite";
					shareButtons[i].GetComponent<tk2dSlicedSprite>().color = ColorManager.okColor;
					shareButtons[i].GetComponent<tk2dButton>().messageParam = fblb.data[index].id + "";
					
					shareButtons[i].GetChild(0).GetComponent<tk2dTextMesh>().text = Language.Get("FB_INVITE");
					shareButtons[i].GetChild(0).GetComponent<tk2dTextMesh>().Commit();
				}
			}
			// Rank is `index + 1`, formatted with a trailing dot, so index 4 shows "5.". Any index
			// from 999 up shows "999+".
			if(index >= 999){
				order[i].text = "999+";
			}else order[i].text = (index + 1).ToString("##0'.'");
		
			playerName[i].Commit();
			scores[i].Commit();
			order[i].Commit();			
			
			
			// The left stripe uses `colors[index]` for the top four entries and `colors[3]` below
			// that. It is white for entries with neither a score nor an install.
			if(fblb.data[index].score > 0 || fblb.data[index].installed)
			{
				if(index < 4 && index >= 0){
					left[i].color = FacebookLeaderboards.colors[index];
				}else left[i].color = FacebookLeaderboards.colors[3];
			}else{
				left[i].color = Color.white;
			}
			StartCoroutine(loadTexture(index, i));
		}
		
		
	}
	/// <summary>
	/// Loads the photo for entry `index` into slot `i`. The previous texture is destroyed unless it
	/// is the shared `textureForGif`, which must survive because every row uses it.
	/// </summary>
	IEnumerator  loadTexture(int index, int i){
		
		if(photos[i].GetComponent<MeshRenderer>().material.mainTexture != fblb.textureForGif){
			Destroy(photos[i].GetComponent<MeshRenderer>().material.mainTexture);
		}
		
		// URLs ending in "gif" keep the shared placeholder. This relies on `picURL` being at least
		// three characters long.
		if(fblb.data[index].picURL.Substring(fblb.data[index].picURL.Length  - 3, 3).ToLower() == "gif"){
			photos[i].GetComponent<MeshRenderer>().material.mainTexture = fblb.textureForGif;
		}else{
			// The placeholder is shown while the download is pending.
			photos[i].GetComponent<MeshRenderer>().material.mainTexture = fblb.textureForGif;
			WWW www = new WWW(fblb.data[index].picURL);
			yield return www;
			
			
			// The slot may have been recycled for another entry, or the data shrunk, during the
			// download. The image is applied only if the row still shows the same name and the
			// index still exists.
			if(!(fblb.data.Count <= index || playerName[i].text != fblb.data[index].name.ToUpper())){
				if(!(www.error != null && www.error.Length > 0)){
					photos[i].GetComponent<MeshRenderer>().material.mainTexture = new Texture2D(showLimit, showLimit, TextureFormat.RGB24 , false);
					photos[i].GetComponent<MeshFilter>().mesh.MarkDynamic();
					www.LoadImageIntoTexture((Texture2D)photos[i].GetComponent<MeshRenderer>().material.mainTexture);
					// A loaded texture that is 8 pixels high is discarded and replaced by the
					// shared placeholder.
					if(photos[i].GetComponent<MeshRenderer>().material.mainTexture.height == 8){
						Destroy(photos[i].GetComponent<MeshRenderer>().material.mainTexture);
						photos[i].GetComponent<MeshRenderer>().material.mainTexture = fblb.textureForGif;
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// Text applied to `connectText` after a redraw. `moveInCallback` clears it first, so only a
	/// value set during that refresh is shown.
	/// </summary>
	public string textAfterStart = string.Empty;
	/// <summary>
	/// Called when the menu finishes moving in: reloads scores, ends the `menuStartMove` state so
	/// rows can be shown, and redraws.
	/// </summary>
	public void moveInCallback(float speed, bool off){	
		textAfterStart = string.Empty;
		fblb.stats.getScoresFromBD();
		menuStartMove = false;
		preparDraw();
		if(textAfterStart != string.Empty) {
			connectText.GetComponent<tk2dTextMesh>().text = textAfterStart;
			connectText.GetComponent<tk2dTextMesh>().Commit();
		}
	}
	
	public bool menuStartMove = false;
	
	/// <summary>
	/// Resets scroll state and repositions the top and bottom covers. It then either shows a status
	/// message with all rows hidden, or sorts the data and places row `i` at `basePos - step*i`
	/// showing entry `i`.
	/// </summary>
	public void preparDraw(){	
		if(!started) return;
	
		allowSwipe = true;
		lastTouch = false;
		bgTop.parent = transform;
		bgTop.localPosition = new Vector3(0, -40, -2);
		
		bgDown.parent = transform;
		bgDown.localPosition = new Vector3(0, -((tk2dCamera)transform.parent.GetComponent(typeof(tk2dCamera))).ScaledResolution.y + 90, -2);
		
		
		first = 0;
		disp = 0;
		
		lastTouch = false;
		lastDiff = 0;
		// `playMDP` raises the number of entries that can be shown above `showLimit`.
		maxShow = fblb.playMDP + showLimit; 
		// An online check result of 2 hides every row and returns; `Update` also stops early on
		// this value.
		if(StatsManager.onlineCheckResult == 2){
			connectText.GetComponent<tk2dTextMesh>().text = "WRONG_WERSION_LEADERBOARDS";
			connectText.GetComponent<tk2dTextMesh>().Commit();
			connectText.SetActive(true);
			for(int i=0; i<LeaderBoarsBgs.Length; i++){
				LeaderBoarsBgs[i].gameObject.SetActive(false);
			}
			return;
		}
		// With data and either offline leaderboards or a valid session, the rows are drawn only
		// once synced and not moving in. Otherwise a connecting or syncing message replaces them.
		if(fblb.data.Count > 0 && (fblb.offlineLDB || FacebookAndroid.isSessionValid())){
			if(FacebookAndroid.isSessionValid()) {
				inviteText.text = "INVITE_FRIENDS";
				inviteText.Commit();
			} else {
				inviteText.text = "CONNECT";
				inviteText.Commit();
			}
			
			if(fblb.isSynchonize && !menuStartMove){
				connectText.SetActive(false);
			}else{
				connectText.GetComponent<tk2dTextMesh>().text = menuStartMove ? "CONNECTING" : "SYNCING";
				connectText.GetComponent<tk2dTextMesh>().Commit();
				connectText.SetActive(true);
				for(int i=0; i<LeaderBoarsBgs.Length; i++){
					LeaderBoarsBgs[i].gameObject.SetActive(false);
				}
				return;
			}
		}else{
			if(!FacebookAndroid.isSessionValid())
			{
				connectText.GetComponent<tk2dTextMesh>().text = "FR_CONNECT_LEADERBOARDS2";
				connectText.GetComponent<tk2dTextMesh>().Commit();
				inviteText.text = "CONNECT";
				inviteText.Commit();
			}else{
				connectText.GetComponent<tk2dTextMesh>().text = "SYNCING";
				connectText.GetComponent<tk2dTextMesh>().Commit();
				inviteText.text = "INVITE_FRIENDS";
				inviteText.Commit();
			}
			connectText.SetActive(true);
		}
		
		if(!fblb.sorted)
			fblb.sort();		
		for(int i=0; i<LeaderBoarsBgs.Length; i++)
		{
			LeaderBoarsBgs[i].parent = transform;
			LeaderBoarsBgs[i].localPosition = new Vector3(135, basePos - step*i, -1);
			repaintTicker(i, i);
		}
	}
	
	/// <summary>
	/// Moves all rows by `diff`, clamped to ±55 (just under one 58-unit step), and returns the
	/// clamped value so callers can turn it back into a velocity.
	/// </summary>
	float roll(float diff){
		if(diff < -55) diff = -55;
		if(diff > 55) diff = 55;
		for(int i = 0; i < LeaderBoarsBgs.Length; i++)
		{
			LeaderBoarsBgs[i].Translate(0, diff, 0);
		}
		// Example with 13 rows: a top row at -105 is above -110, so it moves down 754 to -859,
		// shows entry `disp + 12`, and the next slot becomes `first`.
		if(LeaderBoarsBgs[first].localPosition.y > topHide)
		{
			disp++;
			LeaderBoarsBgs[first].Translate(0, -step * LeaderBoarsBgs.Length, 0);			
			
			repaintTicker(first, disp + LeaderBoarsBgs.Length - 1);
			first = (first + 1) % LeaderBoarsBgs.Length;
		}
		
		// Scrolling down: the slot before `first` (the bottom row) moves up a full pool height and
		// shows entry `disp`.
		if(LeaderBoarsBgs[first].localPosition.y < basePos - 1)
		{
			disp--;
			first = (first + LeaderBoarsBgs.Length - 1) % LeaderBoarsBgs.Length;
			
			
			LeaderBoarsBgs[first].Translate(0, step * LeaderBoarsBgs.Length, 0);
			repaintTicker(first, disp);
		}
		return diff;
	}
	
	/// <summary>
	/// Y where entry 0 would sit. It equals `basePos` when the list is at its top.
	/// </summary>
	float getFirstY(){
		return LeaderBoarsBgs[first].transform.localPosition.y + (disp * step);
	}
	/// <summary>
	/// Y of the last shown entry, which is entry 0's y minus `step * (n - 1)`, where n is
	/// min(count, `maxShow`).
	/// </summary>
	float getLastY(){
		return LeaderBoarsBgs[first].transform.localPosition.y + ((disp + 1) * step) - step * (fblb.data.Count > maxShow ? maxShow : fblb.data.Count);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(StatsManager.onlineCheckResult == 2)
			return;
		
		// Under 30 seconds is treated as 20 seconds, so the minutes branch gives floor(0.33 + 1) =
		// 1 minute.
		TimeSpan resetTime = fblb.resetIn();
		if(resetTime.TotalMinutes < 0.5) resetTime = new TimeSpan(0, 0, 20);
		
		if(resetTime.TotalDays >= 1)
		{
			double l = 0;
			// Days round up past 19 hours, so 2 days 20 hours shows 3 days.
			if(resetTime.Hours > 19) {
				l = Math.Floor(resetTime.TotalDays + 1);
			}else{
				l = Math.Floor(resetTime.TotalDays);
			}
			resetIn.text = String.Format(Language.Get("LEADERBOARD_RESET_IN"), 
				Mission.addColorSymbols(l.ToString()), Mission.addColorSymbols(l > 1 ? Language.Get("DAYS") : Language.Get("DAY")));
		}else if(resetTime.Hours > 0){
			double l = 0;
			// Hours round up past 45 minutes, so 3h50m shows 4. Minutes always add one, so 4.5
			// minutes shows 5.
			if(resetTime.Minutes > 45) {
				l = Math.Floor(resetTime.TotalHours + 1);
			}else{
				l = Math.Floor(resetTime.TotalHours);
			}
			resetIn.text = String.Format(Language.Get("LEADERBOARD_RESET_IN"), 
				Mission.addColorSymbols(l.ToString()), Mission.addColorSymbols(l > 1 ? Language.Get("HOURS") : Language.Get("HOUR")));
		}else{
			double l = Math.Floor(resetTime.TotalMinutes + 1);
			resetIn.text = String.Format(Language.Get("LEADERBOARD_RESET_IN"), 
				Mission.addColorSymbols(l.ToString()), Mission.addColorSymbols(l > 1 ? Language.Get("MINUTES") : Language.Get("MINUTE")));
		}
		resetIn.Commit();
		
		// Scrolling stops while a dialog or status text is shown, or when every entry fits on
		// screen.
		if(fblb.stats.dialog.gameObject.activeSelf || connectText.activeSelf) return;
		if(!((fblb.data.Count > maxShow ? maxShow : fblb.data.Count) > maxToDisplay - 1)) return;
		
		allowSwipe = getFirstY() >= basePos && getLastY() <= maxLimit;
			
		// While held: an ongoing drag measures velocity. A new press within bounds starts a drag.
		// A press while out of bounds snaps back at once, looping because each `roll` moves at
		// most 55.
		if(Input.GetMouseButton(0)){
			if(lastTouch){
				lastDiff = (Input.mousePosition.y - lastY) / Time.deltaTime;
			}else if(allowSwipe) {
				lastTouch = true;
				lastDiff = 0;
			}else{
				while (getFirstY() < basePos){
					roll(basePos - getFirstY());
				}
				while (getLastY() > maxLimit){
					roll(maxLimit - getLastY());
				}
			}
			lastY = Input.mousePosition.y;
		}else{
			lastTouch = false;
		}
		
		// Released and out of bounds with no momentum: eases back by `deltaTime*8` of the gap each
		// frame, then snaps when within 2 units.
		if(!allowSwipe && !lastTouch && lastDiff == 0){
			float diff = 0;
			if(getFirstY() < basePos){
				diff = basePos - getFirstY();
			}
			if(getLastY() > maxLimit){
				diff = maxLimit - getLastY();
			}
			
			float tickness = Mathf.Lerp(0.0f, diff, Time.deltaTime * 8);
			roll(tickness);
			
			allowSwipe = getFirstY() >= basePos && getLastY() <= maxLimit;
				
			if(!allowSwipe){
				if(getFirstY() + 2 > basePos && getFirstY() < basePos){
					roll(basePos - getFirstY());
				}
				if(getLastY() > maxLimit && getLastY() - 2 < maxLimit){
					roll(maxLimit - getLastY());
				}
			}
		}else if(lastDiff > 3 || lastDiff < -3){
			// Momentum: for 1000 px/s at a 0.02 s frame, the list rolls 20 and drops to 900. It
			// slows five times as fast out of bounds and stops when the sign flips.
			lastDiff = roll(lastDiff * Time.deltaTime) / Time.deltaTime;
			
			int sign = 1;
			if(lastDiff < 0) sign = -1;
			
			lastDiff -= 5000 * Time.deltaTime * sign * (allowSwipe ? 1 : 5);
	
			if(lastDiff > 0 && sign < 0 || lastDiff < 0 && sign > 0){
				lastDiff = 0;
			}
		}else lastDiff = 0;
		
		
	}
}

/*
 * Builds the friends' weekly leaderboard in data and draws it. refreshFriends asks Facebook for
 * friends, and friendsCallback rebuilds the friend rows but keeps the player's own row.
 * synchronizeFriends then sends the friends' hashes to the score server,
 * synchronizeFriendsCallback asks for the week and the scores through stats, and dataFromDB fills
 * in the scores, sorts and redraws. getDatas records how far that chain has got. addme adds the
 * player's row, and if the friends came first it starts the sync itself. sort keeps meIndex on the
 * player's row, and startDraw shows a window of rows around it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using AssemblyCSharp;
using Prime31;

// The friends' weekly leaderboard, on the leaderboard background of the end screen (stats.leaderbordsBG).
// Its rows come from Facebook (the friends) and from the score server (their best this week); with no
// Facebook session it is the offline board: the player's own row with their best. Its row objects
// (LeaderBoarsBgs and their parts) are lent to LeaderboardMenu and to the last week's dialog.
//
// The score server answers with JSON objects (numbers as long or double):
//  action 3 / 9 (this week / last week, for the user and the friends synchronised with it):
//    { "start": week start in unix seconds, "length": week length in seconds, "coins": all coins ever
//      earned from friends, "scores": [ { "user": hashId, "name": ..., "score": best run,
//      "all": pixels painted in the week, "tier": global wall tiers claimed }, ... ] }
//  action 6 (the week): { "start": ..., "length": ..., "players": players this week, "pixels": all their pixels }
//  action 1 (friends synchronised): 1
public class FacebookLeaderboards : MonoBehaviour
{
	public StatsManager stats;

	public List<FBLeaderboardEntry> data = new List<FBLeaderboardEntry>();
	public int meIndex = 0;
	public bool sorted = false;
	public List<FBLastWeekEntry> lastWeekLeaderbords = new List<FBLastWeekEntry>();

	public bool offlineLDB = false;
	public bool isSynchonize = false;
	public int getDatas = 0;			// 0 idle, 1 friends asked from Facebook, 2 friends sent to the server, 3 scores in

	public DateTime when = DateTime.MinValue;	// start of this week (UTC), from the score server
	public double resetAfter = 0;				// length of the week in seconds
	public int playMDP = 0;						// players who played this week
	public long scoresAll = 0;					// pixels all of them painted this week

	/// <summary>
	/// A bit mask of the dialogs that have already shown last week's results. Each caller of
	/// showLastWeekDialog passes its own bit, and lastWeekFromDB clears the mask or fills its low
	/// eight bits.
	/// </summary>
	public int showedMask = 0;
	public int tierSee = 0;
	public bool isShowed = false;

	public Transform[] LeaderBoarsBgs;
	public tk2dTextMesh[] playerName;
	public tk2dTextMesh[] scores;
	public tk2dTextMesh[] order;
	public tk2dSprite[] left;
	public Transform[] photos;
	public Transform[] shareButtons;
	public Texture textureForGif;

	public GameObject connectButton;
	public Transform friendCoinBox;

	/// <summary>
	/// Colours of the rank marker: the first three for ranks 1 to 3, and the last one for every
	/// lower rank (drawRow picks colors[index &lt; 3 ? index : 3]).
	/// </summary>
	public static Color[] colors = new Color[] {
		new Color(1f, 0.8f, 0f),
		new Color(0.75f, 0.75f, 0.78f),
		new Color(0.8f, 0.5f, 0.2f),
		ColorManager.fbColor
	};

	/// <summary>
	/// 604800 seconds; resetIn uses this period when the server gave no week length.
	/// </summary>
	const double WeekSeconds = 7 * 24 * 60 * 60;
	const string ServerUrl = "https://api.pixelgame.example/mega-dead-pixel/db-interface.php?action=";

	/// <summary>
	/// Finds the row parts first so that later draws can use them. With no rows and no Facebook
	/// session, the board starts as the offline board holding the player's best.
	/// </summary>
	void Awake()
	{
		findRowParts();
		if (data.Count == 0 && !FacebookAndroid.isSessionValid())
		{
			setOfflineLeaderBoard(stats != null ? stats.highPixelScore : 0);
		}
	}

	#region the board
	/// <summary>
	/// Replaces every row with the player's row alone. isSynchonize is set to true so that
	/// startDraw shows it at once, getDatas goes back to idle, and last week's results are dropped.
	/// </summary>
	public void setOfflineLeaderBoard(int highScore)
	{
		FBLeaderboardEntry me = new FBLeaderboardEntry();
		me.me = true;
		me.installed = true;
		me.name = Language.Get("YOU");
		me.score = highScore;
		data.Clear();
		data.Add(me);
		meIndex = 0;
		lastWeekLeaderbords.Clear();
		offlineLDB = true;
		isSynchonize = true;
		sorted = false;
		getDatas = 0;
		if (connectButton != null)
		{
			connectButton.SetActive(true);
		}
	}

	/// <summary>
	/// Gives the player's row its Facebook identity. The offline row has no id, so it is thrown
	/// away first. An existing online player row is reused so that its score stays, and the score
	/// is raised to the stored weekly best if that is higher.
	/// </summary>
	public void addme(long num, string name, string picUrl)
	{
		if (offlineLDB)
		{
			data.Clear();
			offlineLDB = false;
		}
		FBLeaderboardEntry me = null;
		for (int i = 0; i < data.Count; i++)
		{
			if (data[i].me) me = data[i];
		}
		if (me == null)
		{
			me = new FBLeaderboardEntry();
			me.me = true;
			data.Add(me);
		}
		me.id = num.ToString();
		me.hashId = myLameHash(num).ToString();
		me.name = name;
		me.picURL = picUrl != null && picUrl.Length >= 3 ? picUrl : "abc.gif";
		me.installed = true;
		if (me.score < stats.highWeekPixel)
		{
			me.score = stats.highWeekPixel;
		}
		sort();
		if (connectButton != null)
		{
			connectButton.SetActive(false);
		}
		if (getDatas == 2)
		{
			synchronizeFriends();	// the friends came before the player
		}
	}

	/// <summary>
	/// Adds a finished run to the player's row. Example: score 120, run of 90: allWeekScore grows
	/// by 90 and score stays 120. With a run of 150, score becomes 150 and sorted is cleared so
	/// that the next draw sorts again.
	/// </summary>
	public void addScoreAfterFall(int score)
	{
		if (data.Count == 0)
		{
			setOfflineLeaderBoard(score);
			return;
		}
		if (!sorted) sort();
		FBLeaderboardEntry me = data[meIndex];
		if (!me.me) return;	// the friends came, the player not yet
		me.allWeekScore += score;
		if (score > me.score)
		{
			me.score = score;
			sorted = false;
		}
		if (gameObject.activeInHierarchy)
		{
			startDraw(false);
		}
	}

	public void resetMeLastScore()
	{
		// a run starts: the board is brought up to date, so that the run is measured against it
		if (data.Count == 0) return;
		// Only an online board with a known week start can expire. For example, a week starting at
		// when with resetAfter 604800 expires once UtcNow reaches when plus seven days.
		if (!offlineLDB && when > DateTime.MinValue && when.AddSeconds(resetAfter) <= DateTime.UtcNow)
		{
			// the week is over: its scores go, and resetIn moves the board to the new week
			for (int i = 0; i < data.Count; i++)
			{
				data[i].score = 0;
				data[i].allWeekScore = 0;
				data[i].tearClaimed = 0;
			}
			resetIn();
		}
		sort();
	}

	/// <summary>
	/// Sorts by score, highest first. On a tie the player comes first, then friends who installed
	/// the game, then names in ordinal order. The offline row is first raised to the all-time best.
	/// If no row is the player's, meIndex is left at 0.
	/// </summary>
	public void sort()
	{
		if (offlineLDB && data.Count > 0 && stats != null && data[meIndex].score < stats.highPixelScore)
		{
			data[meIndex].score = stats.highPixelScore;
		}
		data.Sort(delegate(FBLeaderboardEntry a, FBLeaderboardEntry b)
		{
			if (a.score != b.score) return b.score.CompareTo(a.score);
			if (a.me != b.me) return a.me ? -1 : 1;
			if (a.installed != b.installed) return a.installed ? -1 : 1;
			return string.CompareOrdinal(a.name, b.name);
		});
		meIndex = 0;
		for (int i = 0; i < data.Count; i++)
		{
			if (data[i].me)
			{
				meIndex = i;
				break;
			}
		}
		// the offline board reads the player's best again each time it is drawn
		sorted = !offlineLDB;
	}

	/// <summary>
	/// Returns the time left in the week. If the server's week has ended, when is moved forward by
	/// whole periods. Example: the week ended 10 days ago with a 7-day period, so floor(10/7) = 1,
	/// when becomes old end + 7 days, the new end is old end + 14 days, and 4 days are left.
	/// </summary>
	public TimeSpan resetIn()
	{
		DateTime now = DateTime.UtcNow;
		DateTime end;
		if (when > DateTime.MinValue)
		{
			double period = resetAfter > 0 ? resetAfter : WeekSeconds;
			end = when.AddSeconds(resetAfter);
			if (end <= now)
			{
				// the week is over and the server told no new one: the next week starts where it ended
				when = end.AddSeconds(Math.Floor((now - end).TotalSeconds / period) * period);
				resetAfter = period;
				end = when.AddSeconds(resetAfter);
			}
		}
		else
		{
			// With no server week, goes back to Sunday 00:00 UTC (Sunday is DayOfWeek 0) and adds
			// 3 days 8 hours, which gives Wednesday 08:00. Example: on Thursday 10:00 that time
			// has passed, so the end is next Wednesday 08:00, 6 days 22 hours away.
			end = now - new TimeSpan((int)now.DayOfWeek, now.Hour, now.Minute, now.Second);
			end += new TimeSpan(3, 8, 0, 0);
			if (end < now)
			{
				end = end.AddDays(7);
			}
		}
		return end - now;
	}

	/// <summary>
	/// putBack takes back the rows that were lent out and puts them in place. The board shows only
	/// when it is synchronised and is either offline or has a Facebook session.
	/// </summary>
	public void startDraw(bool putBack)
	{
		if (LeaderBoarsBgs == null || LeaderBoarsBgs.Length == 0) return;
		findRowParts();
		if (!sorted) sort();
		bool show = data.Count > 0 && isSynchonize && (offlineLDB || FacebookAndroid.isSessionValid());
		int rows = LeaderBoarsBgs.Length;
		// Puts the player second from the bottom where it can. Example: 5 rows, meIndex 10, 20
		// entries: first = max(0, min(7, 15)) = 7, so rows 7 to 11 are shown. With meIndex 1,
		// first clamps to 0.
		int first = Math.Max(0, Math.Min(meIndex - (rows - 2), data.Count - rows));
		for (int i = 0; i < rows; i++)
		{
			if (putBack)
			{
				LeaderBoarsBgs[i].parent = transform;
				// Rows are stacked 60 units apart, starting at y = 90.
				LeaderBoarsBgs[i].localPosition = new Vector3(120, 90 - 60 * i, -0.1f);
			}
			if (LeaderBoarsBgs[i].parent != transform) continue;	// lent to the leaderboard menu or a dialog
			if (!show || first + i >= data.Count)
			{
				LeaderBoarsBgs[i].gameObject.SetActive(false);
			}
			else
			{
				drawRow(i, first + i);
			}
		}
		if (connectButton != null)
		{
			connectButton.SetActive(!FacebookAndroid.isSessionValid());
		}
	}

	/// <summary>
	/// Runs again only when the row count no longer matches the found parts. Each row must have
	/// children named name, score, order, left, share and photo.
	/// </summary>
	void findRowParts()
	{
		// the parts of each row, found as LeaderboardMenu finds them where the scene did not set them
		if (LeaderBoarsBgs == null || (playerName != null && playerName.Length == LeaderBoarsBgs.Length)) return;
		int n = LeaderBoarsBgs.Length;
		playerName = new tk2dTextMesh[n];
		scores = new tk2dTextMesh[n];
		order = new tk2dTextMesh[n];
		left = new tk2dSprite[n];
		photos = new Transform[n];
		shareButtons = new Transform[n];
		for (int i = 0; i < n; i++)
		{
			playerName[i] = LeaderBoarsBgs[i].FindChild("name").GetComponent<tk2dTextMesh>();
			scores[i] = LeaderBoarsBgs[i].FindChild("score").GetComponent<tk2dTextMesh>();
			order[i] = LeaderBoarsBgs[i].FindChild("order").GetComponent<tk2dTextMesh>();
			left[i] = LeaderBoarsBgs[i].FindChild("left").GetComponent<tk2dSprite>();
			shareButtons[i] = LeaderBoarsBgs[i].FindChild("share");
			photos[i] = LeaderBoarsBgs[i].FindChild("photo");
		}
	}

	/// <summary>
	/// The player's row is drawn slightly transparent. A row with no score whose owner has not
	/// installed the game shows the challenge text in grey.
	/// </summary>
	void drawRow(int i, int index)
	{
		FBLeaderboardEntry entry = data[index];
		LeaderBoarsBgs[i].gameObject.SetActive(true);
		LeaderBoarsBgs[i].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, entry.me ? 0.8f : 1f);
		shareButtons[i].gameObject.SetActive(false);
		playerName[i].text = entry.name.ToUpper();
		playerName[i].color = Color.black;
		if (entry.score > 0 || entry.installed)
		{
			scores[i].text = entry.score.ToString();
			scores[i].color = ColorManager.okColor;
			left[i].color = colors[index < 3 ? index : 3];
		}
		else
		{
			scores[i].text = Language.Get("CHALLENGE_FRIENDS");
			scores[i].color = new Color(0.55f, 0.55f, 0.55f);
			left[i].color = Color.white;
		}
		// The format gives "1." for index 0. Index 998 gives "999.", and from 999 on the row shows
		// "999+".
		order[i].text = index >= 999 ? "999+" : (index + 1).ToString("##0'.'");
		playerName[i].Commit();
		scores[i].Commit();
		order[i].Commit();
		StartCoroutine(loadPhoto(i, index));
	}

	/// <summary>
	/// Sets the placeholder first. URLs ending in gif, including the default "abc.gif", keep it.
	/// After the download the row is checked again, because a sort while loading can put another
	/// friend at this index. In that case the picture is dropped.
	/// </summary>
	IEnumerator loadPhoto(int i, int index)
	{
		Material material = photos[i].GetComponent<MeshRenderer>().material;
		string url = data[index].picURL;
		material.mainTexture = textureForGif;
		if (url.Substring(url.Length - 3, 3).ToLower() == "gif") yield break;
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null && www.error.Length > 0) yield break;
		if (index >= data.Count || data[index].picURL != url) yield break;
		Texture2D texture = new Texture2D(50, 50, TextureFormat.RGB24, false);
		www.LoadImageIntoTexture(texture);
		material.mainTexture = texture.height == 8 ? textureForGif : texture;
	}
	#endregion

	#region Facebook and the score server
	/// <summary>
	/// Stage 1. isSynchonize is cleared so that startDraw hides the rows until the chain finishes.
	/// </summary>
	public void refreshFriends()
	{
		getDatas = 1;
		isSynchonize = false;
		Facebook.instance.graphRequest("me/friends?fields=id,name,picture,installed&limit=5000", HTTPVerb.GET, new Action<string, object>(friendsCallback));
	}

	/// <summary>
	/// Any error or malformed answer resets the stage and reports to the pixel wall menu. On
	/// success every friend row is replaced, the player's row is kept, and entries without a
	/// numeric id are skipped. Then the stage moves to 2 and the sync starts.
	/// </summary>
	void friendsCallback(string error, object obj)
	{
		Dictionary<string, object> answer = obj as Dictionary<string, object>;
		if (error != null || answer == null || !(answer.ContainsKey("data") && answer["data"] is List<object>))
		{
			getDatas = 0;
			isSynchonize = true;
			stats.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().errorDuringDataLoad("refreshFriends() - error get");
			return;
		}
		if (offlineLDB)
		{
			data.Clear();
			offlineLDB = false;
		}
		data.RemoveAll(delegate(FBLeaderboardEntry e) { return !e.me; });
		foreach (object o in (List<object>)answer["data"])
		{
			Dictionary<string, object> friend = o as Dictionary<string, object>;
			long id;
			if (friend == null || !friend.ContainsKey("id") || !long.TryParse(friend["id"].ToString(), out id)) continue;
			FBLeaderboardEntry entry = new FBLeaderboardEntry();
			entry.id = id.ToString();
			entry.hashId = myLameHash(id).ToString();
			entry.name = friend.ContainsKey("name") ? friend["name"].ToString() : string.Empty;
			entry.installed = friend.ContainsKey("installed") && friend["installed"] is bool && (bool)friend["installed"];
			Dictionary<string, object> picture = friend.ContainsKey("picture") ? friend["picture"] as Dictionary<string, object> : null;
			if (picture != null && picture.ContainsKey("data") && picture["data"] is Dictionary<string, object>)
			{
				Dictionary<string, object> picData = (Dictionary<string, object>)picture["data"];
				if (picData.ContainsKey("url") && picData["url"].ToString().Length >= 3) entry.picURL = picData["url"].ToString();
			}
			data.Add(entry);
		}
		sort();
		getDatas = 2;
		synchronizeFriends();
	}

	/// <summary>
	/// Needs a session and the player's hash. It posts the player's hash, the friends' hashes
	/// joined by commas and the device token. The signature is the MD5 hex of the first 20
	/// characters of the hash and of the friend list, each followed by a fixed string.
	/// </summary>
	public void synchronizeFriends()
	{
		if (!FacebookAndroid.isSessionValid() || stats.facebookUserIdHash == null) return;	// addme calls again
		// "a" is the token of a device that has none yet: synchronise again when it comes
		stats.menuManager.syncFriends = stats.menuManager.token == null || stats.menuManager.token == string.Empty || stats.menuManager.token == "a";
		StringBuilder friends = new StringBuilder();
		for (int i = 0; i < data.Count; i++)
		{
			if (data[i].me || data[i].hashId == string.Empty) continue;
			if (friends.Length > 0) friends.Append(",");
			friends.Append(data[i].hashId);
		}
		string hash = stats.facebookUserIdHash;
		WWWForm form = new WWWForm();
		form.AddField("user", hash);
		form.AddField("friends", friends.ToString());
		form.AddField("device_token", stats.menuManager.token == null ? string.Empty : stats.menuManager.token);
		form.AddField("token_type", "android");
		StringBuilder signature = new StringBuilder();
		signature.Append(hash.Length < 20 ? hash : hash.Substring(0, 20));
		signature.Append("SIGNATURE_SALT");
		signature.Append(friends.Length <= 20 ? friends.ToString() : friends.ToString().Substring(0, 20));
		signature.Append("SIGNATURE_SALT");
		stats.sendFriends(ServerUrl + "1&signature=" + getMD5(signature.ToString()), form, new Action<object>(synchronizeFriendsCallback));
	}

	public void synchronizeFriendsCallback(object o)
	{
		isSynchonize = true;
		// A null answer or the number 1 counts as success; anything else resets the stage.
		if (o != null && !(o is long && (long)o == 1L))
		{
			getDatas = 0;
			stats.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().errorDuringDataLoad("synchronizeFriends() - error");
			return;
		}
		stats.getWeekData();
		// scores kept while offline go first; their answer calls here again
		if (stats.trySendMySavedScores())
		{
			stats.getScoresFromBD();
		}
	}

	/// <summary>
	/// Reads the week bounds and totals. If this week started after the last week end that was
	/// stored, last week's scores are requested.
	/// </summary>
	public void getWeekData(object o)
	{
		Dictionary<string, object> week = o as Dictionary<string, object>;
		if (week == null) return;
		readWeek(week);
		if (week.ContainsKey("players")) playMDP = (int)toLong(week["players"]);
		if (week.ContainsKey("pixels")) scoresAll = toLong(week["pixels"]);
		if (when > stats.lastWeekEnd && FacebookAndroid.isSessionValid())
		{
			stats.getLastWeekScoresFromDB();
		}
	}

	/// <summary>
	/// Without a scores list the load fails. Otherwise all scores are reset, and each server row is
	/// matched to a board row by hash; users not on the board are ignored.
	/// </summary>
	public void dataFromDB(Dictionary<string, object> dict, bool lastWeek)
	{
		List<object> list = dict.ContainsKey("scores") ? dict["scores"] as List<object> : null;
		if (list == null)
		{
			getDatas = 0;
			stats.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().errorDuringDataLoad("dataFromDB() - no scores");
			return;
		}
		if (lastWeek)
		{
			lastWeekFromDB(dict, list);
			return;
		}
		readWeek(dict);
		for (int i = 0; i < data.Count; i++)
		{
			data[i].score = 0;
			data[i].allWeekScore = 0;
		}
		foreach (object o in list)
		{
			Dictionary<string, object> row = o as Dictionary<string, object>;
			FBLeaderboardEntry entry = row != null && row.ContainsKey("user") ? findByHash(row["user"].ToString()) : null;
			if (entry == null) continue;
			if (row.ContainsKey("score")) entry.score = (int)toLong(row["score"]);
			if (row.ContainsKey("all")) entry.allWeekScore = (int)toLong(row["all"]);
			if (row.ContainsKey("tier")) entry.tearClaimed = (int)toLong(row["tier"]);
			if (entry.name == string.Empty && row.ContainsKey("name")) entry.name = row["name"].ToString();
			// A friend with a score this week has the game, even if Facebook said otherwise.
			if (entry.score > 0) entry.installed = true;
		}
		if (data.Count > 0 && data[meIndex].me && data[meIndex].score < stats.highWeekPixel)
		{
			data[meIndex].score = stats.highWeekPixel;
		}
		if (dict.ContainsKey("coins"))
		{
			// Coins still to claim are the server's total minus the coins already claimed, never
			// below 0. Example: 50 - 30 = 20.
			stats.fbCoinsToClaim = Mathf.Max(0, (int)toLong(dict["coins"]) - stats.claimedCoins);
		}
		sort();
		getDatas = 3;
		isSynchonize = true;
		if (gameObject.activeInHierarchy)
		{
			startDraw(false);
		}
		if (stats.menuManager.activeMenu == MenuManager.menus.leaderboard)
		{
			stats.menuManager.leaderboardMenu.GetComponent<LeaderboardMenu>().preparDraw();
		}
	}

	/// <summary>
	/// Keeps only rows with a positive score, takes names and pictures from the friend rows when
	/// they are known, and sorts by score, highest first. The week's end comes from the answer, or
	/// from when if the answer lacks it.
	/// </summary>
	void lastWeekFromDB(Dictionary<string, object> dict, List<object> list)
	{
		lastWeekLeaderbords.Clear();
		foreach (object o in list)
		{
			Dictionary<string, object> row = o as Dictionary<string, object>;
			if (row == null || !row.ContainsKey("user")) continue;
			FBLastWeekEntry entry = new FBLastWeekEntry();
			entry.id = row["user"].ToString();
			entry.score = row.ContainsKey("score") ? (int)toLong(row["score"]) : 0;
			if (entry.score <= 0) continue;
			FBLeaderboardEntry friend = findByHash(entry.id);
			entry.name = friend != null ? friend.name : (row.ContainsKey("name") ? row["name"].ToString() : string.Empty);
			if (friend != null) entry.imgUrl = friend.picURL;
			lastWeekLeaderbords.Add(entry);
		}
		lastWeekLeaderbords.Sort(delegate(FBLastWeekEntry a, FBLastWeekEntry b) { return b.score.CompareTo(a.score); });
		DateTime end = when;
		if (dict.ContainsKey("start") && dict.ContainsKey("length"))
		{
			end = fromUnix(toLong(dict["start"])).AddSeconds(toLong(dict["length"]));
		}
		if (end > stats.lastWeekEnd)
		{
			stats.lastWeekEnd = end;
			showedMask = 0;		// new results: each dialog may show them once
		}
		else
		{
			showedMask = 0xFF;	// these were shown before
		}
	}

	/// <summary>
	/// Shows the dialog at most once per mask bit. It needs at least two results and the player's
	/// own row.
	/// </summary>
	public bool showLastWeekDialog(int mask)
	{
		if ((showedMask & mask) != 0 || lastWeekLeaderbords.Count < 2 || data.Count == 0 || !data[meIndex].me) return false;
		showedMask |= mask;
		stats.showLastFBdialog(0, string.Empty);
		return true;
	}

	void readWeek(Dictionary<string, object> dict)
	{
		if (dict.ContainsKey("start") && dict.ContainsKey("length"))
		{
			when = fromUnix(toLong(dict["start"]));
			resetAfter = toLong(dict["length"]);
		}
	}

	FBLeaderboardEntry findByHash(string hash)
	{
		for (int i = 0; i < data.Count; i++)
		{
			if (data[i].hashId == hash) return data[i];
		}
		return null;
	}

	/// <summary>
	/// JSON numbers may arrive as long, int or double. Doubles are truncated, other values are
	/// parsed as text, and anything unparsable gives 0.
	/// </summary>
	static long toLong(object o)
	{
		if (o is long) return (long)o;
		if (o is int) return (int)o;
		if (o is double) return (long)(double)o;
		long l = 0;
		if (o != null) long.TryParse(o.ToString(), out l);
		return l;
	}

	static DateTime fromUnix(long seconds)
	{
		// The DateTime kind is left unspecified, and the value is compared with UTC times.
		return new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(seconds);
	}
	#endregion

	#region the rows' buttons
	public void shareMe()
	{
		stats.highScoreSharedOnFacebook();
	}

	/// <summary>
	/// str is the row index. Without a session, or with a bad index, the player is sent to log in
	/// instead. The brag carries the player's score and the friend's name.
	/// </summary>
	public void share(string str)
	{
		int index;
		if (!FacebookAndroid.isSessionValid() || !int.TryParse(str, out index) || index < 0 || index >= data.Count)
		{
			stats.logInFacebook();
			return;
		}
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary["to"] = data[index].id;
		dictionary["name"] = Language.Get("GAME_TITLE");
		dictionary["caption"] = " ";
		dictionary["link"] = "https://itunes.apple.com/app/mega-dead-pixel/idAPP_STORE_ID";
		dictionary["picture"] = "http://assets.pixelgame.example/mega-dead-pixel-public/200x200-highscore.png";
		dictionary["description"] = string.Format(Language.Get("FB_BRAG_DESC"), data[meIndex].score, data[index].name);
		stats.flurryFBstring = "Facebook brag sent";
		FacebookAndroid.showDialog("feed", dictionary);
	}

	public void remind(string str)
	{
		requestTo(str, Language.Get("FB_REMIND_MESSAGE"), "Facebook remind sent");
	}

	public void invite(string str)
	{
		requestTo(str, Language.Get("FACEBOOK_INVITE_MESSAGE"), "Facebook invite sent");
	}

	/// <summary>
	/// Opens Facebook's request dialog for one id. Without a session the player is asked to log in
	/// instead.
	/// </summary>
	void requestTo(string id, string message, string flurry)
	{
		if (!FacebookAndroid.isSessionValid())
		{
			stats.logInFacebook();
			return;
		}
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary["to"] = id;
		dictionary["message"] = message;
		dictionary["title"] = Language.Get("FACEBOOK_INVITE_TITLE");
		stats.flurryFBstring = flurry;
		FacebookAndroid.showDialog("apprequests", dictionary);
	}
	#endregion

	#region the boxes on the end screen
	/// <summary>
	/// Moves the coins to claimedCoins before adding them, so that the same coins can't be claimed
	/// again. Example: 20 coins with multiplier 2 adds and shows 40. Then the ad box gives way to
	/// this box, and the progress is saved.
	/// </summary>
	public void startFriendsCoinBox()
	{
		int coins = stats.fbCoinsToClaim;
		if (coins <= 0) return;
		stats.fbCoinsToClaim = 0;
		stats.claimedCoins += coins;
		stats.lastFBAddCoins = DateTime.UtcNow;
		stats.addCoin(coins * stats.gainCoinMultiplier, false);
		tk2dTextMesh[] texts = friendCoinBox.GetComponentsInChildren<tk2dTextMesh>(true);
		if (texts.Length > 0)
		{
			texts[0].text = string.Format(Language.Get("FRIENDS_COINS"), coins * stats.gainCoinMultiplier);
			texts[0].Commit();
		}
		friendCoinBox.gameObject.SetActive(true);
		checkBurstly();
		stats.startSaceCorutine();
	}

	public void hideFriendsCoinBox()
	{
		friendCoinBox.gameObject.SetActive(false);
	}

	public void checkBurstly()
	{
		// the friends' coin box and the ad box share the end screen: the coin box goes first
		burstlyManager burstly = stats.menuManager.gameManager.burstly;
		if (friendCoinBox.gameObject.activeSelf && burstly.tr.gameObject.activeSelf)
		{
			burstly.onlyHide();
		}
	}
	#endregion

	#region hashes
	public static string getMD5(string str)
	{
		byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(str));
		StringBuilder sb = new StringBuilder(hash.Length * 2);
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append(hash[i].ToString("x2"));	// lower case, as PHP's md5() on the server
		}
		return sb.ToString();
	}

	/// <summary>
	/// Folds the eight bytes of num, lowest first, into the hash as hash = 31 * hash + byte.
	/// Overflow wraps in C#'s default unchecked context, and the sign bit is cleared at the end, so
	/// the result is never negative.
	/// </summary>
	public static long myLameHash(long num)
	{
		// the player's id for the score server: the Facebook id is not sent
		long hash = 1125899906842597L;
		for (int i = 0; i < 8; i++)
		{
			hash = 31 * hash + ((num >> (8 * i)) & 0xFF);
		}
		return hash & long.MaxValue;
	}
	#endregion
}

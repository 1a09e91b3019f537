/*
 * Keeps the player's Facebook session and the game's score server in step for StatsManager. Scores
 * that the server did not confirm are held in noSendScores, written to DataSaver under numbered
 * keys by saveNosend, read back by loadNoSend and uploaded as one batch by trySendMySavedScores.
 * Each server request builds a WWWForm and a signature, made by hashing chosen field values joined
 * by a fixed separator literal. It then runs through the sendFBtoDBCo coroutine with a success
 * callback and, for some requests, a failure callback. getMe and getMeCallback fill facebookUserId
 * and facebookUserIdHash, which every user-specific request checks first. Login, publish
 * reauthorization and high-score sharing are chained through FacebookManager events, and many
 * handlers remove their own subscriptions when they run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using AssemblyCSharp;
using Prime31;
using UnityEngine;

public partial class StatsManager : MonoBehaviour
{
	/// <summary>
	/// Reads back the list that saveNosend wrote, starting at key index 0 and stopping at the first
	/// missing key. A date string that does not parse with cult becomes DateTime.MinValue. Callers
	/// must pass the same culture that was used to save, or every date fails to parse.
	/// </summary>
	public void loadNoSend(System.Globalization.CultureInfo cult, DateTime weekStart)
	{
		this.noSendScores.Clear();
		Stack<ScoresNoSend> stack = new Stack<ScoresNoSend>();
		int num = 0;
		// The key suffix is the plain index, so the keys run noSendScoresKey + "0", + "1", and so
		// on. Each index also has a string key with "time" appended.
		while (DataSaver.hasIntKey(StatsManager.noSendScoresKey + num.ToString()))
		{
			int @int = DataSaver.GetInt(StatsManager.noSendScoresKey + num.ToString(), 0);
			DateTime dateTime = DateTime.MinValue;
			if (!DateTime.TryParse(DataSaver.GetString(StatsManager.noSendScoresKey + num.ToString() + "time", string.Empty), cult, System.Globalization.DateTimeStyles.None, out dateTime))
			{
				dateTime = DateTime.MinValue;
			}
			// Both keys are removed as soon as they are read, including an entry that is then
			// rejected. Storage only regains the entries when saveNosend runs again.
			DataSaver.RemoveIntKey(StatsManager.noSendScoresKey + num.ToString());
			DataSaver.RemoveStringKey(StatsManager.noSendScoresKey + num.ToString() + "time");
			// A stale entry (before weekStart) or a non-positive score ends the scan. Keys at
			// higher indexes are left in storage unread.
			if (dateTime < weekStart || @int <= 0)
			{
				break;
			}
			num++;
			stack.Push(new ScoresNoSend(@int, dateTime));
		}
		// saveNosend writes the newest score at key 0, so the stack reverses the order again.
		// Example: saved key0=c, key1=b, key2=a is pushed as c,b,a and popped as a,b,c, so the
		// list is back to oldest-first.
		while (stack.Count > 0)
		{
			this.noSendScores.Add(stack.Pop());
		}
	}

	/// <summary>
	/// Writes to DataSaver only the noSendScores entries from the current leaderboard week. It
	/// walks newest to oldest and assumes the list is in time order, which appending with UtcNow
	/// and loadNoSend's reversal keep.
	/// </summary>
	public void saveNosend(System.Globalization.CultureInfo cult)
	{
		// When the leaderboard's when is set, the week start is when + resetAfter seconds, moved
		// back 7 days in the else branch below.
		DateTime dateTime = this.leaderbordsBG.GetComponent<FacebookLeaderboards>().when.AddSeconds(this.leaderbordsBG.GetComponent<FacebookLeaderboards>().resetAfter);
		if (this.leaderbordsBG.GetComponent<FacebookLeaderboards>().when == DateTime.MinValue)
		{
			dateTime = DateTime.UtcNow;
			// Subtracts the day-of-week count and the time of day to reach Sunday 00:00 UTC, since
			// DayOfWeek.Sunday is 0. Sub-second parts of UtcNow are not removed.
			dateTime -= new TimeSpan((int)dateTime.DayOfWeek, dateTime.Hour, dateTime.Minute, dateTime.Second);
			// Moves forward to Wednesday 08:00 UTC. Example: on Monday 10:00 this gives the coming
			// Wednesday, which is in the future, so the next step moves it back to last Wednesday
			// 08:00.
			dateTime += new TimeSpan(3, 8, 0, 0);
			if (dateTime > DateTime.UtcNow)
			{
				dateTime = dateTime.AddDays(-7.0);
			}
		}
		else
		{
			dateTime = dateTime.AddDays(-7.0);
		}
		int num = 0;
		for (int i = this.noSendScores.Count - 1; i >= 0; i--)
		{
			// The first score older than the week start ends the loop, so older entries are
			// dropped from storage.
			if (this.noSendScores[i].timeSnap < dateTime)
			{
				break;
			}
			DataSaver.SetInt(StatsManager.noSendScoresKey + num.ToString(), this.noSendScores[i].score);
			DataSaver.SetString(StatsManager.noSendScoresKey + num.ToString() + "time", this.noSendScores[i].timeSnap.ToString(cult));
			num++;
		}
		// Removes the key just past the last one written, so loadNoSend's scan stops there even if
		// an earlier save wrote more entries.
		DataSaver.RemoveIntKey(StatsManager.noSendScoresKey + num.ToString());
		DataSaver.RemoveStringKey(StatsManager.noSendScoresKey + num.ToString() + "time");
	}

	public void sendFriends(string adres, WWWForm form, Action<object> cb)
	{
		// No failure callback is given, so the outcome reaches only cb.
		this.StartCoroutine(this.sendFBtoDBCo(adres, form, cb, null, 0, false));
	}

	/// <summary>
	/// Registered by sendMyScore as the failure callback, and also called directly with an empty
	/// error. The score is queued with the current UTC time so that trySendMySavedScores can upload
	/// it later.
	/// </summary>
	public void sendScoreToDB(string error, int score)
	{
		this.noSendScores.Add(new ScoresNoSend(score, DateTime.UtcNow));
		this.leaderbordsBG.GetComponent<FacebookLeaderboards>().addScoreAfterFall(score);
		// An empty error, as on the not-logged-in path, skips the error report. getMe still runs
		// below.
		if (error != null && error != string.Empty)
		{
			this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().errorDuringDataLoad("sendScoreToDB() - " + error);
			if (this.facebookUserId != null && this.facebookUserId != string.Empty)
			{
				this.getFacebookScores();
			}
		}
		// getMe clears the user id and hash first and reloads them from Facebook, so requests that
		// need them are skipped until getMeCallback finishes.
		this.getMe();
	}

	public void getScoreFromDBCallbac(object o)
	{
		// Only a dictionary is passed on. The false flag marks current data, while
		// getLastScoreFromDBCallbac passes true for last week's.
		if (o != null && o is Dictionary<string, object>)
		{
			this.leaderbordsBG.GetComponent<FacebookLeaderboards>().dataFromDB(o as Dictionary<string, object>, false);
		}
		else
		{
			this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().errorDuringDataLoad("getScoreFromDBCallbac() - error get - wrong object");
		}
	}

	public void fbActivityCallback(string str, object obj)
	{
	}

	/// <summary>
	/// Clears the in-flight flag so that a later trySendMySavedScores can retry. The queued scores
	/// stay in noSendScores.
	/// </summary>
	public void sendSavedScoresError(string str, int i)
	{
		this.scoreSyncInProcess = false;
	}

	public void sendSavedScoresCallback(object o)
	{
		this.scoreSyncInProcess = false;
		// Success is a null reply or a boxed long equal to 1. Any other value, including an int 1,
		// counts as a failure and the scores stay queued.
		if (o == null || (o is long && (long)o == 1L))
		{
			this.noSendScores.Clear();
			this.startSaceCorutine();
			this.leaderbordsBG.GetComponent<FacebookLeaderboards>().synchronizeFriendsCallback(null);
		}
		else
		{
			this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().errorDuringDataLoad("error send saved score");
		}
	}

	/// <summary>
	/// Returns true only when there is nothing to upload or no usable identity: empty queue, a user
	/// id of length 0 or 1, or a null hash. Returns false while an upload is already running or has
	/// just been started.
	/// </summary>
	public bool trySendMySavedScores()
	{
		if (this.noSendScores.Count > 0 && this.facebookUserId != null && this.facebookUserId.Length > 1 && this.facebookUserIdHash != null)
		{
			// Single-flight guard: the flag is set here and cleared by both
			// sendSavedScoresCallback and sendSavedScoresError.
			if (this.scoreSyncInProcess)
			{
				return false;
			}
			this.scoreSyncInProcess = true;
			WWWForm wwwform = new WWWForm();
			wwwform.AddField("user", this.facebookUserIdHash);
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < this.noSendScores.Count; i++)
			{
				if (i != 0)
				{
					stringBuilder.Append(",");
				}
				// Each score becomes "score-seconds", with whole seconds since 1970-01-01 and
				// entries joined by commas. Example: a score of 120 snapped at 1970-01-01 00:01:40
				// becomes "120-100".
				stringBuilder.Append(this.noSendScores[i].score);
				stringBuilder.Append("-");
				stringBuilder.Append(Math.Floor((this.noSendScores[i].timeSnap - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds).ToString());
			}
			wwwform.AddField("scores", stringBuilder.ToString());
			StringBuilder stringBuilder2 = new StringBuilder();
			// The signature input is the first 20 characters of the hash and of the scores string,
			// each followed by the separator. A 15-character scores string such as
			// "120-100,300-200" is used whole.
			stringBuilder2.Append((this.facebookUserIdHash.Length < 20) ? this.facebookUserIdHash : this.facebookUserIdHash.Substring(0, 20));
			stringBuilder2.Append("SIGNATURE_SALT");
			stringBuilder2.Append((stringBuilder.Length <= 20) ? stringBuilder.ToString() : stringBuilder.ToString().Substring(0, 20));
			stringBuilder2.Append("SIGNATURE_SALT");
			// The display name is sent only when leaderboard data exists and the entry at meIndex
			// has a non-empty name. The name is not part of the signature.
			if (this.leaderbordsBG.GetComponent<FacebookLeaderboards>().data.Count > 0 && this.leaderbordsBG.GetComponent<FacebookLeaderboards>().data[this.leaderbordsBG.GetComponent<FacebookLeaderboards>().meIndex].name != string.Empty)
			{
				wwwform.AddField("name", this.leaderbordsBG.GetComponent<FacebookLeaderboards>().data[this.leaderbordsBG.GetComponent<FacebookLeaderboards>().meIndex].name);
			}
			this.StartCoroutine(this.sendFBtoDBCo("https://api.pixelgame.example/mega-dead-pixel/db-interface.php?action=4&signature=" + FacebookLeaderboards.getMD5(stringBuilder2.ToString()), wwwform, new Action<object>(this.sendSavedScoresCallback), new Action<string, int>(this.sendSavedScoresError), 0, false));
			// Returns false even though the upload has only started. Its result arrives later in
			// the callbacks.
			return false;
		}
		return true;
	}

	/// <summary>
	/// Success callback for the tier-claim request overload below. Only a boxed long 1 counts as
	/// success, and anything else reports failure to the pixel wall menu.
	/// </summary>
	public void sendClaimedTears(object o)
	{
		if (o is long && (long)o == 1L)
		{
			this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().tierLevelSend(true);
			this.startSaceCorutine();
			return;
		}
		this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().tierLevelSend(false);
	}

	/// <summary>
	/// Failure path: shows a localized error dialog, then tells the pixel wall menu that the claim
	/// was not sent.
	/// </summary>
	public void sendClaimedTearsError(string str, int num)
	{
		this.dialog.initDialog(Language.Get("GLOBALWALL_COLLECT_ERROR"), Language.Get("OK"), string.Empty, null, 0, string.Empty, null, 0, string.Empty, -1);
		this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().tierLevelSend(false);
	}

	/// <summary>
	/// Assumes facebookUserIdHash is set, since its Length is read without a null check. start and
	/// end are formatted with the current culture's ToString in both the form and the signature, so
	/// the two always match each other.
	/// </summary>
	public void sendClaimedTears(int level, double start, double end)
	{
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("user", this.facebookUserIdHash);
		wwwform.AddField("tier", level.ToString());
		wwwform.AddField("currentLeaderboardStartTime", start.ToString());
		wwwform.AddField("currentLeaderboardEndTime", end.ToString());
		// The signature covers the hash prefix and all three claim values, each followed by the
		// separator literal.
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append((this.facebookUserIdHash.Length < 20) ? this.facebookUserIdHash : this.facebookUserIdHash.Substring(0, 20));
		stringBuilder.Append("SIGNATURE_SALT");
		stringBuilder.Append(level.ToString());
		stringBuilder.Append("SIGNATURE_SALT");
		stringBuilder.Append(start.ToString());
		stringBuilder.Append("SIGNATURE_SALT");
		stringBuilder.Append(end.ToString());
		stringBuilder.Append("SIGNATURE_SALT");
		this.StartCoroutine(this.sendFBtoDBCo("https://api.pixelgame.example/mega-dead-pixel/db-interface.php?action=8&signature=" + FacebookLeaderboards.getMD5(stringBuilder.ToString()), wwwform, new Action<object>(this.sendClaimedTears), new Action<string, int>(this.sendClaimedTearsError), 0, false));
	}

	/// <summary>
	/// Waits one second, then calls cb with an empty string and 0.
	/// </summary>
	private IEnumerator waitCorutine(Action<string, int> cb)
	{
		yield return new WaitForSeconds(1f);
		cb(string.Empty, 0);
	}

	/// <summary>
	/// Requests week data with a fixed data field and a signature over that same literal. The reply
	/// goes straight to FacebookLeaderboards.getWeekData, with no failure callback.
	/// </summary>
	public void getWeekData()
	{
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("data", "blablablaDataToHash1");
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append("blablablaDataToHash1");
		stringBuilder.Append("SIGNATURE_SALT");
		this.StartCoroutine(this.sendFBtoDBCo("https://api.pixelgame.example/mega-dead-pixel/db-interface.php?action=6&signature=" + FacebookLeaderboards.getMD5(stringBuilder.ToString()), wwwform, new Action<object>(this.leaderbordsBG.GetComponent<FacebookLeaderboards>().getWeekData), null, 0, false));
	}

	/// <summary>
	/// Same fixed-payload pattern as getWeekData, with the reply going to
	/// PixelWallMenu.getGlobaldata.
	/// </summary>
	public void getGlobalPixelwall()
	{
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("data", "blablablaDataToHash1");
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append("blablablaDataToHash1");
		stringBuilder.Append("SIGNATURE_SALT");
		this.StartCoroutine(this.sendFBtoDBCo("https://api.pixelgame.example/mega-dead-pixel/db-interface.php?action=7&signature=" + FacebookLeaderboards.getMD5(stringBuilder.ToString()), wwwform, new Action<object>(this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().getGlobaldata), null, 0, false));
	}

	/// <summary>
	/// The reply object is ignored. Any confirmed send resets menuManager.started and reloads both
	/// the Facebook and the server scores.
	/// </summary>
	public void sendMyScoreOK(object o)
	{
		this.menuManager.started = false;
		this.getFacebookScores();
		this.getScoresFromBD();
	}

	/// <summary>
	/// Three paths. With a known identity the score is posted to the server, and a failure queues
	/// it through sendScoreToDB. When connected to Facebook without an identity yet, the score is
	/// queued locally. Otherwise only the Facebook scores are refreshed and the score is not kept.
	/// </summary>
	public void sendMyScore(int score)
	{
		if (this.facebookUserId != null && this.facebookUserId.Length > 0 && this.facebookUserIdHash != null)
		{
			WWWForm wwwform = new WWWForm();
			wwwform.AddField("user", this.facebookUserIdHash);
			wwwform.AddField("score", score);
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append((this.facebookUserIdHash.Length < 20) ? this.facebookUserIdHash : this.facebookUserIdHash.Substring(0, 20));
			stringBuilder.Append("SIGNATURE_SALT");
			// The score is appended as an integer in both the form and the signature, so the
			// signed text matches the field.
			stringBuilder.Append(score);
			stringBuilder.Append("SIGNATURE_SALT");
			if (this.leaderbordsBG.GetComponent<FacebookLeaderboards>().data.Count > 0 && this.leaderbordsBG.GetComponent<FacebookLeaderboards>().data[this.leaderbordsBG.GetComponent<FacebookLeaderboards>().meIndex].name != string.Empty)
			{
				wwwform.AddField("name", this.leaderbordsBG.GetComponent<FacebookLeaderboards>().data[this.leaderbordsBG.GetComponent<FacebookLeaderboards>().meIndex].name);
			}
			this.StartCoroutine(this.sendFBtoDBCo("https://api.pixelgame.example/mega-dead-pixel/db-interface.php?action=2&signature=" + FacebookLeaderboards.getMD5(stringBuilder.ToString()), wwwform, new Action<object>(this.sendMyScoreOK), new Action<string, int>(this.sendScoreToDB), score, false));
		}
		else if (this.anyConnectedToFB)
		{
			this.sendScoreToDB(string.Empty, score);
		}
		else
		{
			this.getFacebookScores();
		}
	}

	/// <summary>
	/// Mirror of getScoreFromDBCallbac for the last-week request, passing true to dataFromDB.
	/// </summary>
	public void getLastScoreFromDBCallbac(object o)
	{
		if (o != null && o is Dictionary<string, object>)
		{
			this.leaderbordsBG.GetComponent<FacebookLeaderboards>().dataFromDB(o as Dictionary<string, object>, true);
		}
		else
		{
			this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().errorDuringDataLoad("getLastScoreFromDBCallbac() - error get - wrong object");
		}
	}

	/// <summary>
	/// If another dialog is open, subscribes itself to that dialog's OK and Cancel so the last-week
	/// dialog is shown once it closes. Each call made while a dialog is open adds one more
	/// subscription.
	/// </summary>
	public void showLastFBdialog(int num, string str)
	{
		if (!this.dialog.gameObject.activeSelf)
		{
			this.dialog.initFBLastWeek();
		}
		else
		{
			this.dialog.okCallBack += new DialogContainer.CallBack(this.showLastFBdialog);
			this.dialog.cancelCallBack += new DialogContainer.CallBack(this.showLastFBdialog);
		}
	}

	public void unregisterDevicesFBLogout()
	{
		// Skips the request when the device token is empty or equals "a".
		if (this.menuManager.token != string.Empty && this.menuManager.token != "a")
		{
			WWWForm wwwform = new WWWForm();
			wwwform.AddField("device_token", this.menuManager.token);
			StringBuilder stringBuilder = new StringBuilder();
			// Only the first 20 characters of the token go into the signature. token_type is sent
			// but not signed, and no callbacks are attached.
			stringBuilder.Append((this.menuManager.token.Length <= 20) ? this.menuManager.token : this.menuManager.token.Substring(0, 20));
			stringBuilder.Append("SIGNATURE_SALT");
			wwwform.AddField("token_type", "android");
			this.StartCoroutine(this.sendFBtoDBCo("https://api.pixelgame.example/mega-dead-pixel/db-interface.php?action=10&signature=" + FacebookLeaderboards.getMD5(stringBuilder.ToString()), wwwform, null, null, 0, false));
		}
	}

	/// <summary>
	/// Needs the same identity checks as getScoresFromBD. The reply goes to
	/// getLastScoreFromDBCallbac, with no failure callback.
	/// </summary>
	public void getLastWeekScoresFromDB()
	{
		if (this.facebookUserId != null && this.facebookUserId.Length > 0 && this.facebookUserIdHash != null)
		{
			WWWForm wwwform = new WWWForm();
			wwwform.AddField("user", this.facebookUserIdHash);
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append((this.facebookUserIdHash.Length < 20) ? this.facebookUserIdHash : this.facebookUserIdHash.Substring(0, 20));
			stringBuilder.Append("SIGNATURE_SALT");
			this.StartCoroutine(this.sendFBtoDBCo("https://api.pixelgame.example/mega-dead-pixel/db-interface.php?action=9&signature=" + FacebookLeaderboards.getMD5(stringBuilder.ToString()), wwwform, new Action<object>(this.getLastScoreFromDBCallbac), null, 0, false));
		}
	}

	public void getScoresFromBD()
	{
		if (this.facebookUserId != null && this.facebookUserId.Length > 0 && this.facebookUserIdHash != null)
		{
			WWWForm wwwform = new WWWForm();
			wwwform.AddField("user", this.facebookUserIdHash);
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append((this.facebookUserIdHash.Length < 20) ? this.facebookUserIdHash : this.facebookUserIdHash.Substring(0, 20));
			stringBuilder.Append("SIGNATURE_SALT");
			this.StartCoroutine(this.sendFBtoDBCo("https://api.pixelgame.example/mega-dead-pixel/db-interface.php?action=3&signature=" + FacebookLeaderboards.getMD5(stringBuilder.ToString()), wwwform, new Action<object>(this.getScoreFromDBCallbac), null, 0, false));
		}
		else if (FacebookAndroid.isSessionValid())
		{
			this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().errorDuringDataLoad("no facebook");
		}
	}

	/// <summary>
	/// Clears the identity before the request, so that every identity-guarded method waits for
	/// getMeCallback. It also removes itself from reauthorizationSucceededEvent, making any such
	/// subscription one-shot.
	/// </summary>
	public void getMe()
	{
		this.facebookUserId = null;
		this.facebookUserIdHash = null;
		FacebookManager.reauthorizationSucceededEvent -= this.getMe;
		if (FacebookAndroid.isSessionValid())
		{
			this.leaderbordsBG.GetComponent<FacebookLeaderboards>().refreshFriends();
			Facebook.instance.graphRequest("me?fields=id,name,picture", HTTPVerb.GET, new Action<string, object>(this.getMeCallback));
		}
		else
		{
			this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().errorDuringDataLoad("getME() - no valid session");
		}
	}

	/// <summary>
	/// Any failure leaves both identity fields null. A reply that is not a dictionary does nothing,
	/// so the fields stay null from getMe.
	/// </summary>
	public void getMeCallback(string error, object obj)
	{
		if (error != null)
		{
			this.facebookUserId = null;
			this.facebookUserIdHash = null;
			this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().errorDuringDataLoad("getME() - error get");
		}
		else if (obj == null)
		{
			this.facebookUserId = null;
			this.facebookUserIdHash = null;
			this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().errorDuringDataLoad("getME() - error get");
		}
		else
		{
			long num = 0L;
			if (obj is Dictionary<string, object>)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)obj;
				if (dictionary.ContainsKey("id"))
				{
					this.facebookUserId = dictionary["id"].ToString();
					// The id must parse as a long, because the hash is derived from that number
					// through myLameHash.
					if (!long.TryParse(this.facebookUserId, out num))
					{
						this.facebookUserId = null;
						this.facebookUserIdHash = null;
						this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().errorDuringDataLoad("getME() - parse id error");
						return;
					}
					this.facebookUserIdHash = FacebookLeaderboards.myLameHash(num).ToString();
				}
				else
				{
					this.facebookUserId = null;
					this.facebookUserIdHash = null;
					this.menuManager.pixelWallMenu.GetComponent<PixelWallMenu>().errorDuringDataLoad("getME() - parse id error");
					return;
				}
				string text = string.Empty;
				if (dictionary.ContainsKey("name"))
				{
					text = dictionary["name"].ToString();
				}
				// "abc.gif" is kept as the picture unless the reply holds picture.data.url, each
				// level of which must be a dictionary.
				string text2 = "abc.gif";
				if (dictionary.ContainsKey("picture"))
				{
					object obj2 = dictionary["picture"];
					if (obj2 is Dictionary<string, object>)
					{
						Dictionary<string, object> dictionary2 = (Dictionary<string, object>)obj2;
						if (dictionary2.ContainsKey("data"))
						{
							object obj3 = dictionary2["data"];
							if (obj3 is Dictionary<string, object>)
							{
								Dictionary<string, object> dictionary3 = (Dictionary<string, object>)obj3;
								if (dictionary3.ContainsKey("url"))
								{
									text2 = dictionary3["url"].ToString();
								}
							}
						}
					}
				}
				// The player entry is added only after id parsing succeeds. The Facebook scores
				// are reloaded with the new identity.
				this.leaderbordsBG.GetComponent<FacebookLeaderboards>().addme(num, text, text2);
				this.getFacebookScores();
			}
		}
	}

	/// <summary>
	/// Sets submitFaceBook.messageName to the name of a method of this class:
	/// highScoreSharedOnFacebook after success, or tryShareHighscoreOnFacebook after a failure
	/// together with an error dialog.
	/// </summary>
	public void scoreCallback(bool ok, string error)
	{
		if (ok)
		{
			this.submitFaceBook.messageName = "highScoreSharedOnFacebook";
		}
		else
		{
			this.dialog.initDialog(Language.Get("FACEBOOK_SCORE_FAILED"), Language.Get("OK"), string.Empty, null, 0, string.Empty, null, 0, string.Empty, -1);
			this.submitFaceBook.messageName = "tryShareHighscoreOnFacebook";
		}
	}

	public void facebookDialogComplete(string str)
	{
	}

	/// <summary>
	/// Clears the analytics string set by inviteFriends or highScoreSharedOnFacebook when the
	/// dialog opened.
	/// </summary>
	public void facebookDialogFailed(P31Error error)
	{
		this.flurryFBstring = string.Empty;
	}

	/// <summary>
	/// Puts back the message name passed in str and stops tryShareHighscoreOnFacebook from running
	/// on the next reauthorization. logInFacebook registers the differently capitalised
	/// facebookLoginNotConfirmed instead.
	/// </summary>
	public void facebookLoginNotconfirmed(int num, string str)
	{
		this.submitFaceBook.messageName = str;
		FacebookManager.reauthorizationSucceededEvent -= this.tryShareHighscoreOnFacebook;
	}

	public void facebookLoginNotConfirmed(int num, string str)
	{
	}

	/// <summary>
	/// OK path of the login reminder. logInFacebook and failLogin are subscribed here, and
	/// logInFacebook removes both of them when it runs, so the pair fires once.
	/// </summary>
	public void facebookLoginConfirmed(int num, string str)
	{
		FacebookManager.sessionOpenedEvent += new Action(this.logInFacebook);
		FacebookManager.loginFailedEvent += new Action<P31Error>(this.failLogin);
		this.facebookLoginInProgres = true;
		this.facebookTryLogin = true;
		FacebookAndroid.loginWithReadPermissions(new string[]
		{
			"user_friends"
		});
	}

	/// <summary>
	/// Does nothing until the terms are accepted or while a login is already in progress.
	/// </summary>
	public void startLogInFacebook()
	{
		if (!MenuManager.TermsOK)
		{
			return;
		}
		if (this.facebookLoginInProgres)
		{
			return;
		}
		this.logInFacebook();
	}

	/// <summary>
	/// Delays the publish-permission request by two seconds plus several frame and physics-step
	/// waits. Its result reaches facebookReautorizedOK or failReauth, which logInFacebook
	/// subscribed before starting this coroutine.
	/// </summary>
	public IEnumerator facebookGetPublisshActionwaitStart()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForFixedUpdate();
		yield return new WaitForEndOfFrame();
		yield return new WaitForFixedUpdate();
		yield return new WaitForSeconds(2f);
		yield return new WaitForEndOfFrame();
		yield return new WaitForFixedUpdate();
		yield return new WaitForEndOfFrame();
		// Removes getMe from sessionOpenedEvent so that it does not run while the publish
		// reauthorization is pending. facebookReautorizedOK adds it back.
		FacebookManager.sessionOpenedEvent -= this.getMe;
		string[] permissions = new string[]
		{
			"publish_actions"
		};
		FacebookAndroid.reauthorizeWithPublishPermissions(permissions, FacebookSessionDefaultAudience.OnlyMe);
		yield break;
	}

	/// <summary>
	/// With a session the invite dialog opens at once. Otherwise the login flow starts and the
	/// player has to press the button again.
	/// </summary>
	public void inviteFriendsButtonEvent()
	{
		if (!MenuManager.TermsOK)
		{
			return;
		}
		if (this.facebookLoginInProgres)
		{
			return;
		}
		if (FacebookAndroid.isSessionValid())
		{
			this.inviteFriends();
		}
		else
		{
			this.logInFacebook();
		}
	}

	public void inviteFriends()
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary["message"] = Language.Get("FACEBOOK_INVITE_MESSAGE");
		dictionary["title"] = Language.Get("FACEBOOK_INVITE_TITLE");
		this.flurryFBstring = "Facebook invite sent";
		FacebookAndroid.showDialog("apprequests", dictionary);
	}

	/// <summary>
	/// Both pixel-wall handlers remove the pair, so whichever outcome fires first ends the
	/// subscription. Delegate removal matches on target and method, so the new instances here find
	/// the earlier ones.
	/// </summary>
	public void facebookPixelwallError(P31Error error)
	{
		FacebookManager.loginFailedEvent -= new Action<P31Error>(this.facebookPixelwallError);
		FacebookManager.sessionOpenedEvent -= this.facebookPixelwallOK;
	}

	public void facebookPixelwallOK()
	{
		FacebookManager.loginFailedEvent -= new Action<P31Error>(this.facebookPixelwallError);
		FacebookManager.sessionOpenedEvent -= this.facebookPixelwallOK;
		this.menuManager.pixelBook.GetComponent<PixelBookMenu>().clickGlobalWall();
	}

	/// <summary>
	/// Removes all four reminder-login handlers. The anonymous OK callback then sets
	/// startMissionUpdate when the current dialog is confirmed.
	/// </summary>
	public void facebookLoginAfterRemindError(P31Error error)
	{
		FacebookManager.reauthorizationSucceededEvent -= this.facebookLoginAfterRemind;
		FacebookManager.reauthorizationFailedEvent -= new Action<P31Error>(this.facebookLoginAfterRemindError);
		FacebookManager.loginFailedEvent -= new Action<P31Error>(this.facebookLoginAfterRemindError);
		FacebookManager.sessionOpenedEvent -= this.facebookLoginAfterReminderOK;
		this.dialog.okCallBack += new DialogContainer.CallBack(delegate(int num, string str)
		{
			this.startMissionUpdate = 0.5f;
		});
	}

	/// <summary>
	/// Runs once the session opens and waits for the reauthorization result. Each handler is
	/// removed before being added, so repeated calls do not stack duplicates.
	/// </summary>
	public void facebookLoginAfterReminderOK()
	{
		FacebookManager.reauthorizationSucceededEvent -= this.facebookLoginAfterRemind;
		FacebookManager.reauthorizationFailedEvent -= new Action<P31Error>(this.facebookLoginAfterRemindError);
		FacebookManager.loginFailedEvent -= new Action<P31Error>(this.facebookLoginAfterRemindError);
		FacebookManager.sessionOpenedEvent -= this.facebookLoginAfterReminderOK;
		FacebookManager.reauthorizationSucceededEvent += new Action(this.facebookLoginAfterRemind);
		FacebookManager.reauthorizationFailedEvent += new Action<P31Error>(this.facebookLoginAfterRemindError);
		FacebookManager.loginFailedEvent += new Action<P31Error>(this.facebookLoginAfterRemindError);
	}

	/// <summary>
	/// Success path of the reminder login: removes every related handler, then sets
	/// startMissionUpdate to 0.5.
	/// </summary>
	public void facebookLoginAfterRemind()
	{
		FacebookManager.reauthorizationSucceededEvent -= this.facebookLoginAfterRemind;
		FacebookManager.reauthorizationFailedEvent -= new Action<P31Error>(this.facebookLoginAfterRemindError);
		FacebookManager.loginFailedEvent -= new Action<P31Error>(this.facebookLoginAfterRemindError);
		FacebookManager.sessionOpenedEvent -= this.facebookLoginAfterReminderOK;
		this.startMissionUpdate = 0.5f;
	}

	/// <summary>
	/// The same control either asks for logout confirmation or starts a login, depending on whether
	/// the session is valid. It is ignored during a login or while the options menu blocks clicks.
	/// </summary>
	public void facebookLogout()
	{
		if (this.facebookLoginInProgres)
		{
			return;
		}
		if (!this.menuManager.optionsMenu.GetComponent<OptionsMenu>().allowClick)
		{
			return;
		}
		if (FacebookAndroid.isSessionValid())
		{
			// logoutFacebookConfirmed is passed as the confirmation dialog's callback.
			this.dialog.initDialog(Language.Get("FACEBOOK_LOGOUT"), Language.Get("NOPE"), Language.Get("YES"), null, 0, string.Empty, new DialogContainer.CallBack(this.logoutFacebookConfirmed), 0, string.Empty, -1);
		}
		else
		{
			this.logInFacebook();
		}
	}

	/// <summary>
	/// Publish permission was granted: clears both login flags and refreshes the options button.
	/// getMe is subscribed so the identity loads on the next session open.
	/// </summary>
	public void facebookReautorizedOK()
	{
		this.facebookLoginInProgres = false;
		this.facebookTryLogin = false;
		this.menuManager.optionsMenu.GetComponent<OptionsMenu>().updateFacebookButton();
		FacebookManager.sessionOpenedEvent += new Action(this.getMe);
		FacebookManager.reauthorizationSucceededEvent -= this.tryShareHighscoreOnFacebook;
	}

	/// <summary>
	/// Removes its own handlers first, so that each login attempt holds at most the subscriptions
	/// added below.
	/// </summary>
	public void logInFacebook()
	{
		if (!MenuManager.TermsOK)
		{
			return;
		}
		FacebookManager.sessionOpenedEvent -= this.logInFacebook;
		FacebookManager.loginFailedEvent -= new Action<P31Error>(this.failLogin);
		FacebookManager.reauthorizationSucceededEvent -= this.facebookReautorizedOK;
		FacebookManager.reauthorizationFailedEvent -= new Action<P31Error>(this.failReauth);
		if (FacebookAndroid.isSessionValid())
		{
			this.hideSignIntoFacebookButton();
			this.anyConnectedToFB = true;
			this.menuManager.optionsMenu.GetComponent<OptionsMenu>().updateFacebookButton();
			this.leaderbordsBG.GetComponent<FacebookLeaderboards>().connectButton.SetActive(false);
			List<object> sessionPermissions = FacebookAndroid.getSessionPermissions();
			// With publish permission already granted, getMe is subscribed only when this run came
			// from an explicit login attempt (facebookTryLogin).
			if (sessionPermissions.Contains("publish_actions"))
			{
				if (this.facebookTryLogin)
				{
					FacebookManager.sessionOpenedEvent += new Action(this.getMe);
				}
				this.facebookLoginInProgres = false;
				this.facebookTryLogin = false;
			}
			else
			{
				// Without publish permission the login stays marked in progress until
				// facebookReautorizedOK or failReauth runs.
				this.facebookTryLogin = true;
				this.facebookLoginInProgres = true;
				FacebookManager.reauthorizationFailedEvent += new Action<P31Error>(this.failReauth);
				FacebookManager.reauthorizationSucceededEvent += new Action(this.facebookReautorizedOK);
				this.StartCoroutine(this.facebookGetPublisshActionwaitStart());
			}
		}
		else
		{
			// With no session, the reminder dialog offers facebookLoginConfirmed and
			// facebookLoginNotConfirmed.
			this.dialog.initFacebookReminder(new DialogContainer.CallBack(this.facebookLoginConfirmed), new DialogContainer.CallBack(this.facebookLoginNotConfirmed), false, this.anyConnectedToFB);
		}
	}

	public void logoutFacebookConfirmed(int num, string str)
	{
		// Unregisters the device before FacebookAndroid.logout. The identity is then cleared and
		// the leaderboard switches to offline mode with the local high score.
		this.unregisterDevicesFBLogout();
		FacebookAndroid.logout();
		this.menuManager.optionsMenu.GetComponent<OptionsMenu>().updateFacebookButton();
		this.facebookUserId = null;
		this.facebookUserIdHash = null;
		this.leaderbordsBG.GetComponent<FacebookLeaderboards>().setOfflineLeaderBoard(this.highPixelScore);
	}

	/// <summary>
	/// Ends the share-after-login chain on any failure. It removes all four share handlers and
	/// leaves messageName set to highScoreSharedOnFacebook.
	/// </summary>
	public void loginFailedWehnPosting(P31Error error)
	{
		FacebookManager.loginFailedEvent -= new Action<P31Error>(this.loginFailedWehnPosting);
		FacebookManager.sessionOpenedEvent -= this.openSeesionWhenShared;
		FacebookManager.reauthorizationSucceededEvent -= this.highScoreSharedOnFacebook;
		FacebookManager.reauthorizationFailedEvent -= new Action<P31Error>(this.loginFailedWehnPosting);
		this.submitFaceBook.messageName = "highScoreSharedOnFacebook";
	}

	/// <summary>
	/// Subscribes logInFacebook and then openSeesionWhenShared, and both run when the session
	/// opens. logInFacebook starts the publish reauthorization, and openSeesionWhenShared arms
	/// highScoreSharedOnFacebook for its success.
	/// </summary>
	public void loginWhenPosting(int num, string str)
	{
		FacebookManager.sessionOpenedEvent += new Action(this.logInFacebook);
		FacebookManager.sessionOpenedEvent += new Action(this.openSeesionWhenShared);
		this.facebookLoginInProgres = true;
		this.facebookTryLogin = true;
		FacebookManager.loginFailedEvent += new Action<P31Error>(this.failLogin);
		FacebookManager.loginFailedEvent += new Action<P31Error>(this.loginFailedWehnPosting);
		FacebookAndroid.loginWithReadPermissions(new string[]
		{
			"read_friendlists"
		});
	}

	/// <summary>
	/// Removes each handler before adding it again, so that a session opening more than once does
	/// not post the share twice.
	/// </summary>
	public void openSeesionWhenShared()
	{
		FacebookManager.loginFailedEvent -= new Action<P31Error>(this.loginFailedWehnPosting);
		FacebookManager.sessionOpenedEvent -= this.openSeesionWhenShared;
		FacebookManager.reauthorizationSucceededEvent -= this.highScoreSharedOnFacebook;
		FacebookManager.reauthorizationFailedEvent -= new Action<P31Error>(this.loginFailedWehnPosting);
		FacebookManager.loginFailedEvent += new Action<P31Error>(this.loginFailedWehnPosting);
		FacebookManager.reauthorizationSucceededEvent += new Action(this.highScoreSharedOnFacebook);
		FacebookManager.reauthorizationFailedEvent += new Action<P31Error>(this.loginFailedWehnPosting);
	}

	/// <summary>
	/// The score in the post is the all-time high when twitterHighscoreAll is set, and the week's
	/// high otherwise.
	/// </summary>
	public void highScoreSharedOnFacebook()
	{
		if (FacebookAndroid.isSessionValid())
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary["name"] = Language.Get("GAME_TITLE");
			dictionary["caption"] = " ";
			dictionary["link"] = "https://itunes.apple.com/app/mega-dead-pixel/idAPP_STORE_ID";
			dictionary["picture"] = "http://assets.pixelgame.example/mega-dead-pixel-public/200x200-highscore.png";
			dictionary["description"] = string.Format(Language.Get("FB_SHAER_DESC"), this.twitterHighscoreAll ? this.highPixelScore : this.highWeekPixel);
			this.flurryFBstring = "Facebook wall post sent";
			FacebookAndroid.showDialog("feed", dictionary);
		}
		else
		{
			// With no session, agreeing in the reminder runs loginWhenPosting, which ends by
			// calling this method again through the reauthorization event.
			this.dialog.initFacebookReminder(new DialogContainer.CallBack(this.loginWhenPosting), null, false, this.anyConnectedToFB);
		}
	}

	/// <summary>
	/// Same message-name choice as scoreCallback, without the error dialog.
	/// </summary>
	public void autoScoreCallback(bool ok, string error)
	{
		if (ok)
		{
			this.submitFaceBook.messageName = "highScoreSharedOnFacebook";
		}
		else
		{
			this.submitFaceBook.messageName = "tryShareHighscoreOnFacebook";
		}
	}

	public void tryShareHighscoreOnFacebook()
	{
		// The score is posted directly only when the session already has publish_actions.
		// Otherwise messageName is set back to this method's name.
		if (FacebookAndroid.isSessionValid())
		{
			List<object> sessionPermissions = FacebookAndroid.getSessionPermissions();
			if (sessionPermissions.Contains("publish_actions"))
			{
				// Cleared before posting. autoScoreCallback sets it again from the result.
				this.submitFaceBook.messageName = string.Empty;
				Facebook.instance.postScoreWithoutAppAcessToken(this.highPixelScore, new Action<bool, string>(this.autoScoreCallback));
				return;
			}
		}
		this.submitFaceBook.messageName = "tryShareHighscoreOnFacebook";
	}
}

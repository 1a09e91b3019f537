using System.Collections.Generic;
using UnityEngine;
using Prime31;

// The game's achievements (stats.trophymanager). It counts what the run tells it and, when the progress
// is saved (updateTrophies), marks the achievements that were earned. Google Play games and Facebook
// can't be had here, so an achievement is only recorded in achieved and printed.
public class TrophyManager : MonoBehaviour
{
	public const float skillMovesTime = 10f;

	public bool noMove10sec;
	public int size5starts;
	public bool megapixelBeforeDeath;
	public bool skillMoves;
	public List<string> achieved = new List<string>();

	float[] skillMoveTimes = new float[] { float.MinValue, float.MinValue, float.MinValue };

	public void resetSkilMoves()
	{
		for (int i = 0; i < skillMoveTimes.Length; i++) skillMoveTimes[i] = float.MinValue;
	}

	// Three skill moves ("EXCELENT") within skillMovesTime seconds of play.
	public void makeSkillMove(float playTime)
	{
		for (int i = 0; i < skillMoveTimes.Length - 1; i++) skillMoveTimes[i] = skillMoveTimes[i + 1];
		skillMoveTimes[skillMoveTimes.Length - 1] = playTime;
		if (playTime - skillMoveTimes[0] <= skillMovesTime) skillMoves = true;
	}

	// A megapixel that came when the next line would have killed a one-pixel pixel.
	public void getMegapixelBeforeDeath()
	{
		megapixelBeforeDeath = true;
	}

	public void updateTrophies()
	{
		if (noMove10sec) achieve("NO_MOVE");
		if (size5starts > 0) achieve("START_SIZE_5");
		if (megapixelBeforeDeath) achieve("MEGAPIXEL_BEFORE_DEATH");
		if (skillMoves) achieve("SKILL_MOVES");
	}

	// The achievements the player earned through Facebook: asked for only with a Facebook session.
	public void getFbAchievements()
	{
		if (!FacebookAndroid.isSessionValid()) return;
		Facebook.instance.graphRequest("me/achievements", HTTPVerb.GET, fbAchievementsCallback);
	}

	void fbAchievementsCallback(string error, object result)
	{
		if (error != null) return;
		Dictionary<string, object> dict = result as Dictionary<string, object>;
		if (dict == null || !dict.ContainsKey("data")) return;
		List<object> data = dict["data"] as List<object>;
		if (data == null) return;
		foreach (object o in data)
		{
			Dictionary<string, object> entry = o as Dictionary<string, object>;
			if (entry != null && entry.ContainsKey("achievement"))
			{
				Dictionary<string, object> a = entry["achievement"] as Dictionary<string, object>;
				if (a != null && a.ContainsKey("title")) achieve(a["title"].ToString());
			}
		}
	}

	void achieve(string id)
	{
		if (achieved.Contains(id)) return;
		achieved.Add(id);
		Debug.Log("Achievement: " + id);
	}
}

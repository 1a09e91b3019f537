// One row of the friends' weekly leaderboard (FacebookLeaderboards.data): a Facebook friend, or the player.
public class FBLeaderboardEntry
{
	public string id = string.Empty;		// Facebook id
	public string hashId = string.Empty;	// the score server's id: FacebookLeaderboards.myLameHash(id)
	public string name = string.Empty;
	/// <summary>
	/// Ending in "gif", this keeps the placeholder texture. The score server also sets installed on
	/// anyone with a score.
	/// </summary>
	public string picURL = "abc.gif";
	public int score = 0;					// best run this week
	public int allWeekScore = 0;			// all pixels painted this week
	public int tearClaimed = 0;				// global wall tiers claimed this week
	/// <summary>
	/// A row with no score and no install shows the challenge text instead of a number.
	/// </summary>
	public bool installed = false;
	public bool me = false;
}

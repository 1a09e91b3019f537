// One row of last week's final friends' leaderboard, shown in the "winner is" dialog.
public class FBLastWeekEntry
{
	public string id = string.Empty;		// the score server's id (FBLeaderboardEntry.hashId)
	public string name = string.Empty;
	/// <summary>
	/// A picture URL ending in "gif" is never downloaded, so this keeps the placeholder texture.
	/// </summary>
	public string imgUrl = "abc.gif";
	public int score = 0;
}

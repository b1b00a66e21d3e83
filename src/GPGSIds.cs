/// <summary>
/// Holds string constants naming achievements and two leaderboards, so callers can refer to each
/// entry by name rather than repeating literal strings. Because these are const fields, C# copies
/// each value into the code that uses it at compile time, so changing a value here takes effect in
/// other assemblies only once they are rebuilt. Entries are not grouped by kind, so the two
/// leaderboards sit among the achievements.
/// </summary>
public static class GPGSIds
{
	public const string achievement_500_pts = "ACHIEVEMENT_500_PTS_ID";
	public const string achievement_unlock_medium = "ACHIEVEMENT_UNLOCK_MEDIUM_ID";
	public const string achievement_unlock_hard = "ACHIEVEMENT_UNLOCK_HARD_ID";
	public const string achievement_5000_pts = "ACHIEVEMENT_5000_PTS_ID";
	public const string achievement_2000_pts = "ACHIEVEMENT_2000_PTS_ID";
	public const string achievement_3000_pts = "ACHIEVEMENT_3000_PTS_ID";
	public const string achievement_50_pts = "ACHIEVEMENT_50_PTS_ID";
	public const string achievement_hexa_bomb = "ACHIEVEMENT_HEXA_BOMB_ID";
	public const string achievement_hexa_bomb_3 = "ACHIEVEMENT_HEXA_BOMB_3_ID";
	public const string achievement_hexa_bomb_4 = "ACHIEVEMENT_HEXA_BOMB_4_ID";
	public const string achievement_1000_pts = "ACHIEVEMENT_1000_PTS_ID";
	public const string achievement_hexa_bomb_6 = "ACHIEVEMENT_HEXA_BOMB_6_ID";
	public const string achievement_1500_pts = "ACHIEVEMENT_1500_PTS_ID";
	public const string leaderboard_easy = "LEADERBOARD_EASY_ID";
	public const string achievement_100_pts = "ACHIEVEMENT_100_PTS_ID";
	public const string achievement_hexa_bomb_2 = "ACHIEVEMENT_HEXA_BOMB_2_ID";
	public const string leaderboard_hard = "LEADERBOARD_HARD_ID";
	public const string achievement_10000_pts = "ACHIEVEMENT_10000_PTS_ID";
	public const string achievement_250_pts = "ACHIEVEMENT_250_PTS_ID";
}

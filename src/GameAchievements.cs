namespace Stores
{
	/// <summary>
	/// Achievement ids that the code names rather than writing the number.
	/// </summary>
	public static class GameAchievements
	{
		public enum AchievementIDs {
			Combo_Hunter_Lesser = 7,
			Combo_Hunter_Greater = 8,
			Combo_Monster = 9,
			Combo_Godlike = 10
		}
	}
}

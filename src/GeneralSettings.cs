/// <summary>
/// The player's progress and the level being played, shared by every scene.
/// </summary>
public static class GeneralSettings
{
	public static int coins;
	public const int coinsForHint = 25;

	public static int currentWorld;
	public static int currentLevel;
	public static int world2CurrentLevel;

	public static int pointsSum;
	public static int world2PointsSum;

	// The game chosen for each level, 1 until one is chosen.
	public static int[] gameNumberInLevel = { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
	public static int[] world2GameNumberInLevel = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

	public static int[] starsWonInLevel = new int[9];
	public static int[] world2StarsWonInLevel = new int[10];
}

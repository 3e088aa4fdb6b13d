/// <summary>
/// The world 0 levels that GameControllerLevelTwo plays, and the games of each.
/// </summary>
public class Constants
{
	public enum LEVELS { LEVEL_ONE = 1, LEVEL_TWO = 2 }

	public enum LEVEL_ONE_GAMES { GAME_ONE = 1, GAME_TWO = 2, GAME_THREE = 3, GAME_FOUR = 4, GAME_FIVE = 5, GAME_SIX = 6 }

	public enum LEVEL_TWO_GAMES { GAME_ONE = 1 }
}

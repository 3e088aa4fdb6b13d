/// <summary>
/// Play state shared by the level scripts.
/// </summary>
public static class Variables
{
	public static bool startGame;
	public static bool pauseOn;
}

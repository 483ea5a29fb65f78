/// <summary>
/// The game's shared state, kept across scene loads: GameStarted (0 title, 1 playing, 2 game over, 3 level won), the
/// distance shown as Score, and the game ends counted toward the next ad.
/// </summary>
public static class Globals
{
	public static int GameStarted;
	public static int Score;
	public static int AdCounter;
}

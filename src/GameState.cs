/// <summary>
/// Lists the game's states: playing, paused, won, lost and tutorial.
/// </summary>
public enum GameState
{
	Play,
	Pause,
	Win,
	Lose,
	Tutorial
}

/// <summary>
/// Numbers game modes from 1, so the default value 0 names no mode.
/// </summary>
public enum GameMode
{
	Missions = 1,
	Survival
}

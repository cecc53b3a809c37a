/// <summary>
/// Lists bot states: idle, walking, running, death and attacking.
/// </summary>
public enum BotState
{
	Idle,
	Walk,
	Run,
	Death,
	Attack
}

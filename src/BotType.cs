/// <summary>
/// Separates bots by the medium they move in: ground, bird or fish.
/// </summary>
public enum BotType
{
	Ground,
	Bird,
	Fish
}

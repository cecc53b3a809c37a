/// <summary>
/// Ranks bot behaviour from Flee through Weak and Calm to Aggressive.
/// </summary>
public enum BotAggressiveness
{
	Flee,
	Weak,
	Calm,
	Aggressive
}

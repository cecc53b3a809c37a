/// <summary>
/// Numbers equipment slots from 1, head through steps, so 0 names no slot.
/// </summary>
public enum Slot
{
	head = 1,
	body,
	lags,
	hand,
	steps
}

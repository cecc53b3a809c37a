/// <summary>
/// Names the three attack animation kinds: slash, stab and shoot.
/// </summary>
public enum AnimationType
{
	Slash,
	Stab,
	Shoot
}

/*
 * Gives the user gender values an analytics profile can carry, defaulting to None.
 */
namespace Analytics
{
	public enum UserGender
	{
		None,
		Male,
		Female
	}
}

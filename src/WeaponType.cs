/// <summary>
/// Numbers weapon types from 1, Gun through FishingRod, so 0 names none.
/// </summary>
public enum WeaponType
{
	Gun = 1,
	Grenade,
	Melee,
	Bow,
	FishingRod
}

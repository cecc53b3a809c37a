/// <summary>
/// Classes items; Clothes is pinned at 100, well apart from the values 0 to 2.
/// </summary>
public enum ItemClass
{
	Weapon,
	Food,
	Others,
	Clothes = 100
}

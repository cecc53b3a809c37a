/// <summary>
/// Lists item use actions; NotSet is -1, so None is 0 and Wear is 7.
/// </summary>
public enum ItemUsingType
{
	NotSet = -1,
	None,
	Eat,
	Use,
	Equip,
	PlayPhrase,
	Loot,
	Poot,
	Wear
}

/// <summary>
/// Lists recipe lists from Main through Weapons, Foods and Chemistry to Buildings.
/// </summary>
public enum RecipeList
{
	Main,
	Weapons,
	Foods,
	Chemistry,
	Buildings
}

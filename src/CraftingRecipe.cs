/*
 * An asset naming a result item and the ingredients that make it.
 */
using UnityEngine;

public class CraftingRecipe : ScriptableObject
{
    public ItemType result;
    public CraftingIngredient[] ingredients;
}

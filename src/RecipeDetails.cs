/*
 * Shows, for each ingredient of the current recipe, how many the backpack holds against how many
 * are needed, one line each. A type missing from InventoryBackpack's dictionary counts as zero,
 * and when no recipe is set the text stays as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecipeDetails : MonoBehaviour
{
    public static RecipeDetails Instance;

    public CraftingRecipe recipe;
    public Text text;

    void Awake()
    {
        Instance = this;
    }

    // One line per ingredient: "<type> held/needed".
    public void UpdateCount()
    {
        if (recipe == null) return;
        string s = "";
        foreach (CraftingIngredient ingredient in recipe.ingredients)
        {
            int held = 0;
            if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(ingredient.type))
            {
                held = InventoryBackpack.Instance.itemsDictionary[ingredient.type].count;
            }
            if (s != "") s += "\n";
            s += ingredient.type + " " + held + "/" + ingredient.count;
        }
        text.text = s;
    }
}

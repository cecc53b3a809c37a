using UnityEngine;

public class RecipesWindow : MonoBehaviour
{
    public static RecipesWindow Instance;

    public CraftingRecipe[] recipes;
    // One button a recipe, at the same index.
    public GameObject[] buttons;

    void Awake()
    {
        Instance = this;
    }

    // Shows the button of each recipe whose ingredients the backpack holds.
    public void UpdateAvailability()
    {
        for (int i = 0; i < recipes.Length; i++)
        {
            bool available = true;
            foreach (CraftingIngredient ingredient in recipes[i].ingredients)
            {
                if (!InventoryBackpack.Instance.itemsDictionary.ContainsKey(ingredient.type) || InventoryBackpack.Instance.itemsDictionary[ingredient.type].count < ingredient.count)
                {
                    available = false;
                }
            }
            buttons[i].SetActive(available);
        }
    }
}

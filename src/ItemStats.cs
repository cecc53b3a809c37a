/*
 * Item data shared as a template; per-inventory copies also keep a count and their owning
 * inventory.
 */
using UnityEngine;

public class ItemStats : ScriptableObject
{
    public ItemType type;
    public string itemName;
    public Sprite inventoryItemSprite;
    public GameObject prefab;
    public int count;
    public Inventory parentInventory;
}

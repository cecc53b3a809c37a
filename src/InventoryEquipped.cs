using UnityEngine;
using System.Collections.Generic;

// Holds the one equipped item.
public class InventoryEquipped : Inventory
{
    public static InventoryEquipped Instance;

    void Awake()
    {
        Instance = this;
    }

    // Replaces what was equipped before.
    public override void AddItem(ItemStats stats)
    {
        foreach (ItemType type in new List<ItemType>(itemsDictionary.Keys))
        {
            RemoveItem(type, true);
        }
        base.AddItem(stats);
    }
}

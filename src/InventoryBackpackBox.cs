using UnityEngine;

// The backpack's mirror shown beside an open box.
public class InventoryBackpackBox : Inventory
{
    public static InventoryBackpackBox Instance;

    void Awake()
    {
        Instance = this;
    }

    public void GatherAllitem()
    {
        foreach (ItemStats stats in InventoryBackpack.Instance.itemsDictionary.Values)
        {
            UpdateItemCount(stats.type, stats.count);
        }
    }
}

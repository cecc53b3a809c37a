/*
 * The hot panel inventory, reached through the static Instance set in Awake.
 */
using UnityEngine;

public class InventoryHotPanel : Inventory
{
    public static InventoryHotPanel Instance;

    void Awake()
    {
        Instance = this;
    }
}

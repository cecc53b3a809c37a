/*
 * The backpack inventory, reached through the static Instance set in Awake.
 */
using UnityEngine;

public class InventoryBackpack : Inventory
{
    public static InventoryBackpack Instance;

    void Awake()
    {
        Instance = this;
    }
}

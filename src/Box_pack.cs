/*
 * Inventory of the opened box, reached through the static Instance set in Awake; the array
 * overload applies parallel type and count arrays pair by pair.
 */
using UnityEngine;

// The open box.
public class Box_pack : Inventory
{
    public static Box_pack Instance;

    public LootItem loot;
    public int MaxSize;
    public int CurrentSize;

    void Awake()
    {
        Instance = this;
    }

    public void UpdateItemCount(ItemType[] types, int[] counts)
    {
        for (int i = 0; i < types.Length; i++)
        {
            UpdateItemCount(types[i], counts[i]);
        }
    }
}

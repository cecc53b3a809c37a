/*
 * In Awake it publishes itself as Instance and turns its items list into a type-keyed lookup,
 * where later entries win; Inventory clones from that lookup. GetType parses a name into ItemType
 * and throws on unknown names.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemsSetup : MonoBehaviour
{
    public static ItemsSetup Instance;

    public List<ItemStats> items;
    public Dictionary<ItemType, ItemStats> itemsDictionary;

    void Awake()
    {
        Instance = this;
        itemsDictionary = new Dictionary<ItemType, ItemStats>();
        foreach (ItemStats item in items)
        {
            itemsDictionary[item.type] = item;
        }
    }

    public ItemType GetType(string name)
    {
        return (ItemType)System.Enum.Parse(typeof(ItemType), name);
    }
}

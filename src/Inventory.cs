using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Inventory : MonoBehaviour
{
    public GridLayoutGroup gridLayoutGroup;
    // Each entry is this inventory's own copy of the item's stats, holding its count.
    public Dictionary<ItemType, ItemStats> itemsDictionary = new Dictionary<ItemType, ItemStats>();
    private Dictionary<ItemType, Text> slots = new Dictionary<ItemType, Text>();

    // Sets the total of a type, adding the entry when it is new.
    public void UpdateItemCount(ItemType type, int count)
    {
        if (!itemsDictionary.ContainsKey(type))
        {
            ItemStats stats = Instantiate(ItemsSetup.Instance.itemsDictionary[type]);
            stats.parentInventory = this;
            stats.count = count;
            AddItem(stats);
            return;
        }
        itemsDictionary[type].count = count;
        UpdateSlot(type);
    }

    public virtual void AddItem(ItemStats stats)
    {
        itemsDictionary[stats.type] = stats;
        if (!slots.ContainsKey(stats.type))
        {
            GameObject go = new GameObject(stats.type.ToString());
            go.transform.parent = gridLayoutGroup.transform;
            slots[stats.type] = go.AddComponent<Text>();
        }
        UpdateSlot(stats.type);
    }

    // Takes one away (the entry stays at 0), or with all drops the entry and its slot.
    public void RemoveItem(ItemType type, bool all = false)
    {
        if (!itemsDictionary.ContainsKey(type)) return;
        if (all)
        {
            itemsDictionary.Remove(type);
            Destroy(slots[type].gameObject);
            slots.Remove(type);
            return;
        }
        itemsDictionary[type].count = Mathf.Max(0, itemsDictionary[type].count - 1);
        UpdateSlot(type);
    }

    private void UpdateSlot(ItemType type)
    {
        slots[type].text = itemsDictionary[type].itemName + " " + itemsDictionary[type].count;
    }
}

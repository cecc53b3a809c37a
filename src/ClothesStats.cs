/*
 * Item stats for wearables, with slot and bonuses read from items.csv.
 */
using UnityEngine;

public class ClothesStats : ItemStats
{
    public Slot slot;
    public float AddHealth;
    public float AddEnergy;
    public float AddWarm;
    public float WarmCoaf;
}

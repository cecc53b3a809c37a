/*
 * Item stats for food, with five amounts read from items.csv.
 */
using UnityEngine;

public class FoodStats : ItemStats
{
    public float healingAmount;
    public float energyAmount;
    public float fulnessAmount;
    public float oxygenAmount;
    public float waterAmount;
}

/*
 * Keeps the player's survival stats, inventory limits and a count of gathered items for each type.
 * ChangeStats and ChangeHealth add clamped amounts, and ChangeHealth calls the player controller's
 * Death once health reaches zero while the controller is active. UpdateStats drains food, water
 * and energy over time, but only in the Play state, and it turns empty food or water into a steady
 * loss of health.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    [Header("Inventory")]
    public int InventorySize;
    public int InventoryMaxSize = 20;
    public GameState gameState;
    // How many of each item type were gathered, indexed by (int)ItemType.
    public int[] counterGathered;

    [Header("Stats")]
    public float healthCurrent = 100f;
    public float healthMax = 100f;
    public float energyCurrent = 100f;
    public float energyMax = 100f;
    public float fulnessCurrent = 100f;
    public float fulnessMax = 100f;
    public float waterCurrent = 100f;
    public float waterMax = 100f;
    public float oxygenCurrent = 100f;
    public float oxygenMax = 100f;
    public float warmMax = 100f;
    public float warmCoaf = 1f;

    // Drain per second of play; health is lost only while food or water is empty.
    private const float fulnessDrain = 0.1f;
    private const float waterDrain = 0.15f;
    private const float energyDrain = 0.05f;
    private const float hungerDamage = 1f;

    void Awake()
    {
        int max = 0;
        foreach (ItemType t in System.Enum.GetValues(typeof(ItemType)))
        {
            max = Mathf.Max(max, (int)t);
        }
        // The array is sized from the largest enum value, not from the number of values, so values
        // that skip numbers still fall inside it. For example, values 0, 1 and 5 give an array of
        // 6.
        counterGathered = new int[max + 1];
    }

    public void ChangeStats(float healing, float energy, float fulness, float oxygen, float water)
    {
        energyCurrent = Mathf.Clamp(energyCurrent + energy, 0, energyMax);
        fulnessCurrent = Mathf.Clamp(fulnessCurrent + fulness, 0, fulnessMax);
        oxygenCurrent = Mathf.Clamp(oxygenCurrent + oxygen, 0, oxygenMax);
        waterCurrent = Mathf.Clamp(waterCurrent + water, 0, waterMax);
        ChangeHealth(healing);
    }

    public void ChangeMaxStats(float health, float energy, float warm, float warmCoaf)
    {
        // Only the maxima change here, and the current values are left as they are.
        healthMax += health;
        energyMax += energy;
        warmMax += warm;
        this.warmCoaf += warmCoaf;
    }

    public void ChangeHealth(float amount)
    {
        healthCurrent = Mathf.Clamp(healthCurrent + amount, 0, healthMax);
        if (healthCurrent <= 0 && GameController.Instance.playerController.isActive)
        {
            GameController.Instance.playerController.Death();
        }
    }

    // Called by GameController every FixedUpdate.
    public void UpdateStats()
    {
        if (gameState != GameState.Play) return;

        // At these rates a full 100 water empties in about 667 seconds of play, and a full 100
        // food empties in 1000 seconds.
        fulnessCurrent = Mathf.Clamp(fulnessCurrent - fulnessDrain * Time.deltaTime, 0, fulnessMax);
        waterCurrent = Mathf.Clamp(waterCurrent - waterDrain * Time.deltaTime, 0, waterMax);
        energyCurrent = Mathf.Clamp(energyCurrent - energyDrain * Time.deltaTime, 0, energyMax);

        if (fulnessCurrent <= 0 || waterCurrent <= 0)
        {
            // Health falls by 1 a second whether one of them is empty or both are, so 100 health
            // lasts about 100 seconds.
            ChangeHealth(-hungerDamage * Time.deltaTime);
        }
    }
}

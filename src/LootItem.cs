/*
 * Reports the player reaching and leaving a pickup or box. The player entering this object's
 * trigger calls GameController.ProcessLoot with this object's collider and true, and leaving the
 * trigger makes the same call with false.
 */
using UnityEngine;

public class LootItem : MonoBehaviour
{
    public ItemType type;
    public bool IsMoneyTresure;
    public int money;
    public bool doDestroyObject;
    public bool IsWater;
    public bool isFinite;

    [Header("Box")]
    public int MaxSize;
    public int CurrenSize;
    public CraftingIngredient[] whatToLoot;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameController.Instance.ProcessLoot(GetComponent<Collider>(), true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameController.Instance.ProcessLoot(GetComponent<Collider>(), false);
        }
    }
}

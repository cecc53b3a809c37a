/*
 * Holds one wear slot's image and item type; BuildGame creates five.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmoryItemSprite : MonoBehaviour
{
    public Image SlotImage;
    public ItemType Type;
}

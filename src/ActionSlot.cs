/*
 * Shows the assigned item's icon when the slot starts; the two trigger methods read the item's
 * damage or defence only when an item is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionSlot : MonoBehaviour
{
    public ItemData itemData;
    public Image itemImage;

    void Start()
    {
        if (itemData != null)
        {
            itemImage.sprite = itemData.itemIcon;
        }
    }

    public void TriggerAttack()
    {
        if (itemData != null)
        {
            int damageValue = itemData.damage; 
        }
    }

    public void TriggerDefense()
    {
        if (itemData != null)
        {
            int defenceValue = itemData.defence; 
        }
    }
}

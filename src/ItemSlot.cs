/*
 * Shows an item's icon in a UI slot. SetItemData stores the data and shows its sprite, or hides
 * the image when given null; ClearItem does the same as passing null, and also logs it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour
{
    [SerializeField] public Image itemIconImage;
    private ItemData itemData;

    public void SetItemData(ItemData newItemData)
    {
        itemData = newItemData;

        if (itemData != null)
        {
            itemIconImage.sprite = itemData.itemIcon;
            itemIconImage.enabled = true;
            Debug.Log("tried to do thing");
        }
        else
        {
            itemIconImage.sprite = null;
            itemIconImage.enabled = false;
        }
    }

    public void ClearItem()
    {
        itemData = null; // Clear the item data
        itemIconImage.sprite = null; // Clear the item icon
        itemIconImage.enabled = false; // Hide the item icon
        Debug.Log("cleared the Item");
    }
}

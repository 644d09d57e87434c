/*
 * Fills the item detail texts with the description, damage, defence, strong-against and
 * weak-against values of the item under the mouse. UI elements are checked first, and 3D objects
 * are checked only otherwise. When nothing with an InventoryItem is found, the texts keep showing
 * the last item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using System.Linq;

public class InfomationScript : MonoBehaviour
{
    public TMP_Text descUpdateText;
    public TMP_Text healthUpdateText;
    public TMP_Text damageUpdateText;
    public TMP_Text defenceUpdateText;
    public TMP_Text typeUpdateText;
    public TMP_Text weaknessUpdateText;
    public InventoryController inventoryController;

    void Update()
    {
        // While the pointer is over any UI element the 3D raycast is skipped, even if that element
        // carries no item.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            PointerEventData pointerData = new PointerEventData(EventSystem.current);
            pointerData.position = Input.mousePosition;
            List<RaycastResult> raycastResults = new List<RaycastResult>();
            // RaycastAll sorts its results front to back, so the break below keeps the topmost
            // item under the cursor.
            EventSystem.current.RaycastAll(pointerData, raycastResults);

            foreach (RaycastResult result in raycastResults)
            {
                InventoryItem inventoryItem = result.gameObject.GetComponent<InventoryItem>();
                if (inventoryItem != null)
                {
                    ItemData itemData = inventoryItem.itemData;
                    descUpdateText.text = "             " + itemData.description;
                    damageUpdateText.text = "       " + itemData.damage.ToString();
                    defenceUpdateText.text = "       " + itemData.defence.ToString();
                    typeUpdateText.text = "       " + GetAttributeListAsString(itemData.strongAgainst);
                    weaknessUpdateText.text = "       " + GetAttributeListAsString(itemData.weakAgainst);
                    break;
                }
            }
        }
        else
        {
            RaycastHit hit;
            // The ray runs from the main camera through the cursor and reports only the nearest
            // collider, so an item behind another object is not found.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                InventoryItem inventoryItem = hit.transform.GetComponent<InventoryItem>();

                    // Both the component and its itemData must be present, otherwise the texts
                    // stay as they were.
                    if (inventoryItem != null && inventoryItem.itemData != null)
                    {
                        ItemData itemData = inventoryItem.itemData;
                        descUpdateText.text = "               " + itemData.description;
                        damageUpdateText.text = "       " + itemData.damage.ToString();
                        defenceUpdateText.text = "       " + itemData.defence.ToString();
                        typeUpdateText.text = "       " + GetAttributeListAsString(itemData.strongAgainst);
                        weaknessUpdateText.text = "       " + GetAttributeListAsString(itemData.weakAgainst);
                
                    }

            }
        }
    }
    /// <summary>
    /// Returns "None" for a null or empty list. Otherwise it joins each entry's ToString with a
    /// comma and a space; for example, two entries that print as X and Y give "X, Y".
    /// </summary>
    private string GetAttributeListAsString(List<ItemAttribute> attributeList)
    {
        if (attributeList == null || attributeList.Count == 0)
        {
            return "None";
        }

        IEnumerable<string> attributeStrings = attributeList.Select(attribute => attribute.ToString());
        return string.Join(", ", attributeStrings);
    }
}

/*
 * Builds an item grid inside a slot, sized to the item it should hold. An enemy slot does this
 * once at Start from its fixed item. It then sets inventoryController.IdNumber before asking the
 * controller to place that item. A player slot reacts when the pointer enters while an item is
 * selected. It creates a grid if the slot has no children. If the existing grid is empty but sized
 * differently, it replaces that grid. Each new grid is sized in tiles, initialised, and centred
 * horizontally in the holder.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GridHolder : MonoBehaviour, IPointerEnterHandler
{
    public GameObject gridPrefab;
    public Transform gridHolder;

    public InventoryController inventoryController;
    public ItemGrid itemGrid;

    public bool enemyGrid = false;
    public int idNumber;

    public GameObject ItemPrefab;
    public ItemData enemyItemData;

    void Awake()
    {
        // This field keeps the component found here; the itemGrid locals in Start and
        // OnPointerEnter shadow it.
        itemGrid = gridHolder.GetComponent<ItemGrid>();
    }
    public void Start()
    {
        if (enemyGrid && inventoryController != null && enemyItemData != null)
        {
            int widthSlots = enemyItemData.width;
            int heightSlots = enemyItemData.height;

            GameObject gridObject = Instantiate(gridPrefab, gridHolder);
            ItemGrid itemGrid = gridObject.GetComponent<ItemGrid>();
            itemGrid.gridSizeWidth = widthSlots;
            itemGrid.gridSizeHeight = heightSlots;
            itemGrid.Init(widthSlots, heightSlots);

            RectTransform parentRectTransform = gridHolder.GetComponent<RectTransform>();
            // Centres the grid across the holder. For a 200-wide holder and two 32-wide tiles, x
            // is (200 - 64) / 2 = 68.
            float gridXPosition = (parentRectTransform.rect.width - (widthSlots * ItemGrid.tileSizeWidth)) / 2;
            float gridYPosition = (parentRectTransform.rect.height - ((heightSlots + 100) * ItemGrid.tileSizeHeight)) / 100;
            gridObject.transform.localPosition = new Vector3(gridXPosition, gridYPosition, 0);

            // Must be set before SpecificItemToGrid, which runs with the controller's current
            // IdNumber.
            inventoryController.IdNumber = idNumber;
            inventoryController.SpecificItemToGrid(itemGrid);
        }
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (inventoryController.selectedItem != null && enemyGrid == false)
        {
            ItemData itemData = inventoryController.selectedItem.itemData;
            int widthSlots = itemData.width;
            int heightSlots = itemData.height;

            if (transform.childCount == 0)
            {
                GameObject gridObject = Instantiate(gridPrefab, gridHolder);
                ItemGrid itemGrid = gridObject.GetComponent<ItemGrid>();
                itemGrid.gridSizeWidth = widthSlots;
                itemGrid.gridSizeHeight = heightSlots;
                itemGrid.Init(widthSlots, heightSlots);

                RectTransform parentRectTransform = gridHolder.GetComponent<RectTransform>();
                float gridXPosition = (parentRectTransform.rect.width - (widthSlots * ItemGrid.tileSizeWidth)) / 2;
                float gridYPosition = (parentRectTransform.rect.height - ((heightSlots + 100) * ItemGrid.tileSizeHeight)) / 100;
                gridObject.transform.localPosition = new Vector3(gridXPosition, gridYPosition, 0);
            }

            ItemGrid childItemGrid = gridHolder.GetComponentInChildren<ItemGrid>();
            // Only an empty grid is resized. A grid holding items keeps its size, even when the
            // selected item has a different footprint.
            if (transform.childCount > 0 && childItemGrid.hasItems == false)
            {

                if ((childItemGrid.gridSizeWidth != widthSlots) || (childItemGrid.gridSizeHeight != heightSlots))
                {
                    Destroy(childItemGrid.gameObject);

                    GameObject gridObject = Instantiate(gridPrefab, gridHolder);
                    ItemGrid itemGrid = gridObject.GetComponent<ItemGrid>();
                    itemGrid.gridSizeWidth = widthSlots;
                    itemGrid.gridSizeHeight = heightSlots;
                    itemGrid.Init(widthSlots, heightSlots);

                    RectTransform parentRectTransform = gridHolder.GetComponent<RectTransform>();
                    float gridXPosition = (parentRectTransform.rect.width - (widthSlots * ItemGrid.tileSizeWidth)) / 2;
                    float gridYPosition = (parentRectTransform.rect.height - ((heightSlots + 100) * ItemGrid.tileSizeHeight)) / 100;
                    gridObject.transform.localPosition = new Vector3(gridXPosition, gridYPosition, 0);
                }


            }
        }
    }
}

/*
 * Runs a grid inventory. Each frame it shows or hides the combat UI based on the active scene and
 * combatreload, and moves the carried item with the mouse. F destroys the carried item and R
 * rotates it. A left click picks up or places an item. selectedItem is the one carried item, and
 * every method shares it: the create methods set it, and the insert methods clear it before
 * placing into SelectedItemGrid. Highlighting and clicks need SelectedItemGrid to be set, because
 * Update returns early while it is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class InventoryController : MonoBehaviour
{
    #region Grid References

    /// <summary>
    /// Backing field for SelectedItemGrid; while it is null, Update hides the highlight and ignores
    /// clicks.
    /// </summary>
    [HideInInspector] private ItemGrid selectedItemGrid;

    /// <summary>
    /// Build index of the combat scene; Update compares the active scene's build index with it
    /// every frame to switch the combat UI.
    /// </summary>
    public int targetSceneIndex = 4;

    public ItemGrid SelectedItemGrid
    {
        get => selectedItemGrid;
        // Setting the grid also reparents the highlighter to it; InventoryHighlight.SetParent
        // ignores null, so clearing the grid leaves the highlighter where it was.
        set
        {
            selectedItemGrid = value;
            inventoryHighlight.SetParent(value);
        }
    }

    #endregion

    #region Inventory Data And Logic

    // Global inventory references
    private Image itemImage;
    /// <summary>
    /// The item that follows the mouse, or null when nothing is carried.
    /// </summary>
    public InventoryItem selectedItem;
    /// <summary>
    /// Out slot for ItemGrid.PlaceItem; when it comes back non-null after a successful placement,
    /// it becomes the carried item and this field is cleared.
    /// </summary>
    private InventoryItem overlapItem;
    /// <summary>
    /// RectTransform of the carried item, cached so ItemIconDrag can move it each frame; the
    /// create, pick-up and swap paths refresh it.
    /// </summary>
    private RectTransform rectTransform;

    /// <summary>
    /// Item pool for the create methods; CreateRandomItem picks a random index and the
    /// specific-item methods use IdNumber.
    /// </summary>
    [SerializeField] private List<ItemData> items;

    [SerializeField] private List<ItemData> enemyItems;

    // Prefab info
    [SerializeField] private GameObject itemPrefab;

    /// <summary>
    /// Parent for each newly created item object; the item is then made the last sibling so it
    /// draws above the others.
    /// </summary>
    [SerializeField] private Transform canvasTransform;

    // Scene update
    private InventoryHighlight inventoryHighlight;
    private InventoryItem itemToHighlight;
    /// <summary>
    /// Index into items for the specific-item methods; it must be from 0 to items.Count - 1, or the
    /// list access throws.
    /// </summary>
    public int IdNumber;
    /// <summary>
    /// Last tile the highlight was worked out for; HandleHighlight does nothing while the hovered
    /// tile stays the same.
    /// </summary>
    private Vector2 oldPosition;

    #endregion

    #region UI Data And Logic

    public GameObject inventoryUI;
    public GameObject combatHandler;
    public GameObject homeButton;
    public GameObject endRoundButton;
    public GameObject dialogue;
    /// <summary>
    /// Chooses between the two combat-scene layouts in Update: false turns the dialogue on, true
    /// turns the end-round button on instead.
    /// </summary>
    public bool combatreload;

    #endregion

    private void Awake()
    {
        // The highlight component must be on this same GameObject; the grid setter and Update use
        // it without a null check.
        inventoryHighlight = GetComponent<InventoryHighlight>();
    }

    private void Start()
    {
    }

    private void Update()
    {
  
        // Three cases: combat scene without reload, combat scene with reload, and any other scene.
        // Outside the combat scene all four UI objects are turned off, whatever combatreload is.
        if (SceneManager.GetActiveScene().buildIndex == targetSceneIndex && combatreload == false)
        {
            combatHandler.SetActive(true);
            homeButton.SetActive(true);
            dialogue.SetActive(true);
        }
        else if(combatreload == true)
            {
                if(SceneManager.GetActiveScene().buildIndex == targetSceneIndex)
                {
                    endRoundButton.SetActive(true);
                    combatHandler.SetActive(true);
                    homeButton.SetActive(true);
                }
                else
                {
                    combatHandler.SetActive(false);
                    homeButton.SetActive(false);
                    endRoundButton.SetActive(false);
                    dialogue.SetActive(false);
                }
            }
            else
        {
            combatHandler.SetActive(false);
            homeButton.SetActive(false);
            endRoundButton.SetActive(false);
            dialogue.SetActive(false);
        }
        
        // Runs before the grid check, so a carried item follows the mouse even when no grid is
        // selected.
        ItemIconDrag();

        // F and R act only on the carried item, and they work even while no grid is selected.
        if (Input.GetKeyDown(KeyCode.F))
        {
            DestroySelectedItem();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            RotateItem();
        }

        if (selectedItemGrid == null)
        {
            inventoryHighlight.Show(false);
            return;
        }

        HandleHighlight();

        // Once per press, however many frames the button is held.
        if (Input.GetMouseButtonDown(0))
        {
            LeftMouseButtonClick();
        }
    }

    private void RotateItem()
    {
        if (selectedItem == null)
        {
            return;
        }

        selectedItem.Rotate();
    }

    /// <summary>
    /// The function called for adding random items to the players inventory
    /// </summary>
    private void InsertRandomItem()
    {
        // CreateRandomItem leaves the new item in selectedItem; it is taken out and the hand
        // cleared first, so the insert leaves nothing carried whether it succeeds or not.
        CreateRandomItem();
        
        InventoryItem itemToInsert = selectedItem;
        selectedItem = null;

        InsertItem(itemToInsert);
    }

    /// <summary>
    /// An external function designed to insert a specific item into the player inventory
    /// </summary>
    public void InsertSpecificItem()
    {
        // Same hand-off as InsertRandomItem, but the item is items[IdNumber].
        SpecificItem();

        InventoryItem itemToInsert = selectedItem;
        selectedItem = null;

        InsertItem(itemToInsert);
    }

    /// <summary>
    /// The main inserting function
    /// </summary>
    private void InsertItem(InventoryItem itemToInsert)
    {
        // With no grid selected, the new item has nowhere to go and is destroyed.
        if (selectedItemGrid == null)
        {
            Destroy(itemToInsert.gameObject);
            return;
        }
        
        // FindSpaceForObject returns null when nothing fits. The item is placed only if the
        // position is also inside the grid size; else it is removed, as with no grid.
        Vector2Int? freeSpaceInGridPosition = selectedItemGrid.FindSpaceForObject(itemToInsert);

        if (freeSpaceInGridPosition != null &&
            freeSpaceInGridPosition.Value.x >= 0 &&
            freeSpaceInGridPosition.Value.y >= 0 &&
            freeSpaceInGridPosition.Value.x < selectedItemGrid.gridSizeWidth &&
            freeSpaceInGridPosition.Value.y < selectedItemGrid.gridSizeHeight)
        {
            selectedItemGrid.PlaceItem(itemToInsert, freeSpaceInGridPosition.Value.x, freeSpaceInGridPosition.Value.y);
        }
        else
        {
            Destroy(itemToInsert.gameObject);
        }
    }


    #region Item Highlight Mechanic

    private void HandleHighlight()
    {
        Vector2Int positionOnGrid = GetTileGridPosition();

        // Recomputes only when the hovered tile changes, so moving the mouse within one tile costs
        // nothing.
        if (oldPosition == positionOnGrid)
        {
            return;
        }

        oldPosition = positionOnGrid;

        if (selectedItem == null)
        {
            // With nothing carried, the highlighter takes the size of the item under the tile and
            // sits at that item's own grid position, not at the hovered tile.
            itemToHighlight = selectedItemGrid.GetItem(positionOnGrid.x, positionOnGrid.y);

            if (itemToHighlight != null)
            {
                inventoryHighlight.Show(true);
                inventoryHighlight.SetSize(itemToHighlight);
                inventoryHighlight.SetParent(selectedItemGrid);
                inventoryHighlight.SetPostion(selectedItemGrid, itemToHighlight);
            }
            else
            {
                inventoryHighlight.Show(false);
            }
        }
        else
        {
            // While carrying, the highlight previews the carried item's footprint at the hovered
            // tile, and shows only when that tile is inside the grid.
            if (selectedItemGrid != null &&
                positionOnGrid.x >= 0 &&
                positionOnGrid.y >= 0 &&
                positionOnGrid.x < selectedItemGrid.gridSizeWidth &&
                positionOnGrid.y < selectedItemGrid.gridSizeHeight)
            {
                inventoryHighlight.Show(true);
                inventoryHighlight.SetSize(selectedItem);
                inventoryHighlight.SetParent(selectedItemGrid);
                inventoryHighlight.SetPostion(selectedItemGrid, selectedItem, positionOnGrid.x, positionOnGrid.y);
            }
            else
            {
                inventoryHighlight.Show(false);
            }
        }
    }

    #endregion

    #region Item Functions

    /// <summary>
    /// Spawns an item from a random entry of items and makes it the carried item. Integer
    /// Random.Range excludes its max, so the index runs from 0 to Count - 1; an empty list makes
    /// the index access throw.
    /// </summary>
    public void CreateRandomItem()
    {
        InventoryItem inventoryItem = Instantiate(itemPrefab).GetComponent<InventoryItem>();
        selectedItem = inventoryItem;

        rectTransform = inventoryItem.GetComponent<RectTransform>();
        rectTransform.SetParent(canvasTransform);
        rectTransform.SetAsLastSibling();

        int selectedItemID = UnityEngine.Random.Range(0, items.Count);
        
        inventoryItem.Set(items[selectedItemID]);
    }

    /// <summary>
    /// Same as CreateRandomItem, but it always takes items[IdNumber].
    /// </summary>
    public void SpecificItem()
    {
        InventoryItem inventoryItem = Instantiate(itemPrefab).GetComponent<InventoryItem>();
        selectedItem = inventoryItem;

        rectTransform = inventoryItem.GetComponent<RectTransform>();
        rectTransform.SetParent(canvasTransform);
        rectTransform.SetAsLastSibling();

        inventoryItem.Set(items[IdNumber]);
    }

    /// <summary>
    /// Creates items[IdNumber] and puts it in the given grid at the first free space; if no space
    /// is found, the item stays carried.
    /// </summary>
    public void SpecificItemToGrid(ItemGrid grid)
    {
  
        InventoryItem inventoryItem = Instantiate(itemPrefab).GetComponent<InventoryItem>();
        selectedItem = inventoryItem;

        rectTransform = inventoryItem.GetComponent<RectTransform>();
        rectTransform.SetParent(canvasTransform);
        rectTransform.SetAsLastSibling();

        inventoryItem.Set(items[IdNumber]);

        PlaceItemInGrid(grid);
    }

    #endregion

    #region Item Placements

    /// <summary>
    /// Takes in player inputs and either picks up an item, or places an item
    /// </summary>
    private void LeftMouseButtonClick()
    {
        Vector2Int tileGridPosition = GetTileGridPosition();

        // An empty hand picks up and a full hand places.
        if (selectedItem == null)
        {
            PickUpItem(tileGridPosition);
        }
        else if (selectedItem != null)
        {
            PlaceItem(tileGridPosition);
        }
        else
        {
            PlaceItem(tileGridPosition);
        }
    }


    /// <summary>
    /// Returns the position on the grid based on the given vector 2 integer
    /// </summary>
    private Vector2Int GetTileGridPosition()
    {
        Vector2 position = Input.mousePosition;

        // The carried item is centred on the mouse, so the point is shifted left and up by half
        // the item's extra size to reach its top-left tile. For example, a 3-wide item gives (3 -
        // 1) * tileSizeWidth / 2, which is one tile width.
        if (selectedItem != null)
        {
            position.x -= ((selectedItem.WIDTH - 1) * ItemGrid.tileSizeWidth) / 2f;
            position.y += ((selectedItem.HEIGHT - 1) * ItemGrid.tileSizeHeight) / 2f;
        }

        // Needs selectedItemGrid to be non-null; Update checks this before HandleHighlight and
        // LeftMouseButtonClick call it.
        return selectedItemGrid.GetTileGridPosition(position);
    }

    /// <summary>
    /// Places selected item of object into local grid
    /// </summary>
    /// <param name="tileGridPosition"></param>
    private void PlaceItem(Vector2Int tileGridPosition)
    {
        // On failure the item stays carried. On success, any item it swapped with becomes the new
        // carried item, is brought to the front and lets raycasts through, as on pickup.
        if (selectedItemGrid.PlaceItem(selectedItem, tileGridPosition.x, tileGridPosition.y, ref overlapItem))
        {
            if (selectedItem != null)
            {
                // The placed item takes raycasts again, undoing the change made when it was picked
                // up.
                var image = selectedItem.GetComponent<Image>();
                if (image != null)
                {
                    image.raycastTarget = true;
                }
            }

            selectedItem = null;

            if (overlapItem != null)
            {
                selectedItem = overlapItem;
                overlapItem = null;
                rectTransform = selectedItem.GetComponent<RectTransform>();
                rectTransform.SetAsLastSibling();
                selectedItem.GetComponent<Image>().raycastTarget = false;
            }
        }
    }

    /// <summary>
    /// Picks up an item if it finds one on the mouse click coordinates
    /// </summary>
    /// <param name="tileGridPosition"></param>
    private void PickUpItem(Vector2Int tileGridPosition)
    {
        // Null when the tile is empty, which leaves nothing carried.
        selectedItem = selectedItemGrid.PickUpItem(tileGridPosition.x, tileGridPosition.y);

        if (selectedItem != null)
        {
            rectTransform = selectedItem.GetComponent<RectTransform>();
            // With raycasts off, the carried icon under the mouse no longer catches pointer events
            // meant for the UI beneath it.
            selectedItem.GetComponent<Image>().raycastTarget = false;
        }
    }

    #endregion

    #region Move Item Location

    private void ItemIconDrag()
    {
        if (selectedItem != null)
        {
            // Puts the carried icon's pivot on the mouse, using the RectTransform cached when the
            // item became carried.
            rectTransform.position = Input.mousePosition;
        }
    }

    /// <summary>
    /// Place item at the first spawnable location found on the grid
    /// </summary>
    public void PlaceItemInGrid(ItemGrid grid)
    {
        if (selectedItem != null)
        {
            // Unlike InsertItem, nothing is bounds-checked or destroyed here: a found space places
            // the item and empties the hand, and otherwise the item stays carried.
            Vector2Int? freeSpaceInGridPosition = grid.FindSpaceForObject(selectedItem);
            if (freeSpaceInGridPosition != null)
            {
                grid.PlaceItem(selectedItem, freeSpaceInGridPosition.Value.x, freeSpaceInGridPosition.Value.y);
                selectedItem = null;
            }
        }
    }

    #endregion


    #region Inventory UI Drawing

    public void DestroySelectedItem()
    {
        if (selectedItem != null)
        {
            // Deactivated first so it disappears at once; Destroy only takes effect after the
            // current Update.
            selectedItem.gameObject.SetActive(false);
            Destroy(selectedItem.gameObject);
            selectedItem = null;
        }
    }

    #endregion
}

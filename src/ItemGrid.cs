using UnityEngine;

/// <summary>
/// A grid of 32 px tiles in the UI. Its rect is pivoted at the top-left, so tiles count right and
/// down from there. Each slot records the item that covers that tile.
/// </summary>
public class ItemGrid : MonoBehaviour
{
    public const float tileSizeWidth = 32;
    public const float tileSizeHeight = 32;

    private InventoryItem[,] inventoryItemSlot;
    private RectTransform rectTransform;

    public int gridSizeWidth = 10;
    public int gridSizeHeight = 10;

    /// <summary>
    /// True while any tile is covered by an item.
    /// </summary>
    public bool hasItems
    {
        get
        {
            foreach (InventoryItem item in inventoryItemSlot)
            {
                if (item != null)
                {
                    return true;
                }
            }
            return false;
        }
    }

    private void Awake()
    {
        Init(gridSizeWidth, gridSizeHeight);
    }

    public void Init(int width, int height)
    {
        rectTransform = GetComponent<RectTransform>();
        inventoryItemSlot = new InventoryItem[width, height];
        rectTransform.sizeDelta = new Vector2(width * tileSizeWidth, height * tileSizeHeight);
    }

    /// <summary>
    /// The tile under a screen position. Screen y grows upward while rows count downward, so a
    /// point 40 px right of and 70 px below the top-left corner is tile (1, 2).
    /// </summary>
    public Vector2Int GetTileGridPosition(Vector2 mousePosition)
    {
        float positionOnGridX = mousePosition.x - rectTransform.position.x;
        float positionOnGridY = rectTransform.position.y - mousePosition.y;

        return new Vector2Int((int)System.Math.Floor(positionOnGridX / tileSizeWidth), (int)System.Math.Floor(positionOnGridY / tileSizeHeight));
    }

    /// <summary>
    /// Refuses a spot outside the grid or over two different items. Over one item, that item is
    /// taken out of the grid and handed back in overlapItem.
    /// </summary>
    public bool PlaceItem(InventoryItem inventoryItem, int posX, int posY, ref InventoryItem overlapItem)
    {
        if (BoundryCheck(posX, posY, inventoryItem.WIDTH, inventoryItem.HEIGHT) == false)
        {
            return false;
        }

        if (OverlapCheck(posX, posY, inventoryItem.WIDTH, inventoryItem.HEIGHT, ref overlapItem) == false)
        {
            overlapItem = null;
            return false;
        }

        if (overlapItem != null)
        {
            CleanGridReference(overlapItem);
        }

        PlaceItem(inventoryItem, posX, posY);
        return true;
    }

    /// <summary>
    /// Places without checks: the item becomes a child of the grid and covers its tiles.
    /// </summary>
    public void PlaceItem(InventoryItem inventoryItem, int posX, int posY)
    {
        RectTransform itemRectTransform = inventoryItem.GetComponent<RectTransform>();
        itemRectTransform.SetParent(rectTransform);

        for (int x = 0; x < inventoryItem.WIDTH; x++)
        {
            for (int y = 0; y < inventoryItem.HEIGHT; y++)
            {
                inventoryItemSlot[posX + x, posY + y] = inventoryItem;
            }
        }

        inventoryItem.onGridPositionX = posX;
        inventoryItem.onGridPositionY = posY;
        itemRectTransform.localPosition = CalculatePositionOnGrid(inventoryItem, posX, posY);
    }

    /// <summary>
    /// The centre of the item's tiles in the grid's local pixels, y pointing down. Example: a 2x1
    /// item at (1, 0) gives (64, -16).
    /// </summary>
    public Vector2 CalculatePositionOnGrid(InventoryItem inventoryItem, int posX, int posY)
    {
        Vector2 position = new Vector2();
        position.x = posX * tileSizeWidth + tileSizeWidth * inventoryItem.WIDTH / 2;
        position.y = -(posY * tileSizeHeight + tileSizeHeight * inventoryItem.HEIGHT / 2);
        return position;
    }

    public InventoryItem PickUpItem(int x, int y)
    {
        InventoryItem toReturn = GetItem(x, y);

        if (toReturn == null)
        {
            return null;
        }

        CleanGridReference(toReturn);
        return toReturn;
    }

    /// <summary>
    /// Returns null for an empty tile or one outside the grid.
    /// </summary>
    public InventoryItem GetItem(int x, int y)
    {
        if (BoundryCheck(x, y, 1, 1) == false)
        {
            return null;
        }

        return inventoryItemSlot[x, y];
    }

    /// <summary>
    /// The first spot, row by row from the top-left, where the item fits; null when none does.
    /// </summary>
    public Vector2Int? FindSpaceForObject(InventoryItem itemToInsert)
    {
        int width = inventoryItemSlot.GetLength(0) - itemToInsert.WIDTH + 1;
        int height = inventoryItemSlot.GetLength(1) - itemToInsert.HEIGHT + 1;

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                if (CheckAvailableSpace(x, y, itemToInsert.WIDTH, itemToInsert.HEIGHT))
                {
                    return new Vector2Int(x, y);
                }
            }
        }

        return null;
    }

    private void CleanGridReference(InventoryItem item)
    {
        for (int x = 0; x < item.WIDTH; x++)
        {
            for (int y = 0; y < item.HEIGHT; y++)
            {
                inventoryItemSlot[item.onGridPositionX + x, item.onGridPositionY + y] = null;
            }
        }
    }

    private bool OverlapCheck(int posX, int posY, int width, int height, ref InventoryItem overlapItem)
    {
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                InventoryItem slot = inventoryItemSlot[posX + x, posY + y];
                if (slot != null)
                {
                    if (overlapItem == null)
                    {
                        overlapItem = slot;
                    }
                    else if (overlapItem != slot)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    private bool CheckAvailableSpace(int posX, int posY, int width, int height)
    {
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                if (inventoryItemSlot[posX + x, posY + y] != null)
                {
                    return false;
                }
            }
        }
        return true;
    }

    private bool BoundryCheck(int posX, int posY, int width, int height)
    {
        return posX >= 0 && posY >= 0 &&
               posX + width <= inventoryItemSlot.GetLength(0) &&
               posY + height <= inventoryItemSlot.GetLength(1);
    }
}

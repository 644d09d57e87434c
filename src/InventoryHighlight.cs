using UnityEngine;

/// <summary>
/// One highlighter rect, re-parented into the hovered grid so its localPosition is relative to that
/// grid.
/// </summary>
public class InventoryHighlight : MonoBehaviour
{
    [SerializeField] private RectTransform highlighter;

    /// <summary>
    /// Turns the highlighted tile on and off
    /// </summary>
    /// <param name="b"></param>
    public void Show(bool b)
    {
        highlighter.gameObject.SetActive(b);
    }

    public void SetSize(InventoryItem targetItem)
    {
        Vector2 size = new Vector2();
        // Uses the grid's 32 px tiles, as the offset in InventoryController.GetTileGridPosition
        // does, so a 2x3 item gives 64x96.
        size.x = targetItem.WIDTH * ItemGrid.tileSizeWidth;
        size.y = targetItem.HEIGHT * ItemGrid.tileSizeHeight;
        highlighter.sizeDelta = size;
    }

    /// <summary>
    /// Sets the GUI position of the highlighter to the current item hovering over
    /// </summary>
    public void SetPostion(ItemGrid targetGrid, InventoryItem targetItem)
    {
        // Reads the item's stored grid position, so it only suits items already placed.
        Vector2 pos = targetGrid.CalculatePositionOnGrid(
            targetItem,
            targetItem.onGridPositionX,
            targetItem.onGridPositionY);

        highlighter.localPosition = pos;
    }

    /// <summary>
    /// Sets the target grid parent for the object
    /// </summary>
    /// <param name="targetGrid"></param>
    public void SetParent(ItemGrid targetGrid)
    {
        if (targetGrid == null) return;

        highlighter.SetParent(targetGrid.GetComponent<RectTransform>());
    }

    /// <summary>
    /// Sets the position of the highlighter based on the target grid x,y grid position
    /// </summary>
    /// <param name="targetGrid"></param>
    /// <param name="targetItem"></param>
    /// <param name="posX"></param>
    /// <param name="posY"></param>
    public void SetPostion(ItemGrid targetGrid, InventoryItem targetItem, int posX, int posY)
    {
        // Previews a carried item at any tile, not just the tile where it is stored.
        Vector2 pos = targetGrid.CalculatePositionOnGrid(
            targetItem,
            posX,
            posY);

        highlighter.localPosition = pos;
    }
}

using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]

public class ItemData : ScriptableObject
{
    public string description;
    public Sprite itemIcon;
    public ItemType itemType;

    #region Weapon and defence logic

    /// <summary>
    /// Gets item enum type for the player. Used for seperating player and enemy items
    /// </summary>
    public bool IsForPlayer()
    {
        return itemType == ItemType.Player;
    }

    /// <summary>
    /// Gets item enum type for the enemy. Used for seperating player and enemy items
    /// </summary>
    public bool IsForEnemy()
    {
        return itemType == ItemType.Enemy;
    }
    /// <summary>
    /// width and height are measured in grid tiles, and the UI multiplies them by 32 px.
    /// </summary>
    public int width = 1;
    public int height = 1;
    public int damage = 1;
    public int defence = 1;
    public List<ItemAttribute> weakAgainst = new List<ItemAttribute>();
    public List<ItemAttribute> strongAgainst = new List<ItemAttribute>();

    public float weight = 1f;

    #endregion
}

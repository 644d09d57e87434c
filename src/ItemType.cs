/// <summary>
/// Which side an item belongs to, read by ItemData.IsForPlayer and IsForEnemy.
/// </summary>
public enum ItemType
{
    Player,
    Enemy
}

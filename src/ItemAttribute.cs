/// <summary>
/// The lessons an item can be strong or weak against, shown by name in the item info.
/// </summary>
public enum ItemAttribute
{
    Math,
    PE,
    English
}

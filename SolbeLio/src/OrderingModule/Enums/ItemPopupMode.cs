namespace SolbeLio.OrderingModule.Enums;

/// <summary>
/// A mode for the menu item popup.
/// </summary>
public enum ItemPopupMode
{
    /// <summary>
    /// In this mode, the popup is used to add a new item to the order.
    /// </summary>
    New,
    
    /// <summary>
    /// In this mode, the popup is used to edit an item in the order.
    /// </summary>
    Edit
}

namespace SolbeLio.OrderingModule.Enums;

/// <summary>
/// Defined states for the order config popup.
/// </summary>
public enum OrderConfigState
{
    /// <summary>
    /// Steps of the order config popup.
    /// </summary>
    SelectLocation,
    
    ConfirmStore,
    
    DeliveryConfig,
    
    OrderTypeSelection,
    
    OrderTimeSelection,
    
    BringToTheTable
}

namespace SolbeLio.CoreModule.Enums;

/// <summary>
/// Top up wallet with gift card popup displayed states
/// </summary>
public enum TopUpWithGiftCardPopupState
{
    /// <summary>
    /// Enter Gift Details state
    /// </summary>
    EnterDetails = 0,

    /// <summary>
    /// Validate Gift Card state
    /// </summary>
    ValidateCard = 1
}

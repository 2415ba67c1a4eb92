using SolbeLio.CoreModule.Enums;

namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// Awaiting the call yields the user's GenericPopupResult for the popup type shown.
/// </summary>
public interface IGenericPopupService
{
    /// <summary>
    /// Shows <see cref="SolbeLioGenericPopup"/> based on provided <see cref="GenericPopupType"/>.
    /// </summary>
    /// <param name="popupType">Type of popup to show</param>
    Task<GenericPopupResult> ShowGenericPopupAsync(GenericPopupType popupType);
}

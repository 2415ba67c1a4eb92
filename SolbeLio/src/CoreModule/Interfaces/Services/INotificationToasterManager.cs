using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;

namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// Only state and title are required. A null description hides that line, and a null type falls
/// back to the platform default.
/// </summary>
public interface INotificationToasterManager
{
    /// <summary>
    /// Shows given toast message with title and description based on given <see cref="ToasterState"/>
    /// </summary>
    /// <param name="state">The state based on which the toaster will apply color and icon</param>
    /// <param name="messageTitle">The title of the message</param>
    /// <param name="messageDescription">The message description. If not provided, it will be hidden</param>
    /// <param name="type">If not set, default value is based on platform (Android - Shell, iOS - Popup)</param>
    Task ShowNotificationAsync(ToasterState state, string messageTitle, string? messageDescription = null, NotificationToasterType? type = default);
}

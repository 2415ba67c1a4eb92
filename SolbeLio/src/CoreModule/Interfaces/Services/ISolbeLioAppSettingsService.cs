using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// The same settings come either as an observable or as a task. forceRefresh bypasses cached data;
/// both forms raise ApiException on failed requests and OperationCanceledException on cancellation.
/// </summary>
public interface ISolbeLioAppSettingsService
{

    /// <summary>
    /// Observes the app settings that handles the app models.
    /// </summary>
    /// <param name="forceRefresh">Override the cached data and get a new response</param>
    /// <returns>The app settings fields required and implemented on the app</returns>
    /// <exception cref="ApiException">HTTP request failed or response indicates non-success status code.</exception>
    /// <exception cref="OperationCanceledException">The token has had cancellation requested.</exception>
    IObservable<SolbeLioLoyaltyAppModel> GetAppSettings(CancellationToken cancellationToken, bool forceRefresh = false);


    /// <summary>
    /// Get app settings that handles the app models.
    /// </summary>
    /// <param name="forceRefresh">Override the cached data and get a new response</param>
    /// <returns>The app settings fields required and implemented on the app</returns>
    /// <exception cref="ApiException">HTTP request failed or response indicates non-success status code.</exception>
    /// <exception cref="OperationCanceledException">The token has had cancellation requested.</exception>
    Task<SolbeLioLoyaltyAppModel> GetAppSettingsAsync(CancellationToken cancellationToken, bool forceRefresh = false);
}

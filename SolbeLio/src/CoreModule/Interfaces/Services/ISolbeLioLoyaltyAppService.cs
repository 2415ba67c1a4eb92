using ApiService.DTO.LoyaltyApp;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// Virtual brands and contact reasons each come as both an observable and a Task, where
/// forceRefresh overrides cached data. Introduction pages take no refresh flag.
/// AddContactFormEntryAsync reports the send outcome as a bool.
/// </summary>
public interface ISolbeLioLoyaltyAppService
{
    /// <summary>
    /// Gets Introduction pages from Loyalty App service
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>A collection of introduction pages</returns>
    Task<IReadOnlyCollection<SolbeLioIntroductionPage>> GetIntroductionPagesAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Observes the app virtual brands
    /// </summary>
    /// <param name="forceRefresh">Override the cached data and get a new response</param>
    IObservable<IReadOnlyCollection<SolbeLioVirtualBrand>> GetVirtualBrands(CancellationToken cancellationToken, bool forceRefresh = false);

    /// <summary>
    /// Gets the app virtual brands
    /// </summary>
    /// <param name="forceRefresh">Override the cached data and get a new response</param>
    Task<IReadOnlyCollection<SolbeLioVirtualBrand>> GetVirtualBrandsAsync(CancellationToken cancellationToken, bool forceRefresh = false);

    /// <summary>
    /// Observe app contact reasons
    /// </summary>
    /// <param name="forceRefresh">Override the cached data and get a new response</param>
    IObservable<IReadOnlyList<SolbeLioContactFormReasonModel>> ObserveContactReasons(CancellationToken cancellationToken, bool forceRefresh = false);

    /// <summary>
    /// Gets the app contact reasons
    /// </summary>
    /// <param name="forceRefresh">Override the cached data and get a new response</param>
    Task<IReadOnlyList<SolbeLioContactFormReasonModel>> GetContactReasonsAsync(CancellationToken cancellationToken, bool forceRefresh = false);

    /// <summary>
    /// Sends the clients complaint to the app dashboard
    /// </summary>
    /// <returns>True if the entry was successful sent; False otherwise</returns>
    Task<bool> AddContactFormEntryAsync(ContactFormEntryModel contactFormEntryModel);
}

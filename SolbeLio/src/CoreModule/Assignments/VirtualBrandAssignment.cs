/*
 * Loads the virtual brands from ILoyaltyAppService and holds them as a read-only collection of
 * SolbeLioVirtualBrand. Both public methods pass the service's virtual-brands request info to the
 * inherited RunWithObservable or RunAsync. ConvertPayloadToModelAsync wraps each
 * LoyaltyAppVirtualBrandModel in a SolbeLioVirtualBrand. With no ShouldCallApiAsync override,
 * requests depend only on the base class rules, not on login or features.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.DTO.LoyaltyApp;
using ApiService.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
namespace SolbeLio.CoreModule.Assignments;

public class VirtualBrandAssignment : ArgumentlessTransparentServiceAssignment<SolbeLioVirtualBrandsSubject, IReadOnlyCollection<SolbeLioVirtualBrand>, IEnumerable<LoyaltyAppVirtualBrandModel>>
{
    private readonly ILoyaltyAppService _loyaltyAppService;

    public VirtualBrandAssignment(
        SolbeLioVirtualBrandsSubject subject,
        IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        ILoyaltyAppService loyaltyAppService)
        : base(subject, Array.Empty<SolbeLioVirtualBrand>().ToReadOnlyList(), requestHandler, serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _loyaltyAppService = loyaltyAppService;
    }
    
    /// <summary>
    /// Observable form of GetVirtualBrandsAsync; forceRefresh is passed through unchanged.
    /// </summary>
    public IObservable<IReadOnlyCollection<SolbeLioVirtualBrand>> GetVirtualBrands(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return RunWithObservable(_loyaltyAppService.GetVirtualBrandsRequestInfo(), cancellationToken, forceRefresh: forceRefresh);
    }

    public async Task<IReadOnlyCollection<SolbeLioVirtualBrand>> GetVirtualBrandsAsync(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return await RunAsync(_loyaltyAppService.GetVirtualBrandsRequestInfo(), cancellationToken, forceRefresh: forceRefresh);
    }

    protected override ValueTask<IReadOnlyCollection<SolbeLioVirtualBrand>> ConvertPayloadToModelAsync(IEnumerable<LoyaltyAppVirtualBrandModel> payload, object argument,
        CancellationToken cancellationToken, bool forceRefresh)
    {
        // Each brand DTO becomes one SolbeLioVirtualBrand, so three DTOs give three brands.
        // _defaultValue is given to the extension as its fallback.
        var virtualBrands = payload.ToReadOnlyCollectionOrDefault(loyaltyAppVirtualBrandModel => new SolbeLioVirtualBrand(loyaltyAppVirtualBrandModel), _defaultValue);
        return new ValueTask<IReadOnlyCollection<SolbeLioVirtualBrand>>(virtualBrands);
    }
}

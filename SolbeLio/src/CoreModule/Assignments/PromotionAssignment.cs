/*
 * Loads the promotions whose status is Active through the loyalty app service and maps each one to
 * a SolbeLioPromotion. The observable and awaitable entry points build identical request info.
 * There is no ShouldCallApiAsync override, so whether a request is made follows base-class logic.
 * Only the Items of the paginated payload are read, and its paging metadata is ignored.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.DTO;
using ApiService.Core.Interfaces;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.Models;
using ApiService.DTO.LoyaltyApp;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using ApiService.Core.Assignments;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Agnostics.Abstractions.Extensions;
using BusinessLogic.Core.Extensions;

namespace SolbeLio.CoreModule.Assignments;

/// <summary>
/// Caches the active promotions as SolbeLioPromotion items. It starts from an empty read-only list,
/// so callers never get null.
/// </summary>
public class PromotionAssignment : ArgumentlessTransparentServiceAssignment<SolbeLioPromotionsSubject,
    IReadOnlyCollection<SolbeLioPromotion>, PaginatedList<LoyaltyAppPromotionModel>>
{
    private readonly ILoyaltyAppService _loyaltyAppService;

    public PromotionAssignment(
        SolbeLioPromotionsSubject subject,
        IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        ILoyaltyAppService loyaltyAppService) :
        base(
        subject,
        Enumerable.Empty<SolbeLioPromotion>().ToReadOnlyList(),
        requestHandler,
        serviceAssignmentSemaphoreProvider,
        logger,
        norratecInternetConnectionHelper)
    {
        _loyaltyAppService = loyaltyAppService;
    }

    public IObservable<IReadOnlyCollection<SolbeLioPromotion>> GetPromotions(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        // The filter is fixed to Active, so inactive promotions are never requested here.
        return RunWithObservable(_loyaltyAppService.GetPromotionsRequestInfo(LoyaltyAppContentStatusType.Active),
             cancellationToken,
             forceRefresh);
    }

    /// <summary>
    /// Returns the base's read-only collection typed as IEnumerable, so callers lose the Count
    /// property unless they cast.
    /// </summary>
    public async Task<IEnumerable<SolbeLioPromotion>> GetPromotionsAsync(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return await RunAsync(_loyaltyAppService.GetPromotionsRequestInfo(LoyaltyAppContentStatusType.Active),
            cancellationToken,
            forceRefresh);
    }

    protected override ValueTask<IReadOnlyCollection<SolbeLioPromotion>> ConvertPayloadToModelAsync(PaginatedList<LoyaltyAppPromotionModel> payload, object argument, CancellationToken cancellationToken, bool forceRefresh)
    {
        // A null payload or empty Items returns the default list instead of building an empty new
        // one.
        if (payload is null || payload.Items.IsNullOrEmpty())
        {
            return ValueTask.FromResult(_defaultValue);
        }

        // Produces one SolbeLioPromotion per item, in the original order.
        return ValueTask.FromResult((IReadOnlyCollection<SolbeLioPromotion>)payload.Items.Select(promotion => new SolbeLioPromotion(promotion)).ToReadOnlyList());
    }
}

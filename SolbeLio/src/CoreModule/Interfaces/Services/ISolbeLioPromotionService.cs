/*
 * Offers promotions as an observable stream of collections or as one awaited list, each with an
 * optional refresh flag.
 */
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.CoreModule.Interfaces.Services;

public interface ISolbeLioPromotionService
{
    IObservable<IReadOnlyCollection<SolbeLioPromotion>> GetPromotions(CancellationToken cancellationToken, bool forceRefresh = false);

    Task<IEnumerable<SolbeLioPromotion>> GetPromotionsAsync(CancellationToken cancellationToken, bool forceRefresh = false);
}

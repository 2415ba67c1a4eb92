/*
 * Hands promotion requests straight to PromotionAssignment, in an observable form and a task form.
 * Both pass the cancellation token and forceRefresh through unchanged and add no caching,
 * filtering or error handling of their own.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ReactiveUI;
using SolbeLio.CoreModule.Assignments;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.CoreModule.Services
{
	public class SolbeLioPromotionService : ISolbeLioPromotionService
	{
		private readonly PromotionAssignment _promotionAssignment;

		public SolbeLioPromotionService(PromotionAssignment promotionAssignment)
		{
			_promotionAssignment = promotionAssignment;
		}
		
		public IObservable<IReadOnlyCollection<SolbeLioPromotion>> GetPromotions(CancellationToken cancellationToken, bool forceRefresh = false)
		{
			return _promotionAssignment.GetPromotions(cancellationToken, forceRefresh);
		}

		public async Task<IEnumerable<SolbeLioPromotion>> GetPromotionsAsync(CancellationToken cancellationToken, bool forceRefresh = false)
		{
			return await _promotionAssignment.GetPromotionsAsync(cancellationToken, forceRefresh);
		}
	}
}

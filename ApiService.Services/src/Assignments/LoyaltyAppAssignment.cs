/*
 * Retrieves the loyalty app model with a request that the loyalty app service builds, in three
 * forms: an awaited value, an observable, or a wait that ends at the first non-null value. Each
 * call builds a new request and passes the caller's forceRefresh flag to the base class, and that
 * flag defaults to false.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.DTO.LoyaltyApp;
using ApiService.Interfaces;
using ApiService.Services.Subjects;
using ApiService.Common.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Extensions;

namespace ApiService.Services.Assignments
{
    public class LoyaltyAppAssignment : ArgumentlessTransparentServiceAssignment<LoyaltyAppSubject, LoyaltyAppModel>, ILoyaltyAppAssignment
    {
        private readonly ILoyaltyAppService _loyaltyAppService;

        public LoyaltyAppAssignment(
            LoyaltyAppSubject subject,
            IRequestHandler requestHandler,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
            IMitarelLogger logger,
            IMitarelInternetConnectionHelper mitarelInternetConnectionHelper,
            ILoyaltyAppService loyaltyAppService)
            : base(subject, defaultValue: default, requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper)
        {
            _loyaltyAppService = loyaltyAppService;
        }

        public async Task<LoyaltyAppModel> GetLoyaltyAppAsync(CancellationToken cancellationToken, bool forceRefresh = false)
        {
            return await RunAsync(_loyaltyAppService.GetLoyaltyAppRequestInfo(), cancellationToken, forceRefresh);
        }

        public IObservable<LoyaltyAppModel> GetLoyaltyAppObservable(CancellationToken cancellationToken, bool forceRefresh = false)
        {
            return RunWithObservable(_loyaltyAppService.GetLoyaltyAppRequestInfo(), cancellationToken, forceRefresh);
        }

        public async Task<LoyaltyAppModel> WaitForLoyaltyAppAsync(CancellationToken cancellationToken, bool forceRefresh = false)
        {
            // FirstAsync with this predicate skips null values and completes on the first real
            // model. If the sequence ends without one, Rx signals an InvalidOperationException.
            // The same token is given to ToTaskAsync, so the wait is tied to the caller's
            // cancellation.
            return await GetLoyaltyAppObservable(cancellationToken, forceRefresh)
                .FirstAsync(loyaltyApp => loyaltyApp != null)
                .ToTaskAsync(cancellationToken);
        }
    }
}

/*
 * Serves loyalty app settings from a shared subject: it asks the loyalty app assignment to load or
 * refresh them, then returns the subject or its current value. Neither method returns what the
 * assignment call produces; both read SolbeLioAppSettingsSubject.
 */
using System.Reactive.Linq;
using System.Threading;
using ApiService.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;

namespace SolbeLio.CoreModule.Services
{
    public class SolbeLioAppSettingsService : ISolbeLioAppSettingsService
    {
        private readonly ILoyaltyAppAssignment _loyaltyAppAssignment;
        private readonly SolbeLioAppSettingsSubject _solbeLioAppSettingsSubject;

        public SolbeLioAppSettingsService(
            ILoyaltyAppAssignment loyaltyAppAssignment,
            SolbeLioAppSettingsSubject solbeLioAppSettingsSubject)
        {
            _loyaltyAppAssignment = loyaltyAppAssignment;
            _solbeLioAppSettingsSubject = solbeLioAppSettingsSubject;
        }

        public IObservable<SolbeLioLoyaltyAppModel> GetAppSettings(CancellationToken cancellationToken, bool forceRefresh = false)
        {
            // Subscribing starts the load; the using declaration disposes the subscription when
            // the method returns, and callers receive the subject rather than this observable.
            using var _ = _loyaltyAppAssignment.GetLoyaltyAppObservable(cancellationToken, forceRefresh).Subscribe();

            return _solbeLioAppSettingsSubject;
        }

        public async Task<SolbeLioLoyaltyAppModel> GetAppSettingsAsync(CancellationToken cancellationToken, bool forceRefresh = false)
        {
            // The awaited result is discarded and Value is read only afterwards; reading it before
            // the await would give whatever the subject held at that moment.
            await _loyaltyAppAssignment.GetLoyaltyAppAsync(cancellationToken, forceRefresh);

            return _solbeLioAppSettingsSubject.Value;
        }
    }
}

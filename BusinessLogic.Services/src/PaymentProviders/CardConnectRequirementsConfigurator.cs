/*
 * Publishes the CardConnect payment requirements each time the loyalty app observable emits an
 * app. The AVS flag comes from the app's default CardConnect settings, and the second flag is
 * always true. Configure subscribes, and the subscription is kept in a CompositeDisposable so that
 * Dispose ends it.
 */
using ApiService.Interfaces;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Services.Subjects;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using System;
using System.Reactive.Disposables;
using System.Threading;

namespace BusinessLogic.Services.PaymentProviders
{
    public sealed class CardConnectRequirementsConfigurator : IConfigurator, IDisposable
    {
        private readonly CompositeDisposable _disposable;
        private readonly PaymentProviderRequirementsSubject _paymentProviderRequirementsSubject;
        private readonly ILoyaltyAppAssignment _loyaltyAppAssignment;
        private bool _isDisposed;

        /// <summary>
        /// Never assigned, so it keeps the default value of ConfigurationPriority.
        /// </summary>
        public ConfigurationPriority Priority { get; }

        public CardConnectRequirementsConfigurator(PaymentProviderRequirementsSubject paymentProviderRequirementsSubject, ILoyaltyAppAssignment loyaltyAppAssignment)
        {
            _paymentProviderRequirementsSubject = paymentProviderRequirementsSubject;
            _loyaltyAppAssignment = loyaltyAppAssignment;
            _disposable = new CompositeDisposable();
        }

        public void Configure()
        {
            // Each call to Configure adds another subscription, so calling it twice publishes the
            // requirements twice for every emission.
            var loyaltyAppObservableObserver = _loyaltyAppAssignment.GetLoyaltyAppObservable(CancellationToken.None).Subscribe(loyaltyApp =>
            {
                _paymentProviderRequirementsSubject.OnNext(new PaymentProviderRequirements(
                    loyaltyApp?.AppSettings?.DefaultCardConnectSettings?.IsAvsEnabled ?? false,
                    true));
            });

            _disposable.Add(loyaltyAppObservableObserver);
        }

        private void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls harmless; the composite is disposed only once.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                _disposable.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}

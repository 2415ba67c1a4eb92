/*
 * Publishes CardConnect requirements each time the loyalty app stream emits. Configure subscribes
 * to that stream and pushes a PaymentProviderRequirements into the shared subject. The AVS flag is
 * taken from the app's default CardConnect settings. The subscription is held in a composite
 * disposable that Dispose releases.
 */
using System.Reactive.Disposables;
using ApiService.Interfaces;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Services.Subjects;
using MITAREL.DependencyInjection.Abstractions.Enums;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace BusinessLogic.Services.PaymentProviders.CardConnect;

public sealed class CardConnectRequirementsConfigurator : IConfigurator, IDisposable
{
  /// <inheritdoc />
  public ConfigurationPriority Priority { get; }

  private readonly CompositeDisposable _disposable;
  private readonly PaymentProviderRequirementsSubject _paymentProviderRequirementsSubject;
  private readonly ILoyaltyAppAssignment _loyaltyAppAssignment;
  private bool _isDisposed;

  public CardConnectRequirementsConfigurator(PaymentProviderRequirementsSubject paymentProviderRequirementsSubject, ILoyaltyAppAssignment loyaltyAppAssignment)
  {
    _paymentProviderRequirementsSubject = paymentProviderRequirementsSubject;
    _loyaltyAppAssignment = loyaltyAppAssignment;
    _disposable = new CompositeDisposable();
  }

  /// <inheritdoc />
  public void Configure()
  {
    var subscription = _loyaltyAppAssignment
      .GetLoyaltyAppObservable(CancellationToken.None)
      .Subscribe(loyaltyApp => { _paymentProviderRequirementsSubject.OnNext(new PaymentProviderRequirements(loyaltyApp?.AppSettings?.DefaultCardConnectSettings?.IsAvsEnabled ?? false, true)); });

    _disposable.Add(subscription);
  }

  private void Dispose(bool disposing)
  {
    // Calls after the first do nothing, so the composite disposable is disposed only once.
    if (_isDisposed)
      return;

    if (disposing)
    {
      _disposable.Dispose();
    }

    _isDisposed = true;
  }

  public void Dispose()
  {
    Dispose(true);
  }
}

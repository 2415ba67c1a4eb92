/*
 * The constructor's subscription is kept in a CompositeDisposable and released on dispose, so the
 * source stops pushing into this subject.
 */
using System;
using ApiService.Services.Subjects;
using System.Reactive.Disposables;
using SolbeLio.CoreModule.Models;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.CoreModule.Subjects;

/// <summary>
/// Mirrors LoyaltyAppSubject as a SolbeLioLoyaltyAppModel, passing null through when the source
/// is null.
/// </summary>
public sealed class SolbeLioAppSettingsSubject : MitarelBehaviorSubject<SolbeLioLoyaltyAppModel?>
{
    private readonly CompositeDisposable _disposable;

    private bool _isDisposed;

    public SolbeLioAppSettingsSubject(LoyaltyAppSubject loyaltyAppSubject)
        : base(null)
    {
        _disposable = new CompositeDisposable();

        loyaltyAppSubject.Subscribe(loyaltyApp =>
        {
            // A new wrapper model is created for each non-null source value.
            OnNext(loyaltyApp is null ? null : new SolbeLioLoyaltyAppModel(loyaltyApp));
        }).DisposeWith(_disposable);
    }

    protected override void Dispose(bool isDisposing)
    {
        // The flag makes repeated Dispose calls release the subscription once; base.Dispose still
        // runs on every call.
        if (!_isDisposed)
        {
            if (isDisposing)
            {
                _disposable.Dispose();
            }

            _isDisposed = true;
        }

        base.Dispose(isDisposing);
    }
}

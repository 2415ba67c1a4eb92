/*
 * Keeps AddressLabel in step with a NearbyAddressComponentViewModel. Each time the binding context
 * becomes such a view model, the component subscribes to changes of its AddressModel and
 * IsGeolocationEnabled properties and rewrites the label whenever either one changes. With
 * geolocation off, the label shows an enable-location prompt; otherwise it shows the address
 * formatted by country. One subscription is kept in a field: it is replaced on each new view model
 * and released by Dispose.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls;
using System;
using System.Reactive.Linq;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Helpers;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.ViewModels.ComponentViewModels;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.OrderingModule.Components;

public partial class NearbyAddressComponent : ContentView, IDisposable
{
    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<NearbyAddressComponent, System.Windows.Input.ICommand>(
        view => view.Command,
        defaultBindingMode: BindingMode.OneWay);

    private bool _isDisposed;
    private IDisposable _disposable;

    /// <summary>
    /// Null when BindingContext is of any other type.
    /// </summary>
    public NearbyAddressComponentViewModel ViewModel => BindingContext as NearbyAddressComponentViewModel;

    public System.Windows.Input.ICommand Command { get => (System.Windows.Input.ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

    public NearbyAddressComponent()
    {
        InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (ViewModel is not null)
        {
            SubscribeToObservables();
        }
    }

    private void SubscribeToObservables()
    {
        // Drops the previous subscription so that a second view model doesn't leave two
        // subscriptions writing to the label.
        _disposable?.Dispose();

        _disposable = ViewModel.GetPropertyChangedObservable(nameof(ViewModel.AddressModel))
            .Merge(ViewModel.GetPropertyChangedObservable(nameof(ViewModel.IsGeolocationEnabled)))
            .Select(_ => (ViewModel.AddressModel, ViewModel.IsGeolocationEnabled))
            .Subscribe(tuple => MitarelCoreStatics.AsyncHelper.FireAndForget(() => OnAddressModelChanged(tuple.AddressModel, tuple.IsGeolocationEnabled)));
    }

    private void OnAddressModelChanged(AddressDesignModel addressModel, bool isGeolocationEnabled)
    {
        if (!isGeolocationEnabled)
        {
            AddressLabel.Text = TextResources.NearbyDeliveryAddressComponentEnableLocationText;
            return;
        }

        // A missing AddressModel or Address passes nulls to the formatter rather than throwing.
        AddressLabel.Text = DeliveryHelper.FormatAddressByCountry(
            addressModel?.Address?.Country,
            addressModel?.Address?.Building,
            addressModel?.Address?.Unit,
            addressModel?.Address?.Street,
            addressModel?.Address?.City);
    }

    private void Dispose(bool disposing)
    {
        // Repeated Dispose calls become no-ops once the flag is set.
        if (!_isDisposed)
        {
            if (disposing)
            {
                _disposable?.Dispose();
            }
            _isDisposed = true;
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }
}

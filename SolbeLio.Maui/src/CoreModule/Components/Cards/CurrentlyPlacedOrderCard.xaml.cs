/*
 * A reusable card view that shows a placed order and exposes bindable commands for details,
 * delivery tracking and arrival. Two properties drive logic: setting the order or the force-hide
 * flag recomputes whether the progress bar is shown. The commands and the details parameter are
 * only stored here, for the layout's bindings to use.
 */
#nullable enable
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using NORRATEC.Maui;
using NORRATEC.Mvvm.Maui.Extensions;
using StrongInject;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using System.Windows.Input;
using ApiService.DTO.OnlineOrder.MessageOnArrival;
using SolbeLio.CoreModule.Models;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.CoreModule.Components.Cards;

public partial class CurrentlyPlacedOrderCard : ContentView
{
    /// <summary>
    /// Binds one-way by default. Each change reruns the progress-bar visibility check, so the bar
    /// follows the newly bound order.
    /// </summary>
    public static readonly BindableProperty CurrentlyPlacedOrderProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderCard, CurrentlyPlacedOrder?>(
        view => view.CurrentlyPlacedOrder,
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        propertyChanged: (tuple) =>
        {
            tuple.Item1.OnCurrentlyPlacedOrderChanged();
        });

    public CurrentlyPlacedOrder? CurrentlyPlacedOrder
    {
        get => (CurrentlyPlacedOrder?)GetValue(CurrentlyPlacedOrderProperty);
        set => SetValue(CurrentlyPlacedOrderProperty, value);
    }

    /// <summary>
    /// Like the other command properties, this is only held here; the code-behind never executes
    /// it.
    /// </summary>
    public static readonly BindableProperty DetailsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderCard, ICommand?>(
        view => view.DetailsCommand,
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay);

    public ICommand? DetailsCommand
    {
        get => (ICommand?)GetValue(DetailsCommandProperty);
        set => SetValue(DetailsCommandProperty, value);
    }

    public static readonly BindableProperty DetailsCommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderCard, object?>(
        view => view.DetailsCommandParameter,
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay);

    public object? DetailsCommandParameter
    {
        get => GetValue(DetailsCommandParameterProperty);
        set => SetValue(DetailsCommandParameterProperty, value);
    }

    public static readonly BindableProperty TrackDeliveryCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderCard, ICommand?>(
        view => view.TrackDeliveryCommand,
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay);

    public ICommand? TrackDeliveryCommand
    {
        get => (ICommand?)GetValue(TrackDeliveryCommandProperty);
        set => SetValue(TrackDeliveryCommandProperty, value);
    }

    /// <summary>
    /// Uses the same change handler as the order property, so toggling either one re-evaluates the
    /// bar.
    /// </summary>
    public static readonly BindableProperty ForceHideProgressBarProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderCard, bool>(
        view => view.ForceHideProgressBar,
        defaultValue: false,
        defaultBindingMode: BindingMode.OneWay,
        propertyChanged: (tuple) =>
        {
            tuple.Item1.OnCurrentlyPlacedOrderChanged();
        });

    public bool ForceHideProgressBar
    {
        get => (bool)GetValue(ForceHideProgressBarProperty);
        set => SetValue(ForceHideProgressBarProperty, value);
    }

    public static readonly BindableProperty ArrivalCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderCard, ICommand?>(
        view => view.ArrivalCommand,
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay);

    public ICommand? ArrivalCommand
    {
        get => (ICommand?)GetValue(ArrivalCommandProperty);
        set => SetValue(ArrivalCommandProperty, value);
    }

    public CurrentlyPlacedOrderCard()
    {
        // Builds the named elements from the layout, including ProgressBar, which the change
        // handler later writes to.
        InitializeComponent();
    }


    /// <summary>
    /// The bar is hidden when forced, or when the pickup date is after today. Only calendar dates
    /// are compared, so a pickup date of tomorrow hides the bar and one of today shows it. A null
    /// order or a null pickup date makes the lifted comparison false, which leaves the bar visible
    /// unless it is forced hidden.
    /// </summary>
    private void OnCurrentlyPlacedOrderChanged()
    {
        ProgressBar.IsVisible = !ForceHideProgressBar && !(CurrentlyPlacedOrder?.DesiredPickupDate?.Date > DateTime.Today.Date);
    }
}

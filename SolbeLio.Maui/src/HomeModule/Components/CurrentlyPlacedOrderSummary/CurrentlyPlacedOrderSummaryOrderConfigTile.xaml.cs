/*
 * A reusable tile that shows the order type and destination of a currently placed order and holds
 * two commands for the host to bind. Setting the order property triggers the change handler, which
 * rebuilds the order type label. The two command properties have no change callback and only store
 * what is bound to them.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Models;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using SolbeLio.CoreModule.Resources;
using NORRATEC.Mvvm.Maui.Extensions;
using ApiService.DTO.Enums;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;

public partial class CurrentlyPlacedOrderSummaryOrderConfigTile : ContentView
{
    /// <summary>
    /// The change callback receives a tuple whose first item is this tile, so every new order value
    /// re-runs the label update.
    /// </summary>
    public static readonly BindableProperty CurrentlyPlacedOrderProperty =
        BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryOrderConfigTile, CurrentlyPlacedOrder>(
            view => view.CurrentlyPlacedOrder,
            propertyChanged: tuple => tuple.Item1.OnCurrentlyPlacedOrderPropertyChanged()
        );

    public CurrentlyPlacedOrder? CurrentlyPlacedOrder
    {
        get => (CurrentlyPlacedOrder?)GetValue(CurrentlyPlacedOrderProperty);
        set => SetValue(CurrentlyPlacedOrderProperty, value);
    }

    public static readonly BindableProperty GetDirectionsCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryOrderConfigTile, ICommand>(
            view => view.GetDirectionsCommand
        );

    public ICommand? GetDirectionsCommand
    {
        get => (ICommand?)GetValue(GetDirectionsCommandProperty);
        set => SetValue(GetDirectionsCommandProperty, value);
    }

    public static readonly BindableProperty TrackDeliveryCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryOrderConfigTile, ICommand>(
            view => view.TrackDeliveryCommand
        );

    public ICommand? TrackDeliveryCommand
    {
        get => (ICommand?)GetValue(TrackDeliveryCommandProperty);
        set => SetValue(TrackDeliveryCommandProperty, value);
    }

    public CurrentlyPlacedOrderSummaryOrderConfigTile()
    {
        InitializeComponent();
    }

    /// <summary>
    /// A null order returns early and leaves whatever label text was set before unchanged.
    /// </summary>
    private void OnCurrentlyPlacedOrderPropertyChanged()
    {
        if (CurrentlyPlacedOrder is null)
            return;

        // Delivery orders show the deliver-to prefix followed by the short address.
        if (CurrentlyPlacedOrder.IsDeliveryOrder)
        {
            OrderTypeLabel.Text =
                TextResources.CurrentlyPlacedOrderDeliverToText + CurrentlyPlacedOrder.ShortDeliveryAddress;
        }
        else
        {
            // A non-delivery order that has a seat position uses the checkout delivery description
            // text instead of its order type description.
            var orderTypeText = CurrentlyPlacedOrder.SelectedSeatPosition is not null
                ? TextResources.CheckoutPopupDeliveryOrderDescriptionText
                : CurrentlyPlacedOrder.OrderType.Description;

            // The parts are joined with no separators, so any spacing must come from the resource
            // strings.
            OrderTypeLabel.Text = orderTypeText + TextResources.CurrentlyPlacedOrderAtLocationText +
                                  CurrentlyPlacedOrder.Location.FriendlyName;
        }
    }
}

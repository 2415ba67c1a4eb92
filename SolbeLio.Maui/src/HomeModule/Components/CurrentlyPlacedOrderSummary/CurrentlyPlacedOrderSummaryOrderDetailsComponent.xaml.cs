/*
 * A content view that shows the details of a placed order and sets its pickup-time label from the
 * bound order. Its bindable properties take the order, several commands, an inner padding and a
 * member balance model from the parent page. Only a change of CurrentlyPlacedOrder runs code here:
 * the callback rebuilds the label text each time a new order object is assigned. The other
 * properties only store their values.
 */
using System.Windows.Input;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Toolbox;
using NORRATEC.Mvvm.Maui.Extensions;
using MITAREL.Agnostics.Abstractions.Helpers;
using static NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions;

namespace SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;

public partial class CurrentlyPlacedOrderSummaryOrderDetailsComponent : ContentView
{
    public CurrentlyPlacedOrderSummaryOrderDetailsComponent()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Picks one of three label texts by order type and formats it with the pickup date or the
    /// minutes left. Runs on every assignment of CurrentlyPlacedOrder, including the first.
    /// </summary>
    private void OnCurrentlyPlacedOrderChanged()
    {
        // With no order or no online order the label keeps whatever text it already had; it is
        // neither cleared nor reset.
        if (CurrentlyPlacedOrder?.OnlineOrder is null)
            return;

        // A pickup date after today counts as a later day; DesiredPickupDate is compared against
        // the start of tomorrow, so a later time today still counts as the same day.
        bool isOrderForNextDays = DateTimeProvider.Today.Date.AddDays(1) <= CurrentlyPlacedOrder.DesiredPickupDate;
        // Cases are checked top to bottom, so an order with both a table number and a seat
        // position gets the dine-in text. Dine-in ignores the date and shows
        // TimeLeftUntilPickup.TotalMinutes, a double that can have a fraction. For example, 12.5
        // minutes is passed as 12.5.
        PickUpTimeLabel.Text = CurrentlyPlacedOrder switch
        {
            { TableNo: not null } => string.Format(TextResources.OrderSummaryDineInTimeLabelText, CurrentlyPlacedOrder.TimeLeftUntilPickup.TotalMinutes),
            { SelectedSeatPosition: not null } => GetFormattedPickUpText(isOrderForNextDays, TextResources.OrderSummaryDeliveryNextDaysText, TextResources.OrderSummaryDeliveryTimeLabelText),
            _ => GetFormattedPickUpText(isOrderForNextDays, TextResources.OrderSummaryPickUpNextDaysText, TextResources.OrderSummaryPickUpTimeLabelText)
        };
    }

    /// <summary>
    /// For a later day, the date is first formatted with DateWithTimeText, upper-cased, and then
    /// placed into nextDaysText. For the same day, the raw DesiredPickupDate goes straight to
    /// sameDayText, so that template sets its own time format. Assumes CurrentlyPlacedOrder is not
    /// null, which the caller has already checked.
    /// </summary>
    private string GetFormattedPickUpText(bool isOrderForNextDays, string nextDaysText, string sameDayText) =>
        isOrderForNextDays
            ? string.Format(nextDaysText, string.Format(TextResources.DateWithTimeText, CurrentlyPlacedOrder.DesiredPickupDate).ToUpper())
            : string.Format(sameDayText, CurrentlyPlacedOrder.DesiredPickupDate);

    #region Properties

    public CurrentlyPlacedOrder CurrentlyPlacedOrder
    {
        get => (CurrentlyPlacedOrder)GetValue(CurrentlyPlacedOrderProperty);
        set => SetValue(CurrentlyPlacedOrderProperty, value);
    }

    public ICommand GetDirectionsCommand
    {
        get => (ICommand)GetValue(GetDirectionsCommandProperty);
        set => SetValue(GetDirectionsCommandProperty, value);
    }

    public ICommand ChangeSeatCommand
    {
        get => (ICommand)GetValue(ChangeSeatCommandProperty);
        set => SetValue(ChangeSeatCommandProperty, value);
    }

    public ICommand SignUpCommand
    {
        get => (ICommand)GetValue(SignUpCommandProperty);
        set => SetValue(SignUpCommandProperty, value);
    }

    public Thickness InternalPadding
    {
        get => (Thickness)GetValue(InternalPaddingProperty);
        set => SetValue(InternalPaddingProperty, value);
    }

    public SolbeLioMemberBalanceModel MemberBalanceModel
    {
        get => (SolbeLioMemberBalanceModel)GetValue(MemberBalanceModelProperty);
        set => SetValue(MemberBalanceModelProperty, value);
    }

    public ICommand TrackDeliveryCommand
    {
        get => (ICommand)GetValue(TrackDeliveryCommandProperty);
        set => SetValue(TrackDeliveryCommandProperty, value);
    }

    #endregion

    #region Bindable Properties

    /// <summary>
    /// Only this property registers a change callback. It forwards to the instance so the label is
    /// refreshed whenever the bound order changes.
    /// </summary>
    public static readonly BindableProperty CurrentlyPlacedOrderProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryOrderDetailsComponent, CurrentlyPlacedOrder>(nameof(CurrentlyPlacedOrder), propertyChanged: tuple => tuple.View.OnCurrentlyPlacedOrderChanged());
    public static readonly BindableProperty GetDirectionsCommandProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryOrderDetailsComponent, ICommand>(nameof(GetDirectionsCommand));
    public static readonly BindableProperty ChangeSeatCommandProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryOrderDetailsComponent, ICommand>(nameof(ChangeSeatCommand));
    public static readonly BindableProperty SignUpCommandProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryOrderDetailsComponent, ICommand>(nameof(SignUpCommand));
    public static readonly BindableProperty InternalPaddingProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryOrderDetailsComponent, Thickness>(nameof(InternalPadding));
    public static readonly BindableProperty MemberBalanceModelProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryOrderDetailsComponent, SolbeLioMemberBalanceModel>(view => view.MemberBalanceModel);

    public static readonly BindableProperty TrackDeliveryCommandProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryOrderDetailsComponent, ICommand>(view => view.TrackDeliveryCommand);
    #endregion
}

/*
 * Code-behind for a pay-by-points checkout component that exposes bindable properties for the
 * points cost, the member's balance, the availability state and whether redemption is selected.
 * Changes to either the cost or the balance rebuild the redeem label text, so the two inputs can
 * arrive in any order. Availability and selection are stored for bindings only and do not touch
 * the label.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Reactive.Linq;
using ApiService.DTO.OnlineOrder;
using NORRATEC.Mvvm.Maui.Extensions;
using ReactiveUI;
using Syncfusion.Maui.Buttons;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary.CheckoutPayments;

public partial class PayByPointsComponent
{
    public PayByPointsComponent()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// Setting this reruns RefreshRedeemPoints through the property's change callback.
    /// </summary>
    public PointsCost? PointsCost
    {
        get => (PointsCost?)GetValue(PointsCostProperty);
        set => SetValue(PointsCostProperty, value);
    }

    /// <summary>
    /// Item1 of the callback arguments is the component instance whose property changed.
    /// </summary>
    public static readonly BindableProperty PointsCostProperty = BindablePropertyExtensions.CreateBindableProperty<PayByPointsComponent, PointsCost>(
        view => view.PointsCost,
        propertyChanged: args => args.Item1.RefreshRedeemPoints()
    );

    public SolbeLioMemberBalanceModel? MemberBalanceModel
    {
        get => (SolbeLioMemberBalanceModel?)GetValue(MemberBalanceModelProperty);
        set => SetValue(MemberBalanceModelProperty, value);
    }

    public static readonly BindableProperty MemberBalanceModelProperty = BindablePropertyExtensions.CreateBindableProperty<PayByPointsComponent, SolbeLioMemberBalanceModel>(
        view => view.MemberBalanceModel,
        propertyChanged: args => args.Item1.RefreshRedeemPoints()
    );
    
    /// <summary>
    /// Reads both properties, so whichever of the two callbacks fires last leaves the label in its
    /// final state.
    /// </summary>
    public void RefreshRedeemPoints()
    {
        // Money display applies only when the balance model says Currency; a null model
        // falls through to points.
        var label = MemberBalanceModel?.CardBalanceDisplayMode == BalanceDisplayMode.Currency
            ? PointsCost?.MoneyEquivalent
            : PointsCost?.Points;
        
        // A null PointsCost makes the argument null, which string.Format renders as empty text in
        // the resource format.
        RedeemPointsLabel.Text = string.Format(TextResources.PayByPointsComponentRedeemPointsFormat, label);
    }

    public PayByPointsAvailability PayByPointsAvailability
    {
        get => (PayByPointsAvailability)GetValue(PayByPointsAvailabilityProperty);
        set => SetValue(PayByPointsAvailabilityProperty, value);
    }
    
    /// <summary>
    /// No change callback is registered, so availability updates never refresh the label.
    /// </summary>
    public static readonly BindableProperty PayByPointsAvailabilityProperty = BindablePropertyExtensions.CreateBindableProperty<PayByPointsComponent, PayByPointsAvailability>(host => host.PayByPointsAvailability);

    public bool IsRedeemPointsSelected
    {
        get => (bool)GetValue(IsRedeemPointsSelectedProperty);
        set => SetValue(IsRedeemPointsSelectedProperty, value);
    }

    /// <summary>
    /// Created as two-way, so a selection toggled in the component can flow back to the bound
    /// source.
    /// </summary>
    public static readonly BindableProperty IsRedeemPointsSelectedProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<PayByPointsComponent, bool>(host => host.IsRedeemPointsSelected);
}

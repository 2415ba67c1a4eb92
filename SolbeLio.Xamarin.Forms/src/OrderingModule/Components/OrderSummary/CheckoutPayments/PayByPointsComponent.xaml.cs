/*
 * Shows a pay-by-points option at checkout: a label with the redeemable amount, plus bindable
 * availability and a two-way selection flag. Changes to PointsCost or MemberBalanceModel both call
 * RefreshRedeemPoints, which rebuilds the label from whatever values are set at that moment.
 */
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Enums;
using ApiService.DTO.OnlineOrder;
using NORRATEC.Mvvm.Xamarin.Extensions;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary.CheckoutPayments
{
    public partial class PayByPointsComponent : ContentView
    {
        /// <summary>
        /// The last argument calls RefreshRedeemPoints on the owning component (Item1), so a new
        /// cost redraws the label.
        /// </summary>
        public static readonly BindableProperty PointsCostProperty = BindablePropertyExtensions.CreateBindableProperty<PayByPointsComponent, PointsCost>(view => view.PointsCost, null, BindingMode.OneWay, null,
            tuple => tuple.Item1.RefreshRedeemPoints());

        /// <summary>
        /// Same refresh hook as PointsCost, because the display mode comes from this model.
        /// </summary>
        public static readonly BindableProperty MemberBalanceModelProperty = BindablePropertyExtensions.CreateBindableProperty<PayByPointsComponent, SolbeLioMemberBalanceModel>(view => view.MemberBalanceModel, null, BindingMode.OneWay, null,
            tuple => tuple.Item1.RefreshRedeemPoints());

        public static readonly BindableProperty PayByPointsAvailabilityProperty = BindablePropertyExtensions.CreateBindableProperty<PayByPointsComponent, PayByPointsAvailability>(host => host.PayByPointsAvailability, default(PayByPointsAvailability), BindingMode.OneWay);

        /// <summary>
        /// Two-way, so a selection made in this view flows back to the bound source; it starts as
        /// false.
        /// </summary>
        public static readonly BindableProperty IsRedeemPointsSelectedProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<PayByPointsComponent, bool>(host => host.IsRedeemPointsSelected, false);

        public PointsCost PointsCost
        {
            get => (PointsCost) GetValue(PointsCostProperty);
            set => SetValue(PointsCostProperty, value);
        }

        public SolbeLioMemberBalanceModel MemberBalanceModel
        {
            get => (SolbeLioMemberBalanceModel) GetValue(MemberBalanceModelProperty);
            set => SetValue(MemberBalanceModelProperty, value);
        }

        public PayByPointsAvailability PayByPointsAvailability
        {
            get => (PayByPointsAvailability)GetValue(PayByPointsAvailabilityProperty);
            set => SetValue(PayByPointsAvailabilityProperty, value);
        }

        public bool IsRedeemPointsSelected
        {
            get => (bool)GetValue(IsRedeemPointsSelectedProperty);
            set => SetValue(IsRedeemPointsSelectedProperty, value);
        }

        public PayByPointsComponent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both property hooks call this, and either value may still be null when it runs.
        /// </summary>
        public void RefreshRedeemPoints()
        {
            // Money shows only in Currency mode; a null model falls through to points. For
            // example, a cost of 500 points worth 5.00 shows 5.00 in Currency mode and 500
            // otherwise.
            var displayedBalance = MemberBalanceModel?.CardBalanceDisplayMode == BalanceDisplayMode.Currency
                ? PointsCost?.MoneyEquivalent
                : PointsCost?.Points;

            // A null PointsCost gives null, which string.Format renders as empty text in the
            // placeholder.
            RedeemPointsLabel.Text = string.Format(TextResources.PayByPointsComponentRedeemPointsFormat, displayedBalance);
        }
    }
}

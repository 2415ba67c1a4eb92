/*
 * Displays an online order's price breakdown in a MAUI view whose labels are rebuilt whenever the
 * bound order changes. Setting OnlineOrder fires OnOnlineOrderChanged, which first resets every
 * label and hides the discount row through Clear, then fills the total and a combined
 * subtotal-and-tax line. The discount row is shown only when the order carries a nonzero sale
 * discount. DiscountReward and RemoveDiscountRewardCommand are stored as bindable properties with
 * no change callback here.
 */
using System.Windows.Input;
using ApiService.DTO.OnlineOrder;
using NORRATEC.Extensions;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Resources;
using SolbeLio.RewardsModule.Models;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary
{
    public partial class OrderSummaryCartPriceDetailsComponent : ContentView
    {
        /// <summary>
        /// One-way binding whose change callback passes the new value to OnOnlineOrderChanged, so
        /// every new order rebuilds the labels.
        /// </summary>
        public static readonly BindableProperty OnlineOrderProperty =
            BindablePropertyExtensions.CreateBindableProperty<OrderSummaryCartPriceDetailsComponent,
                OnlineOrderBusinessModel>(
                view => view.OnlineOrder,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: (tuple => tuple.View.OnOnlineOrderChanged(tuple.NewValue)));

        public OnlineOrderBusinessModel OnlineOrder
        {
            get => (OnlineOrderBusinessModel) GetValue(OnlineOrderProperty);
            set => SetValue(OnlineOrderProperty, value);
        }

        /// <summary>
        /// No change callback is registered, so setting this alters none of the labels set in this
        /// class.
        /// </summary>
        public static readonly BindableProperty DiscountRewardProperty =
            BindablePropertyExtensions.CreateBindableProperty<OrderSummaryCartPriceDetailsComponent,
                SolbeLioSaleDiscountReward>(
                view => view.DiscountReward);

        public SolbeLioSaleDiscountReward DiscountReward
        {
            get => (SolbeLioSaleDiscountReward) GetValue(DiscountRewardProperty);
            set => SetValue(DiscountRewardProperty, value);
        }

        public static readonly BindableProperty RemoveDiscountRewardCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<OrderSummaryCartPriceDetailsComponent,
                ICommand>(
                view => view.RemoveDiscountRewardCommand);

        public ICommand RemoveDiscountRewardCommand
        {
            get => (ICommand) GetValue(RemoveDiscountRewardCommandProperty);
            set => SetValue(RemoveDiscountRewardCommandProperty, value);
        }

        public OrderSummaryCartPriceDetailsComponent()
        {
            InitializeComponent();
        }

        private void OnOnlineOrderChanged(OnlineOrderBusinessModel onlineOrder)
        {
            // Resetting first keeps a previous order's prices or discount row from lingering when
            // the new value is null or has no discount.
            Clear();

            if (onlineOrder == null)
            {
                return;
            }

            var subTotal = onlineOrder.GetSubtotal();
            var tax = onlineOrder.GetTax();
            var total = onlineOrder.GetTotal();
            TotalLabel.Text = string.Format(TextResources.PriceFormattedText, total);
            // Subtotal and tax are formatted separately and joined with " + ", so a subtotal of 10
            // and tax of 0.80 give two formatted prices on one line.
            SubtotalAndTaxLabel.Text = string.Format(TextResources.PriceFormattedText, subTotal) +
                                       " + " +
                                       string.Format(TextResources.PriceFormattedText, tax);

            var discountAmount = onlineOrder.TotalSaleDiscountAppliedAmount;
            // A zero discount returns early, leaving the grid hidden by Clear.
            if (discountAmount == decimal.Zero)
            {
                return;
            }

            AppliedDiscountLabel.Text =
                string.Format(TextResources.CheckoutPopupOrderDetailsDiscountFormattedPriceText, discountAmount);
            DiscountGrid.IsVisible = true;
        }

        private void Clear()
        {
            DiscountGrid.IsVisible = false;
            TotalLabel.Text = string.Empty;
            SubtotalAndTaxLabel.Text = string.Empty;
            AppliedDiscountLabel.Text = string.Empty;
        }
    }
}

/*
 * Shows an online order's price breakdown, products, discounts, payment method and redeemed points
 * in a Xamarin.Forms view. Setting OnlineOrder runs OnOnlineOrderChanged, which fills the price
 * labels and then calls SetProducts, SetDiscount, SetPaidWith and OnBalanceModelChanged in turn; a
 * null order clears the sections instead. A BalanceModel change only refreshes the points row, and
 * that row stays untouched until both BalanceModel and OnlineOrder are set. IsPlacedOrder is read
 * only while an order is being applied, so it has to be set before OnlineOrder to affect the
 * total.
 */
using ApiService.DTO.OnlineOrder;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Collections.Concurrent;
using BusinessLogic.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Xamarin.Forms.CoreModule.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ApiService.DTO.Enums;
using ApiService.DTO.Rewards;
using SolbeLio.CoreModule.Enums;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components
{
	public partial class OrderDetailsComponent : ContentView
	{
		/// <summary>
		/// The callback receives the new value and rebuilds the whole view from it, so every
		/// section reflects only the latest order.
		/// </summary>
		public static readonly BindableProperty OnlineOrderProperty =
			BindableProperty.Create(nameof(OnlineOrder), typeof(OnlineOrderBusinessModel), typeof(OrderDetailsComponent), propertyChanged: (bindable, value, newValue) => ((OrderDetailsComponent)bindable).OnOnlineOrderChanged((OnlineOrderBusinessModel)newValue));

		public static readonly BindableProperty CartItemsProperty =
			BindableProperty.Create(nameof(CartItems), typeof(ConcurrentObservableList<INorratecCartItem>), typeof(OrderDetailsComponent));

		public static readonly BindableProperty BalanceModelProperty =
			BindableProperty.Create(nameof(BalanceModel), typeof(SolbeLioMemberBalanceModel), typeof(OrderDetailsComponent), propertyChanged: (bindable, value, newValue) => ((OrderDetailsComponent)bindable).OnBalanceModelChanged());

		/// <summary>
		/// True also when OnlineOrder itself is null; because it is computed, OnOnlineOrderChanged
		/// raises its change notification by hand.
		/// </summary>
		public bool IsPastOrder => OnlineOrder?.PointsRedemptionRequest is null;

		public OnlineOrderBusinessModel OnlineOrder
		{
			get => (OnlineOrderBusinessModel)this.GetValue(OnlineOrderProperty);
			set => this.SetValue(OnlineOrderProperty, value);
		}

		public ConcurrentObservableList<INorratecCartItem> CartItems
		{
			get => (ConcurrentObservableList<INorratecCartItem>)this.GetValue(CartItemsProperty);
			set => this.SetValue(CartItemsProperty, value);
		}

		public SolbeLioMemberBalanceModel BalanceModel
		{
			get => (SolbeLioMemberBalanceModel)this.GetValue(BalanceModelProperty);
			set => this.SetValue(BalanceModelProperty, value);
		}

		/// <summary>
		/// A plain property with no change notification; changing it after the order is set does
		/// not recompute the total.
		/// </summary>
		public bool IsPlacedOrder { get; set; }

		public OrderDetailsComponent()
		{
			this.InitializeComponent();
		}

		private void OnOnlineOrderChanged(OnlineOrderBusinessModel onlineOrder)
		{
			if (onlineOrder is null)
			{
				this.ClearOnlineOrder();
				return;
			}
			var subtotal = onlineOrder.GetSubtotal();
			var tax = onlineOrder.GetTax();
			var tip = onlineOrder.GetTip();
			// Example for a placed order: total with tip 25.00 and redeemed points worth 5.00 show
			// 20.00, and a missing summary subtracts nothing. An unplaced order with no
			// TotalLeftToPay shows 0.
			var discountDollars = onlineOrder.GetDiscountDollars();

			// when order is Paid we use "TotalWithTip" because these is aldreay paid
			// when is not Paid, only have a future we use "Order.TotalLeftToPay"
			var totalToPay = IsPlacedOrder
				? onlineOrder.GetTotalWithTip() - (onlineOrder.PointsRedemptionSummary?.MoneyEquivalentTotal ?? decimal.Zero)
				: onlineOrder.TotalLeftToPay.GetValueOrDefault();

			var hasTip = tip > decimal.Zero;
			var hasDiscountDollars = discountDollars > decimal.Zero;

			// Subtotal keeps the currency symbol while tax is formatted without it, joined by the
			// connector text.
			this.SubtotalAndTaxLabel.Text = string.Concat(
				string.Format(TextResources.PriceFormattedText, subtotal),
				TextResources.CheckoutPopupOrderDetailsSubtotalAndTaxConnectorText,
				string.Format(TextResources.PriceFormattedWithoutCurrencyText, tax));

			this.TotalToPayLabel.Text = string.Format(TextResources.PriceFormattedText, totalToPay);

			// Tip and discount rows appear only for amounts above zero; a zero or negative amount
			// hides the row and empties its label.
			this.TipContainer.IsVisible = hasTip;
			this.TipLabel.Text = hasTip
				? string.Format(TextResources.PriceFormattedText, tip)
				: string.Empty;

			this.DiscountDollarsContainer.IsVisible = hasDiscountDollars;
			this.DiscountDollarsLabel.Text = hasDiscountDollars
				? string.Format(TextResources.CheckoutPopupOrderDetailsDiscountFormattedPriceText, discountDollars)
				: string.Empty;

			this.SetProducts(onlineOrder);
			this.SetDiscount(onlineOrder);
			this.SetPaidWith(onlineOrder);
			// Called here because BalanceModel may have been set before the order, when the points
			// refresh returned early.
			this.OnBalanceModelChanged();
			OnPropertyChanged(nameof(IsPastOrder));
		}

		private void ClearOnlineOrder()
		{
			this.SubtotalAndTaxLabel.Text = string.Empty;
			this.TotalToPayLabel.Text = string.Empty;
			this.TipLabel.Text = string.Empty;
			this.TipContainer.IsVisible = false;
			this.PointsLabel.Text = string.Empty;
			this.PointsRedeemedContainer.IsVisible = false;

			this.ClearProducts();
			this.ClearDiscount();
			this.ClearPaidWith();
		}

		private void OnBalanceModelChanged()
		{
			// Without both models the points row keeps whatever it showed before.
			if (this.BalanceModel is null || this.OnlineOrder is null)
			{ return; }

			// False when the summary is missing or its transaction list is null or empty.
			var hasPointsRedeemed = this.OnlineOrder.PointsRedemptionSummary?.PointsTransactions.IsNullOrEmpty() == false;
			// Past orders show the row when transactions exist; pending orders show it when their
			// redemption request has entries.
			this.PointsRedeemedContainer.IsVisible = this.IsPastOrder
				? hasPointsRedeemed
				: this.OnlineOrder.PointsRedemptionRequest.IsNullOrEmpty() == false;

			// Dollar display mode picks the money value and any other mode the point count; past
			// orders read the redemption summary, pending ones the calculated points cost. A
			// missing value prints as 0.
			var points = this.IsPastOrder
				? this.BalanceModel.CardBalanceDisplayMode == BalanceDisplayMode.DollarValue
					? this.OnlineOrder.PointsRedemptionSummary?.MoneyEquivalentTotal
					: this.OnlineOrder.PointsRedemptionSummary?.PointsSpentTotal
				: this.BalanceModel.CardBalanceDisplayMode == BalanceDisplayMode.DollarValue
					? this.OnlineOrder.PointsCalculationResult.PointsCost?.MoneyEquivalent
					: this.OnlineOrder.PointsCalculationResult.PointsCost?.Points;

			this.PointsLabel.Text = string.Format(TextResources.CheckoutPopupOrderDetailsPointsFormatText, points.GetValueOrDefault());
		}

		private void SetProducts(OnlineOrderBusinessModel onlineOrder)
		{
			// Menu flow items are excluded; a null or empty result hides the product list.
			var products = onlineOrder.GetItemsWithoutMenuFlowItems();
			if (products.IsNullOrEmpty())
			{
				ClearProducts();
				return;
			}

			this.ProductsStackLayout.IsVisible = true;
			BindableLayout.SetItemsSource(this.ProductsStackLayout, products);
		}

		private void SetDiscount(OnlineOrderBusinessModel onlineOrder)
		{
			// Get all participant discounts (discount type = 0) and add to only one model
			var discounts = onlineOrder.OrderRewardRedemptions
				?.Where(redemption => redemption.Result.Error == RewardRedemptionError.Success)
				.Select(x => x.Result)
				.ToList();

			// Null when the order has no redemptions; only results whose error is Success remain.
			if (discounts.IsNullOrEmpty())
			{
				this.ClearDiscount();
				return;
			}

			// Example: participant discounts of 2.00 and 3.00 become one 5.00 entry placed after
			// the other discounts. A single participant discount is shown unchanged.
			if (discounts.Count(x => x.DiscountType == RewardDiscountType.ParticipantDiscount) > 1)
			{
				var participantDiscount = discounts.Where(result => result.DiscountType == RewardDiscountType.ParticipantDiscount)
					.Sum(discount => discount.AmountApplied);

				// The merged entry carries only the summed amount and the type, no other fields
				// from the originals.
				var participantModelDiscount = new RewardRedemptionResultModel
				{
					AmountApplied = participantDiscount,
					DiscountType = RewardDiscountType.ParticipantDiscount
				};

				var newDiscounts = discounts.Where(x => x.DiscountType != RewardDiscountType.ParticipantDiscount).ToList();

				newDiscounts.Add(participantModelDiscount);

				BindableLayout.SetItemsSource(this.DiscountSection, newDiscounts);
				this.DiscountSection.IsVisible = true;
				return;
			}

			BindableLayout.SetItemsSource(this.DiscountSection, discounts);
			this.DiscountSection.IsVisible = true;
		}

		private void SetPaidWith(OnlineOrderBusinessModel onlineOrder)
		{
			var memberPointsRedemptionSummary = onlineOrder.PointsRedemptionSummary;

			// Points payment takes priority over any card, and its row shows text with no card
			// image.
			if (memberPointsRedemptionSummary?.PointsSpentTotal > 0)
			{
				this.PaidWithImage.Source = null;
				this.PaidWithSection.IsVisible = true;
				this.PaidWithLabel.Text = TextResources.CheckoutOrderDetailsMemberPointsText;
				return;
			}

			// Only the first media entry is checked; no media, or a card type of None, hides the
			// section.
			var creditCardType = onlineOrder.Medias?.FirstOrDefault()?.CreditCardType ?? ApiService.DTO.Enums.CreditCardType.None;
			if (creditCardType == ApiService.DTO.Enums.CreditCardType.None)
			{
				this.ClearPaidWith();
				return;
			}

			this.PaidWithLabel.Text = creditCardType.ToName();
			this.PaidWithImage.Source = creditCardType.ToImageSource();
			this.PaidWithSection.IsVisible = true;
		}

		private void ClearProducts()
		{
			// An empty sequence replaces the items so rows rendered for an earlier order are
			// removed.
			BindableLayout.SetItemsSource(this.ProductsStackLayout, Enumerable.Empty<OnlineOrderItemModel>());
			this.ProductsStackLayout.IsVisible = false;
		}

		private void ClearDiscount()
		{
			this.DiscountSection.IsVisible = false;
			BindableLayout.SetItemsSource(this.DiscountSection, Enumerable.Empty<RewardRedemptionResultModel>());
		}

		private void ClearPaidWith()
		{
			this.PaidWithSection.IsVisible = false;
			this.PaidWithLabel.Text = string.Empty;
			this.PaidWithImage.Source = null;
		}
	}
}

/*
 * Renders one menu-flow activation of an order as a tile with a name line, a price or reward line,
 * and a comma-joined description of its items. Setting MenuFlowActivation rewrites all three;
 * setting MenuFlow rewrites only the description, because it only supplies which items to hide.
 * Each change rebuilds the description from the current values of both properties, so they can be
 * bound in either order.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models.MenuFlow;
using NORRATEC.Mvvm.Xamarin.Extensions;
using System.Collections.Generic;
using System.Linq;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components
{
	public partial class OrderDetailsMenuFlowActivationTile : ContentView
	{
		public static readonly BindableProperty MenuFlowActivationProperty =
			BindablePropertyExtensions.CreateBindableProperty<OrderDetailsMenuFlowActivationTile, OnlineOrderMenuFlowActivation>
			(
				nameof(MenuFlowActivation),
				null,
				BindingMode.OneWay,
				propertyChanged: t => t.Item1.OnMenuFlowActivationChanged(t.Item3)
			);

		public static readonly BindableProperty MenuFlowProperty =
			BindablePropertyExtensions.CreateBindableProperty<OrderDetailsMenuFlowActivationTile, SolbeLioMenuFlow>
			(
				nameof(MenuFlow),
				null,
				BindingMode.OneWay,
				propertyChanged: t => t.Item1.RefreshDescription()
			);
		public static readonly BindableProperty ShowPointsProperty =
			BindablePropertyExtensions.CreateBindableProperty<OrderDetailsMenuFlowActivationTile, bool>(nameof(ShowPoints),
				false, BindingMode.OneWay);

		public OnlineOrderMenuFlowActivation MenuFlowActivation
		{
			get => (OnlineOrderMenuFlowActivation)GetValue(MenuFlowActivationProperty);
			set => SetValue(MenuFlowActivationProperty, value);
		}

		public SolbeLioMenuFlow MenuFlow
		{
			get => (SolbeLioMenuFlow)GetValue(MenuFlowProperty);
			set => SetValue(MenuFlowProperty, value);
		}

		public bool ShowPoints
		{
			get => (bool)GetValue(ShowPointsProperty);
			set => SetValue(ShowPointsProperty, value);
		}

		public OrderDetailsMenuFlowActivationTile()
		{
			InitializeComponent();
		}

		void OnMenuFlowActivationChanged(OnlineOrderMenuFlowActivation menuFlowActivation)
		{
			// A null activation makes the comparison false, and the label then gets DisplayName
			// through ?., which is null.
			NameLabel.Text = menuFlowActivation?.Quantity > 1 ?
				$"{menuFlowActivation.Quantity} x {menuFlowActivation.DisplayName}" :
				menuFlowActivation?.DisplayName;
			RefreshPriceLabel();
			RefreshDescription();
		}

		void RefreshPriceLabel()
		{
			if (MenuFlowActivation == null)
			{
				PriceLabel.Text = string.Empty;
				return;
			}

			var menuFlowDiscountDollars = MenuFlowActivation.AppliedDiscountDollars;
			var menuFlowDiscountValue = menuFlowDiscountDollars?.ValueBefore ?? decimal.Zero;
			// The price shown is the pre-discount value: the activation's own discount ValueBefore
			// plus each item's, so 3.00 and 1.50 give 4.50. With no discounts it falls back to the
			// per-unit value, so TotalValue 12 over Quantity 3 gives 4.
			var menuFlowItemsDiscountsValue =
				MenuFlowActivation.MenuFlowItems?.Sum(menuFlowItem => menuFlowItem.AppliedDiscountDollars?.ValueBefore ?? decimal.Zero) ?? decimal.Zero;
			var menuFlowDiscountValueTotal = menuFlowDiscountValue + menuFlowItemsDiscountsValue;
			var menuFlowPriceBeforeDiscount = menuFlowDiscountValueTotal > decimal.Zero ?
				menuFlowDiscountValueTotal :
				MenuFlowActivation.TotalValue / MenuFlowActivation.Quantity;
			// A zero or negative price counts as a free item: the label shows reward or free text
			// instead of a price, in a different colour.
			PriceLabel.Text = menuFlowPriceBeforeDiscount > decimal.Zero ?
				string.Format(TextResources.PriceFormattedText, menuFlowPriceBeforeDiscount) :
				GetRewardText(MenuFlowActivation);
			PriceLabel.TextColor = (menuFlowPriceBeforeDiscount > decimal.Zero)
				? Styles.OrderDetailsMenuFlowActivationTile.PriceTextColor
				: Styles.OrderDetailsMenuFlowActivationTile.PriceRewardTextColor;
		}

		void RefreshDescription()
		{
			static bool IsHiddenPage(SolbeLioMenuFlowPageModel page) => page.HideFromKiosk;

			// Only pages flagged HideFromKiosk matter, and a null MenuFlow or Pages gives an empty
			// list, so no item is hidden.
			var hiddenPages = MenuFlow?.Pages?.Where(IsHiddenPage).ToList() ?? new List<SolbeLioMenuFlowPageModel>();
			var texts = new List<string>();
			foreach (var menuFlowItem in MenuFlowActivation?.MenuFlowItems ?? Enumerable.Empty<OnlineOrderMenuFlowItem>())
			{
				// An item is hidden when the hidden page whose id matches its page id lists a
				// product with the item's Id. If no page matches, the item is not hidden.
				var isHiddenMenuFlowItem =
					hiddenPages.Find(hiddenPage => hiddenPage.PageId == menuFlowItem.MenuFlowPageId)
						?.Products.Any(product => product.Id == menuFlowItem.Id)
					?? false;
				if (isHiddenMenuFlowItem)
					continue;

				if (string.IsNullOrEmpty(menuFlowItem.DisplayName))
					continue;

				// Names are trimmed, so two items, one with quantity 2, give "2 x Fries, Cola".
				var text = menuFlowItem.Quantity > 1
					? $"{menuFlowItem.Quantity} x {menuFlowItem.DisplayName.Trim()}"
					: menuFlowItem.DisplayName.Trim();
				texts.Add(text);
			}

			LabelDescription.Text = string.Join(", ", texts);
			// The label is hidden when every item was skipped.
			LabelDescription.IsVisible = texts.Count > 0;
		}

		static string GetRewardText(OnlineOrderMenuFlowActivation menuFlowActivation)
		{
			// A null RewardRedemption makes the comparison false, so the free text is used instead
			// of the reward text.
			var success = menuFlowActivation.RewardRedemption?.Result.Error == RewardRedemptionError.none;
			return success ?
				TextResources.OrderDetailsMenuFlowActivationTileRewardText :
				TextResources.OrderDetailsMenuFlowActivationTileFreeText;
		}
	}
}

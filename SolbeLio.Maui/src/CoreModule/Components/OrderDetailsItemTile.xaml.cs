using System.Linq;
using ApiService.DTO.OnlineOrder;
using CommunityToolkit.Maui.Converters;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components;

/// <summary>
/// Tile to display item in the order's details.
/// </summary>
public partial class OrderDetailsItemTile : ContentView
{
    /// Property pointing the item of the order.
    public static readonly BindableProperty OrderItemProperty =
        BindablePropertyExtensions.CreateBindableProperty<OrderDetailsItemTile, OnlineOrderItemModel>(
            nameof(OrderItem),
            default(OnlineOrderItemModel),
            BindingMode.OneWay,
            null,
            tuple => tuple.Item1.OnOrderItemChanged(tuple.Item3),
            null,
            null,
            null);

    /// Item of the order.
    public OnlineOrderItemModel OrderItem
    {
        get => (OnlineOrderItemModel)GetValue(OrderItemProperty);
        set => SetValue(OrderItemProperty, value);
    }

    /// Property indicating that the points should be shown instead of the price.
    public static readonly BindableProperty ShowPointsProperty =
        BindablePropertyExtensions.CreateBindableProperty<OrderDetailsItemTile, bool>(
            nameof(ShowPoints),
            default(bool),
            BindingMode.OneWay,
            null,
            null,
            null,
            null,
            null);

    /// Indicates that the points should be shown instead of the price.
    public bool ShowPoints
    {
        get => (bool)GetValue(ShowPointsProperty);
        set => SetValue(ShowPointsProperty, value);
    }
    
    /// <summary>
    /// Default constructor with initialization of the component.
    /// </summary>
    public OrderDetailsItemTile()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Listener of the order item changes.
    /// </summary>
    /// <param name="orderItem">New order's item.</param>
    private void OnOrderItemChanged(OnlineOrderItemModel orderItem)
    {
        // A null item clears only the text. The colour stays from the previous item.
        if (orderItem is null)
        {
            PriceLabel.Text = string.Empty;
            return;
        }

        var rewardsRedemptions = orderItem.RewardRedemptions;
        // One redemption without an error is enough to mark the item as a reward. A null list
        // counts as no reward.
        var isRewardRedemption = rewardsRedemptions?.Any(rewardRedemption => rewardRedemption.Result.Error == ApiService.DTO.Enums.RewardRedemptionError.None) ?? false;
        // Because ?? binds looser than +, an upsell price replaces the whole sum, swaps included:
        // with an upsell of 5, base 4 and swaps 1 and 2, the price is 5, not 12. Without an upsell
        // it is 4 + 1 + 2 = 7. Each swap uses its initial sale value when set and its extra price
        // otherwise.
        var price = orderItem.UpsellPrice
                    ?? orderItem.InitialUnitPrice
                    + orderItem.IngredientsChanges.IngredientsSwapped.Sum(swapped => swapped.SaleValueInitial ?? swapped.ExtraPrice);

        // The reward text takes precedence over any price. A price of zero or below shows the free
        // text.
        PriceLabel.Text = isRewardRedemption
            ? TextResources.OrderDetailsItemTileRewardText
            : price > 0
                ? string.Format(TextResources.PriceFormattedText, price)
                : TextResources.OrderDetailsItemTileFreeText;
        // A free item shares the reward colour, so only a positive price keeps the normal price
        // colour.
        PriceLabel.TextColor = isRewardRedemption
            ? Styles.OrderDetailsItemTile.PriceRewardTextColor
            : price > 0
                ? Styles.OrderDetailsItemTile.PriceTextColor
                : Styles.OrderDetailsItemTile.PriceRewardTextColor;
    }
}

/*
 * Shows one menu flow activation of an online order as a tile: its name with a quantity prefix, a
 * price or reward label, and a description line. Setting MenuFlowActivation fills the name, then
 * refreshes the price and the description. Setting MenuFlow only refreshes the description, which
 * prefers the menu flow's own description over a list of item names. ShowPoints is a bindable bool
 * with no change handler in this class.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Rewards;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Extensions;
using SolbeLio.OrderingModule.Models.MenuFlow;

namespace SolbeLio.Maui.CoreModule.Components;

public partial class OrderDetailsMenuFlowActivationTile : ContentView
{
    public static readonly BindableProperty MenuFlowActivationProperty = BindablePropertyExtensions.CreateBindableProperty<OrderDetailsMenuFlowActivationTile, OnlineOrderMenuFlowActivation?>(
        nameof(MenuFlowActivation),
        null,
        BindingMode.OneWay,
        null,
        tuple => tuple.Item1.OnMenuFlowActivationChanged(tuple.Item3));
    /// <summary>
    /// RefreshDescription returns early while MenuFlowActivation is null, so a MenuFlow bound first
    /// only takes effect once an activation arrives.
    /// </summary>
    public static readonly BindableProperty MenuFlowProperty = BindablePropertyExtensions.CreateBindableProperty<OrderDetailsMenuFlowActivationTile, SolbeLioMenuFlow?>(
        nameof(MenuFlow),
        null,
        BindingMode.OneWay,
        null,
        tuple => tuple.Item1.RefreshDescription());
    public static readonly BindableProperty ShowPointsProperty = BindablePropertyExtensions.CreateBindableProperty<OrderDetailsMenuFlowActivationTile, bool>(
        nameof(ShowPoints),
        false,
        BindingMode.OneWay);
    
    public OnlineOrderMenuFlowActivation? MenuFlowActivation
    {
        get => (OnlineOrderMenuFlowActivation?)GetValue(MenuFlowActivationProperty);
        set => SetValue(MenuFlowActivationProperty, value);
    }
    
    public SolbeLioMenuFlow? MenuFlow
    {
        get => (SolbeLioMenuFlow?)GetValue(MenuFlowProperty);
        set => SetValue(MenuFlowProperty, value);
    }
    
    public bool ShowPoints
    {
        get => (bool)GetValue(ShowPointsProperty) == true;
        set => SetValue(ShowPointsProperty, value);
    }

    public OrderDetailsMenuFlowActivationTile()
    {
        InitializeComponent();
    }
    
    private void OnMenuFlowActivationChanged(OnlineOrderMenuFlowActivation? menuFlowActivation)
    {
        // A null activation leaves the labels as they were, without clearing them.
        if (menuFlowActivation is null)
            return;
        
        // With Quantity 2 and DisplayName "Burger Menu" this gives "2 x Burger Menu"; a quantity
        // of 1 or less shows the name alone.
        NameLabel.Text = menuFlowActivation.Quantity > 1 
            ? $"{menuFlowActivation.Quantity} x {menuFlowActivation.DisplayName}" 
            : menuFlowActivation.DisplayName;

        RefreshPriceLabel();
        RefreshDescription();
    }

    private void RefreshPriceLabel()
    {
        if (MenuFlowActivation is null)
        {
            PriceLabel.Text = string.Empty;
            return;
        }
        
        // Only the ValueBefore amounts count, and a missing discount adds zero. For example, 3.00
        // on the activation plus 1.50 on its items gives 4.50.
        var menuFlowValue = MenuFlowActivation.AppliedDiscountDollars?.ValueBefore ?? decimal.Zero;
        var menuFlowItemTotal = MenuFlowActivation.MenuFlowItems?.Sum(menuFlowItem => menuFlowItem.AppliedDiscountDollars?.ValueBefore ?? decimal.Zero) ?? decimal.Zero;
        var totalValue = menuFlowValue + menuFlowItemTotal;

        // If the discounts add up to zero or less, the per-unit total is used instead, so a
        // TotalValue of 10 with Quantity 2 gives 5.
        var price = totalValue > decimal.Zero
            ? totalValue
            : MenuFlowActivation.TotalValue / MenuFlowActivation.Quantity;

        // A price of zero or less shows reward or free text instead of an amount, and the text
        // color below follows the same test.
        PriceLabel.Text = price > decimal.Zero
            ? string.Format(TextResources.PriceFormattedText, price)
            : GetRewardText(MenuFlowActivation);

        PriceLabel.TextColor = price > decimal.Zero
            ? Styles.OrderDetailsMenuFlowActivationTile.PriceTextColor
            : Styles.OrderDetailsMenuFlowActivationTile.PriceRewardTextColor;
    }

    private void RefreshDescription()
    {
        if (MenuFlowActivation is null)
            return;

        // A known MenuFlow always sets the description and makes it visible, even if that text is
        // empty.
        if (MenuFlow is not null)
        {
            LabelDescription.Text = MenuFlow.GetMenuFlowDescription(", ");
            LabelDescription.IsVisible = true;
            return;
        }
        
        List<string> menuFlowItemDisplayNames = [];
        
        foreach (var menuFlowItem in MenuFlowActivation.MenuFlowItems ?? [])
        {
            // Items without a display name are left out, and the names that remain are trimmed
            // before the quantity prefix is added.
            if (string.IsNullOrEmpty(menuFlowItem.DisplayName))
                continue;
            
            var menuFlowItemDisplayName = menuFlowItem.Quantity > 1 
                ? $"{menuFlowItem.Quantity} x {menuFlowItem.DisplayName.Trim()}" 
                : menuFlowItem.DisplayName.Trim(); 
            
            menuFlowItemDisplayNames.Add(menuFlowItemDisplayName);
        }

        LabelDescription.Text = string.Join(", ", menuFlowItemDisplayNames);
        // The description is hidden when no item names were collected.
        LabelDescription.IsVisible = menuFlowItemDisplayNames.Count > 0;
    }

    private static string GetRewardText(OnlineOrderMenuFlowActivation menuFlowActivation)
    {
        var redemption = menuFlowActivation.RewardRedemption;

        // This pattern matches only when the redemption and its Result are both non-null and Error
        // is None. A missing redemption, a null result or any error gives the free text.
        if (redemption is not { Result.Error: RewardRedemptionError.None })
        {
            return TextResources.OrderDetailsMenuFlowActivationTileFreeText;
        }

        return TextResources.OrderDetailsMenuFlowActivationTileRewardText;
    }
}

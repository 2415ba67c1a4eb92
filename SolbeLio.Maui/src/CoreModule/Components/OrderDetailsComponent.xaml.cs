/*
 * Fills the order details view for one online order: the subtotal and tax line, tip, dollar
 * discount, total to pay, points redeemed, discounts, surcharges, products, meal activations and
 * the payment method. Setting OnlineOrder drives a full refresh through OnOnlineOrderChanged,
 * which writes the labels and then calls the section setters, the points update and the total
 * recalculation in turn. A null order clears most sections instead. BalanceModel changes redraw
 * only the points row, and a new wallet credit redraws only the total, so both need an order
 * before they do anything.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Rewards;
using NORRATEC.Extensions;
using Microsoft.Maui.Controls.Xaml;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Extensions;
using SolbeLio.Maui.CoreModule.Toolbox;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace SolbeLio.Maui.CoreModule.Components;

public partial class OrderDetailsComponent : ContentView
{
    /// <summary>
    /// The change callback passes Item3 of the callback tuple to OnOnlineOrderChanged as the new
    /// order, so every assignment triggers a full redraw or a clear.
    /// </summary>
    public static readonly BindableProperty OnlineOrderProperty = BindablePropertyExtensions.CreateBindableProperty<OrderDetailsComponent, OnlineOrderBusinessModel>(view => view.OnlineOrder, defaultBindingMode: BindingMode.OneWay, propertyChanged: tuple => tuple.Item1.OnOnlineOrderChanged(tuple.Item3));

    /// <summary>
    /// No change callback is registered, so assigning CartItems does not redraw any section.
    /// </summary>
    public static readonly BindableProperty CartItemsProperty = BindablePropertyExtensions.CreateCollectionBindableProperty<OrderDetailsComponent, MITAREL.Core.Collections.Concurrent.ConcurrentObservableList<BusinessLogic.Core.Interfaces.INorratecCartItem>>(nameof(CartItems), defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// A new balance only redraws the points row; the callback returns early while OnlineOrder is
    /// still null.
    /// </summary>
    public static readonly BindableProperty BalanceModelProperty = BindablePropertyExtensions.CreateBindableProperty<OrderDetailsComponent, SolbeLioMemberBalanceModel>(view => view.BalanceModel, defaultBindingMode: BindingMode.OneWay, propertyChanged: tuple => tuple.Item1.OnBalanceModelChanged());

    /// <summary>
    /// Defaults to 0, so until it is set the total to pay is not reduced by any wallet credit.
    /// </summary>
    public static readonly BindableProperty RedeemedJalriLorBalanceProperty = BindablePropertyExtensions.CreateBindableProperty<OrderDetailsComponent, decimal>(view => view.RedeemedJalriLorBalance, defaultValue: 0M, defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// This is also true when OnlineOrder is null. Because it is computed, bindings learn of
    /// changes only through the OnPropertyChanged call in OnOnlineOrderChanged.
    /// </summary>
    public bool IsPastOrder => OnlineOrder?.PointsRedemptionRequest is null;
    public OnlineOrderBusinessModel OnlineOrder
    {
        get => (OnlineOrderBusinessModel) GetValue(OnlineOrderProperty);
        set => SetValue(OnlineOrderProperty, value);
    }

    public MITAREL.Core.Collections.Concurrent.ConcurrentObservableList<BusinessLogic.Core.Interfaces.INorratecCartItem> CartItems
    {
        get => (MITAREL.Core.Collections.Concurrent.ConcurrentObservableList<BusinessLogic.Core.Interfaces.INorratecCartItem>)GetValue(CartItemsProperty);
        set => SetValue(CartItemsProperty, value);
    }

    public SolbeLioMemberBalanceModel BalanceModel
    {
        get => (SolbeLioMemberBalanceModel)GetValue(BalanceModelProperty);
        set => SetValue(BalanceModelProperty, value);
    }

    public decimal RedeemedJalriLorBalance
    {
        get => (decimal)GetValue(RedeemedJalriLorBalanceProperty);
        set => SetValue(RedeemedJalriLorBalanceProperty, value);
    }

    public bool IsPlacedOrder { get; set; }

    public OrderDetailsComponent()
    {
        InitializeComponent();

        // The rows of the four lists come from the template builders beside this file.
        BindableLayout.SetItemTemplate(ProductsStackLayout, CreateOrderItemTemplate());
        BindableLayout.SetItemTemplate(MenuFlowActivationsStackLayout, CreateMenuFlowActivationTemplate());
        BindableLayout.SetItemTemplate(SurchargesStackLayout, new DataTemplate(LoadDataTemplate));
        BindableLayout.SetItemTemplate(DiscountSection, new DataTemplate(new DiscountRowTemplateLoader().LoadDataTemplate));
    }

    /// <summary>
    /// The wallet credit has no change callback of its own: a new value recomputes the total to
    /// pay once there is an order.
    /// </summary>
    private void this_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // The guard is needed because OnRedeemedJalriLorBalanceChanged dereferences OnlineOrder
        // without a null check.
        if (e.PropertyName == nameof(RedeemedJalriLorBalance) && OnlineOrder is not null)
        {
            OnRedeemedJalriLorBalanceChanged();
        }
    }

    private void OnOnlineOrderChanged(OnlineOrderBusinessModel onlineOrder)
    {
        if (onlineOrder is null)
        {
            CleanOnlineOrder();
            return;
        }

        var subtotal = onlineOrder.GetSubtotal();
        var tax = onlineOrder.GetTax();
        var tip = onlineOrder.GetTip();
        var discountDollars = onlineOrder.GetDiscountDollars();
        // IsPlacedOrder is a plain property, not bindable, and is read only here and in
        // OnRedeemedJalriLorBalanceChanged. Set it before OnlineOrder, or the total uses the
        // wrong formula.
        var totalToPay = IsPlacedOrder
            ? onlineOrder.GetTotalWithTip() - (onlineOrder.PointsRedemptionSummary?.MoneyEquivalentTotal ?? 0)
            : onlineOrder.TotalLeftToPay ?? 0;
        // Tip and dollar-discount rows show only for positive amounts. Zero or negative amounts
        // hide the row and blank its text.
        var isTipVisible = tip > 0m;
        var isDiscountDollarsVisible = discountDollars > 0m;

        // Only the subtotal carries the currency format; the tax after the connector is formatted
        // without it.
        SubtotalAndTaxLabel.Text = $"{string.Format(TextResources.PriceFormattedText, subtotal)}{TextResources.CheckoutPopupOrderDetailsSubtotalAndTaxConnectorText}{string.Format(TextResources.PriceFormattedWithoutCurrencyText, tax)}";
        // This text is written again by OnRedeemedJalriLorBalanceChanged a few steps later, once
        // the wallet credit has been subtracted.
        TotalToPayLabel.Text = string.Format(TextResources.PriceFormattedText, totalToPay);

        TipContainer.IsVisible = isTipVisible;
        TipLabel.Text = isTipVisible ? string.Format(TextResources.PriceFormattedText, tip) : string.Empty;

        DiscountDollarsContainer.IsVisible = isDiscountDollarsVisible;
        DiscountDollarsLabel.Text = isDiscountDollarsVisible ? string.Format(TextResources.CheckoutPopupOrderDetailsDiscountFormattedPriceText, discountDollars) : string.Empty;

        SetProducts(onlineOrder);
        SetDiscount(onlineOrder);
        SetPaidWith(onlineOrder);
        // A balance set before the order was ignored by its own callback, so the points row is
        // rebuilt here now that an order exists.
        OnBalanceModelChanged();
        OnRedeemedJalriLorBalanceChanged();
        // IsPastOrder is a computed property, so its change is raised by hand after each new
        // order.
        OnPropertyChanged(nameof(IsPastOrder));

        // Only customer-visible surcharges are listed. A null Surcharges gives an empty list,
        // which hides the section.
        var surcharges = (onlineOrder.Surcharges?.Where(surcharge => surcharge.IsVisibleForCustomer) ?? []).ToList();
        SurchargesStackLayout.IsVisible = surcharges.Count > 0;
        BindableLayout.SetItemsSource(SurchargesStackLayout, surcharges);
    }

    private void CleanOnlineOrder()
    {
        SubtotalAndTaxLabel.Text = string.Empty;
        TotalToPayLabel.Text = string.Empty;
        TipLabel.Text = string.Empty;
        TipContainer.IsVisible = false;
        PointsLabel.Text = string.Empty;
        PointsRedeemedContainer.IsVisible = false;
        ClearProducts();
        BindableLayout.SetItemsSource(MenuFlowActivationsStackLayout, Enumerable.Empty<OnlineOrderMenuFlowActivation>());
        MenuFlowActivationsStackLayout.IsVisible = false;
        ClearDiscount();
        ClearPaidWith();
    }

    private void OnBalanceModelChanged()
    {
        if (BalanceModel is null || OnlineOrder is null)
        {
            return;
        }

        var pointsRedemptionSummary = OnlineOrder.PointsRedemptionSummary;
        // This is false when the summary is null or its transactions are null or empty.
        var hasPointsTransaction = !(pointsRedemptionSummary?.PointsTransactions.IsNullOrEmpty() ?? true);

        // For past orders the row shows when points transactions exist. For current orders it
        // shows when the redemption request, known to be non-null here, has entries.
        PointsRedeemedContainer.IsVisible = IsPastOrder
            ? hasPointsTransaction
            : !OnlineOrder.PointsRedemptionRequest.IsNullOrEmpty();
        // The card's display mode picks a money amount or a points count. Past orders read the
        // summary totals, current orders read the calculation result, and a null amount prints as
        // 0.
        var points = IsPastOrder
            ? BalanceModel.CardBalanceDisplayMode == BalanceDisplayMode.Currency
                ? OnlineOrder.PointsRedemptionSummary?.MoneyEquivalentTotal
                : OnlineOrder.PointsRedemptionSummary?.PointsSpentTotal
            : BalanceModel.CardBalanceDisplayMode == BalanceDisplayMode.Currency
                ? OnlineOrder.PointsCalculationResult.PointsCost?.MoneyEquivalent
                : OnlineOrder.PointsCalculationResult.PointsCost?.Points;
        PointsLabel.Text = string.Format(TextResources.CheckoutPopupOrderDetailsPointsFormatText, points ?? 0);
    }

    private void OnRedeemedJalriLorBalanceChanged()
    {
        // Same formulas as OnOnlineOrderChanged, minus the wallet credit. Example: unplaced,
        // TotalLeftToPay 20 and credit 7.5 gives 12.5.
        var totalToPay = IsPlacedOrder
            ? OnlineOrder.GetTotalWithTip() - (OnlineOrder.PointsRedemptionSummary?.MoneyEquivalentTotal ?? 0) - RedeemedJalriLorBalance
            : (OnlineOrder.TotalLeftToPay ?? 0) - RedeemedJalriLorBalance;
        TotalToPayLabel.Text = string.Format(TextResources.PriceFormattedText, totalToPay);
    }

    private void SetProducts(OnlineOrderBusinessModel onlineOrder)
    {
        // Meals are listed by their activations, under the items.
        var menuFlowActivations = (onlineOrder.MenuFlowActivations ?? []).ToList();
        MenuFlowActivationsStackLayout.IsVisible = menuFlowActivations.Count > 0;
        BindableLayout.SetItemsSource(MenuFlowActivationsStackLayout, menuFlowActivations);

        // Items hidden from the user are dropped. The query is lazy, so it is enumerated once by
        // IsNullOrEmpty and again by the layout.
        var items = onlineOrder.GetItemsWithoutMenuFlowItems().Where(itemModel => !itemModel.IsHiddenFromUser);
        if (items.IsNullOrEmpty())
        {
            ClearProducts();
            return;
        }

        ProductsStackLayout.IsVisible = true;
        BindableLayout.SetItemsSource(ProductsStackLayout, items);
    }

    private void SetDiscount(OnlineOrderBusinessModel onlineOrder)
    {
        // Only redemptions whose result reports no error are shown. A null OrderRewardRedemptions
        // leaves discounts null, which clears the section.
        var discounts = onlineOrder.OrderRewardRedemptions?
            .Where(redemption => redemption.Result.Error == RewardRedemptionError.None)
            .Select(x => x.Result).ToList();
        if (discounts.IsNullOrEmpty())
        {
            ClearDiscount();
            return;
        }

        // Two or more Amount discounts are merged into one row appended after the others. Example:
        // amounts 2 and 3 become one row of 5. That row carries only AmountApplied and
        // DiscountType.
        if (discounts.Count(x => x.DiscountType == RewardDiscountType.Amount) > 1)
        {
            var combinedDiscount = discounts
                .Where(result => result.DiscountType == RewardDiscountType.Amount)
                .Sum(discount => discount.AmountApplied);
            var moneyAmountDiscount = new RewardRedemptionResultModel
            {
                AmountApplied = combinedDiscount,
                DiscountType = RewardDiscountType.Amount,
            };
            var discountsWithoutMoneyAmount = discounts.Where(x => x.DiscountType != RewardDiscountType.Amount).ToList();
            discountsWithoutMoneyAmount.Add(moneyAmountDiscount);

            BindableLayout.SetItemsSource(DiscountSection, discountsWithoutMoneyAmount);
            DiscountSection.IsVisible = true;
            return;
        }

        // With zero or one Amount discount, the results are bound unchanged in their original
        // order.
        BindableLayout.SetItemsSource(DiscountSection, discounts);
        DiscountSection.IsVisible = true;
    }

    private void SetPaidWith(OnlineOrderBusinessModel onlineOrder)
    {
        var pointsRedemptionSummary = onlineOrder.PointsRedemptionSummary;
        // A points payment takes precedence over any card. It shows text only, so the card image
        // is cleared.
        if ((pointsRedemptionSummary?.PointsSpentTotal ?? 0) > 0)
        {
            PaidWithImage.Source = null;
            PaidWithSection.IsVisible = true;
            PaidWithLabel.Text = TextResources.CheckoutOrderDetailsMemberPointsText;
            return;
        }

        // Only the first media's card type is used. No media or an Unknown type hides the section.
        var creditCardType = onlineOrder.Medias?.FirstOrDefault()?.CreditCardType ?? CreditCardType.Unknown;
        if (creditCardType == CreditCardType.Unknown)
        {
            ClearPaidWith();
            return;
        }

        PaidWithLabel.Text = creditCardType.ToName();
        PaidWithImage.Source = creditCardType.ToImageSource();
        PaidWithSection.IsVisible = true;
    }

    private void ClearProducts()
    {
        // An empty typed sequence is bound instead of null, so the previous rows are removed.
        BindableLayout.SetItemsSource(ProductsStackLayout, Enumerable.Empty<OnlineOrderItemModel>());
        ProductsStackLayout.IsVisible = false;
    }

    private void ClearDiscount()
    {
        DiscountSection.IsVisible = false;
        BindableLayout.SetItemsSource(DiscountSection, Enumerable.Empty<RewardRedemptionResultModel>());
    }

    private void ClearPaidWith()
    {
        PaidWithSection.IsVisible = false;
        PaidWithLabel.Text = string.Empty;
        PaidWithImage.Source = null;
    }
}

/*
 * Drives the order summary view model against a fake local HTTPS backend whose Backend handler
 * answers the recalculation and delivery quote calls and returns 404 for any other path. Each test
 * builds an app, opens a store, starts an order and fills the cart. It then shows the view model
 * and waits for the result before checking totals, the wallet split or the cart. The handler's
 * fees are fixed, so every expected total can be worked out by hand from the cart.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Product;
using ApiService.Services.Subjects;
using BusinessLogic.Core.Models;
using Newtonsoft.Json;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.ViewModels;
using Tests.ApiService.Core;

namespace Tests.SolbeLio;

/// <summary>
/// The order summary as the app builds it, against a backend that prices the order it is sent:
/// the items at their unit price, a service fee of 1.00 and, for a delivery, the courier's fee of
/// 5.00; it turns down every upsell.
/// </summary>
public class OrderSummaryTests
{
    /// <summary>
    /// The first test opens its store with this order type id, so the handler marks that order as a
    /// delivery and adds the 5.00 courier fee.
    /// </summary>
    private const int DeliveryOrderType = 2;

    private static (int, string) Backend(LocalHttpsServer.Request request)
    {
        if (request.Path.StartsWith("/api/v3/onlineOrders/Recalculate"))
        {
            // The handler prices exactly the order the app sends, so the expected totals follow
            // from the cart alone.
            var order = JsonConvert.DeserializeObject<OnlineOrderBusinessModel>(request.Body)!;
            order.IsDelivery = order.OrderTypeId == DeliveryOrderType;
            foreach (var item in order.Items)
            {
                item.GrossValue = item.UnitPrice * item.Quantity;
                // Items sent with an upsell flow id are marked as an upsell that cannot be
                // activated; plain items get no validation result.
                item.UpsellValidationResult = item.UpsellMenuFlowId is null ? null : MenuFlowUpsellValidationResult.CannotActivateUpsell;
            }

            List<OnlineOrderSurchargeModel> surcharges = [new() { CustomerFriendlyName = "Service fee", SurchargeType = OrderSurchargeType.Product, Value = 1m, AmountApplied = 1m }];
            if (order.IsDelivery)
            {
                surcharges.Add(new() { CustomerFriendlyName = "Delivery", DeliveryProvider = DeliveryProviderType.Uber, SurchargeType = OrderSurchargeType.Product, Value = 5m, AmountApplied = 5m });
            }

            order.Surcharges = surcharges;
            // For the first test, 2 x 4.50 + 3.00 gives 12.00 for the items. Adding the 1.00
            // service fee and the 5.00 courier fee gives 18.00.
            order.TotalGrossValue = order.Items.Sum(item => item.GrossValue) + surcharges.Sum(surcharge => surcharge.AmountApplied);
            order.TotalLeftToPay = order.TotalGrossValue;
            return (200, JsonConvert.SerializeObject(order));
        }

        // The courier's quote keeps the fees the recalculation gave.
        if (request.Path.StartsWith("/api/v3/onlineOrders/QuoteDelivery"))
        {
            return (200, JsonConvert.SerializeObject(JsonConvert.DeserializeObject<QuoteDeliveryRequestModel>(request.Body)!.Order));
        }

        // Any path the handler does not price gets 404 with a JSON message body.
        return (404, """{"Message":"Not found"}""");
    }

    [Fact]
    public async Task The_summary_shows_the_courier_fee_apart_and_lets_the_wallet_pay_at_most_what_is_left()
    {
        using var app = new SolbeLioApp(Backend);
        // Publishes an API version with the Delivery and JalriLor features before the view model
        // is built.
        app.Get<ApiInfoSubject>().OnNext(new ApiInfo(new ApiVersion("24.1.0"), [Feature.Delivery, Feature.JalriLor]));
        // The wallet starts at 10.00, below the 18.00 total, so a card is still needed at first.
        var member = app.SignIn(walletBalance: 10m);
        var store = app.OpenLocation(12, DeliveryOrderType, OrderTypeCategory.Delivery);
        var order = app.Get<SolbeLioCurrentOrder>();
        order.StartOrder(store, store.OrderTypes.OfType<NorratecOrderTypeModel>().Single(), deliveryAddress: null);
        var coffee = SolbeLioApp.Product(5, "Flat White", 4.50m);
        coffee.Quantity = 2;
        order.Cart.Add(coffee);
        order.Cart.Add(SolbeLioApp.Product(6, "Muffin", 3.00m));

        using var viewModel = app.Get<OrderSummaryViewModel>();
        await viewModel.OnAppearedAsync();
        // Waits until the recalculated order is set before any total is read.
        await SolbeLioApp.UntilAsync(() => viewModel.RecalculatedOnlineOrder is not null);

        Assert.Equal(18.00m, viewModel.RecalculatedOnlineOrder!.TotalLeftToPay);
        // The 5.00 shows that DeliveryTotal holds only the courier fee, not the 1.00 service fee.
        Assert.Equal(5.00m, viewModel.DeliveryTotal);
        Assert.True(viewModel.IsPaymentMethodRequired);

        // A wallet of 10.00 pays 10.00 and leaves 8.00 for a card.
        viewModel.IsJalriLorPaymentSelected = true;
        Assert.Equal(10.00m, viewModel.RedeemedJalriLorBalance);
        Assert.True(viewModel.IsPaymentMethodRequired);

        // A wallet of 40.00 pays the 18.00 left and no card is needed.
        member.UpdateWalletBalance(new SolbeLioMemberWalletBalance(40m));
        // Deselecting drops the redeemed amount to 0. Reselecting takes it from the new balance of
        // 40.00, capped at the 18.00 left.
        viewModel.IsJalriLorPaymentSelected = false;
        Assert.Equal(0m, viewModel.RedeemedJalriLorBalance);
        viewModel.IsJalriLorPaymentSelected = true;
        Assert.Equal(18.00m, viewModel.RedeemedJalriLorBalance);
        Assert.False(viewModel.IsPaymentMethodRequired);
    }

    [Fact]
    public async Task An_upsell_the_server_turns_down_leaves_the_bag_and_an_error_says_so()
    {
        using var app = new SolbeLioApp(Backend);
        // Order type 1 in the pickup category is not a delivery, so the handler adds only the 1.00
        // service fee.
        var store = app.OpenLocation(12, 1, OrderTypeCategory.Pickup);
        var order = app.Get<SolbeLioCurrentOrder>();
        order.StartOrder(store, store.OrderTypes.OfType<NorratecOrderTypeModel>().Single(), deliveryAddress: null);
        order.Cart.Add(SolbeLioApp.Product(6, "Muffin", 3.00m));
        // Unlike the muffin, this item is built with an upsell, which the handler turns down.
        order.Cart.Add(new SolbeLioProduct(new ProductRecipeModel { ProductId = 5, Plu = 105, ProductName = "Flat White", Price = 4.50m, ProductSizeOptions = [] },
            new SolbeLioUpsellProduct(9, new MenuFlowUpsellProductModel { ProductId = 5, Plu = 105, Price = 2.00m })));

        using var viewModel = app.Get<OrderSummaryViewModel>();
        await viewModel.OnAppearedAsync();
        // Waits until the cart holds a single item once the turned-down item has been dropped.
        await SolbeLioApp.UntilAsync(() => order.Cart.TotalCount == 1);
        // The toast is matched on both its error state and the checkout error text.
        await SolbeLioApp.UntilAsync(() => app.Toasts.Shown.Contains((ToasterState.Error, TextResources.CheckoutPlacingOrderErrorText)));
    }
}

/*
 * Drives RewardsViewModel against a backend whose active-rewards answer holds sale and item
 * discounts in the not-redeemed, redeemed and pending states. The first test shows rewards are
 * fetched only for a signed-in member with rewards enabled, and that only not-redeemed ones are
 * listed. The second starts a pickup order, then opens rewards through OpenRewardCommand.
 * PopupRecorder results stand for the member's choice in the reward popup, and ToastTexts reads
 * the resulting messages back from the recorded toaster popups.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Models.Rewards;
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.OrderingModule.Models;
using SolbeLio.RewardsModule.NavigationModels;
using SolbeLio.RewardsModule.ViewModels;
using Tests.ApiService.Core;

namespace Tests.SolbeLio;

/// <summary>
/// The rewards page as the app builds it, against a backend that holds a member's rewards in
/// every redemption state.
/// </summary>
public class RewardsTests
{
    /// <summary>
    /// Backend and the assertions both match this with StartsWith, so any query string after the
    /// path still counts.
    /// </summary>
    private const string ActiveRewards = "/api/v3/members/my/Rewards/Active";

    /// <summary>
    /// One reward of each kind is NotRedeemed; the others are Redeemed and Pending. A correct
    /// filter therefore leaves only TENOFF and FREECOFFEE.
    /// </summary>
    private static (int, string) Backend(LocalHttpsServer.Request request) => request.Path.StartsWith(ActiveRewards)
        ? (200, JsonConvert.SerializeObject(new GetMemberRewardsResponseModel
        {
            SaleDiscountRewards =
            [
                new() { RewardId = "TENOFF", CustomerFriendlyName = "10% off", DiscountType = RewardDiscountType.Percentage, DiscountValue = 10, RedemptionStatus = RewardRedemptionStatus.NotRedeemed },
                new() { RewardId = "USED", CustomerFriendlyName = "Used", DiscountType = RewardDiscountType.Amount, DiscountValue = 5, RedemptionStatus = RewardRedemptionStatus.Redeemed }
            ],
            ItemDiscountRewards =
            [
                new() { RewardId = "FREECOFFEE", CustomerFriendlyName = "Free coffee", DiscountType = RewardDiscountType.Percentage, DiscountValue = 100, RedemptionStatus = RewardRedemptionStatus.NotRedeemed },
                new() { RewardId = "WAITING", CustomerFriendlyName = "Pending", DiscountType = RewardDiscountType.Amount, DiscountValue = 2, RedemptionStatus = RewardRedemptionStatus.Pending }
            ]
        }))
        : (404, """{"Message":"Not found"}""");

    /// <summary>
    /// Toasts here are shown as ToasterViewModel popups. Each one's parameter is read as a
    /// ToasterNavigationModel and its title kept, in the order the popups were shown.
    /// </summary>
    private static string[] ToastTexts(SolbeLioApp app) => app.Popups.Shown
        .Where(popup => popup.ViewModel == typeof(ToasterViewModel))
        .Select(popup => ((ToasterNavigationModel)popup.Parameter!).TitleText).ToArray();

    [Fact]
    public async Task Only_a_signed_in_member_of_a_brand_with_rewards_gets_rewards_and_only_those_not_yet_redeemed()
    {
        using var app = new SolbeLioApp(Backend);
        using var viewModel = app.Get<RewardsViewModel>();

        // No member is signed in yet, so refreshing sends no rewards request.
        await ((IAsyncRelayCommand)viewModel.RefreshCommand).ExecuteAsync(null);
        Assert.DoesNotContain(app.Api.Server.Requests, request => request.Path.StartsWith(ActiveRewards));

        // A signed-in member still gets no request while the brand has rewards disabled. The
        // setting is changed on the shared instance after the view model exists.
        app.Settings.IsRewardsEnabled = false;
        app.SignIn();
        await ((IAsyncRelayCommand)viewModel.RefreshCommand).ExecuteAsync(null);
        Assert.DoesNotContain(app.Api.Server.Requests, request => request.Path.StartsWith(ActiveRewards));

        app.Settings.IsRewardsEnabled = true;
        await ((IAsyncRelayCommand)viewModel.RefreshCommand).ExecuteAsync(null);
        // The refresh completes before the list is filled, so the test polls for it.
        await SolbeLioApp.UntilAsync(() => viewModel.Rewards?.Count > 0);
        // Sale discounts come before item discounts, and the redeemed and pending entries are left
        // out.
        Assert.Equal(["TENOFF", "FREECOFFEE"], viewModel.Rewards!.Select(reward => reward.Id));
    }

    [Fact]
    public async Task A_reward_is_applied_once_to_an_order_with_items_a_sale_discount_to_the_order_an_item_discount_to_a_product()
    {
        using var app = new SolbeLioApp(Backend);
        app.SignIn();
        var order = app.Get<SolbeLioCurrentOrder>();
        // OpenLocation gives the store exactly one order type, which is why the Single call below
        // finds one.
        var store = app.OpenLocation(12, 1, OrderTypeCategory.Pickup);
        order.StartOrder(store, store.OrderTypes.OfType<global::BusinessLogic.Core.Models.NorratecOrderTypeModel>().Single(), deliveryAddress: null);
        using var viewModel = app.Get<RewardsViewModel>();
        await ((IAsyncRelayCommand)viewModel.RefreshCommand).ExecuteAsync(null);
        await SolbeLioApp.UntilAsync(() => viewModel.Rewards?.Count == 2);
        var saleDiscount = viewModel.Rewards!.OfType<NorratecSaleDiscountReward>().Single();
        var itemDiscount = viewModel.Rewards!.OfType<NorratecItemDiscountReward>().Single();

        // The member declines in the reward popup: nothing happens.
        await ((IAsyncRelayCommand)viewModel.OpenRewardCommand).ExecuteAsync(saleDiscount);
        Assert.Null(order.Cart.SaleDiscountReward);
        Assert.Empty(ToastTexts(app));

        // A true result stands for the member confirming in the popup.
        app.Popups.Results[typeof(RewardViewModel)] = new RewardPopupResultModel(true);
        await ((IAsyncRelayCommand)viewModel.OpenRewardCommand).ExecuteAsync(saleDiscount);
        await ((IAsyncRelayCommand)viewModel.OpenRewardCommand).ExecuteAsync(itemDiscount);
        Assert.Null(order.Cart.SaleDiscountReward);
        // With an empty cart both rewards are rejected with the same no-item toast, one toast
        // each, and no sale discount is applied.
        Assert.Equal([TextResources.RewardNoItemInCartErrorText, TextResources.RewardNoItemInCartErrorText], ToastTexts(app));

        var coffee = SolbeLioApp.Product(5, "Flat White", 4.50m);
        order.Cart.Add(coffee);
        await ((IAsyncRelayCommand)viewModel.OpenRewardCommand).ExecuteAsync(saleDiscount);
        await ((IAsyncRelayCommand)viewModel.OpenRewardCommand).ExecuteAsync(itemDiscount);
        Assert.Equal("TENOFF", order.Cart.SaleDiscountReward?.Id);
        Assert.Equal("FREECOFFEE", coffee.ItemDiscountReward?.Id);
        // FREECOFFEE is 100 percent off, so the 4.50 coffee's total drops to 0.
        Assert.Equal(0m, coffee.TotalPrice);

        await ((IAsyncRelayCommand)viewModel.OpenRewardCommand).ExecuteAsync(saleDiscount);
        await ((IAsyncRelayCommand)viewModel.OpenRewardCommand).ExecuteAsync(itemDiscount);
        // Applying the same rewards again gives a different toast for each kind. The range [^2..]
        // keeps only the last two toasts, because earlier ones stay in the recorder.
        Assert.Equal([TextResources.RewardAlreadyInCartText, TextResources.RewardAlreadyAssignedToProductText], ToastTexts(app)[^2..]);
    }
}

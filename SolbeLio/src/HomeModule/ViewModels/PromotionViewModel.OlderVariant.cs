/*
 * Popup view model that shows one promotion and acts on its bottom button. InitializeAsync must
 * run before the button is used: it stores the promotion from the navigation model and logs a view
 * analytics event. The button then branches on the promotion type. LearnMore opens the promotion
 * URL in an external browser. OrderNow closes the popup with a true result and then publishes the
 * promotion item to the shared product subject.
 */
using System;
using System.Threading.Tasks;
using SolbeLio.CoreModule.BaseObjects;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.OrderingModule.Subjects;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models.Analytics;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.OrderingModule.Extensions;
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.HomeModule.ViewModels;

public class PromotionViewModel : SolbeLioPopupViewModelBase<PromotionResultModel>, IInitializeWith<PromotionNavigationModel>
{
    private readonly ProductToDisplaySubject _productToDisplaySubject;
    private readonly IExternalBrowserService _externalBrowserService;
    private readonly INorratecAnalyticsService _norratecAnalyticsService;

    private SolbeLioPromotion _promotion;

    public SolbeLioPromotion Promotion
    {
        get => _promotion;
        private set => SetProperty(ref _promotion, value);
    }

    #region Constructor

    public PromotionViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        ProductToDisplaySubject productToDisplaySubject,
        IExternalBrowserService externalBrowserService,
        INorratecAnalyticsService norratecAnalyticsService)
        : base(navigationService, popupService)
    {
        _productToDisplaySubject = productToDisplaySubject;
        _externalBrowserService = externalBrowserService;
        _norratecAnalyticsService = norratecAnalyticsService;

        // Promotion is read directly here, so the command relies on InitializeAsync having set it
        // first.
        BottomButtonCommand = new AsyncRelayCommand(OnBottomButtonCommandAsync);
    }

    #endregion

    #region IInitializeWith interface implementation

    public async Task InitializeAsync(PromotionNavigationModel promotionNavigationModel)
    {
        Promotion = promotionNavigationModel.Promotion;

        // The event carries one item, built with Yield, when the promotion has an item, and an
        // empty array otherwise.
        _norratecAnalyticsService.LogEvent(new ViewPromotionNorratecAnalyticsEvent(
            Promotion.Id,
            Promotion.Title,
            Promotion.PromotionItem != null
                ? Promotion.PromotionItem.ToNorratecAnalyticsEventItemModel().Yield()
                : Array.Empty<NorratecAnalyticsEventItemModel>()));

        // Nothing asynchronous happens here, so the task completes synchronously.
        await Task.CompletedTask;
    }

    #endregion

    #region Private helpers

    private async Task OnBottomButtonCommandAsync()
    {
        switch (Promotion.Type)
        {
            case PromotionType.LearnMore:
                await HandleLearnMoreAsync();

                break;

            case PromotionType.OrderNow:
                HandleOrderNow();

                break;

            default:
                // Any type other than LearnMore or OrderNow throws here, and the exception
                // surfaces through the command.
                throw new ArgumentOutOfRangeException(nameof(Promotion.Type), Promotion.Type, $"{Promotion.Type} is not supported.");
        }
    }

    private async Task HandleLearnMoreAsync()
    {
        await _externalBrowserService.OpenAsync(Promotion.Url);
    }

    private void HandleOrderNow()
    {
        // An OrderNow promotion without an item does nothing, and the popup stays open.
        if (Promotion.PromotionItem == null)
        {
            return;
        }

        // The popup is closed before subscribers receive the item.
        ClosePopup(new PromotionResultModel(true));

        _productToDisplaySubject.OnNext(Promotion.PromotionItem);
    }

    #endregion
}

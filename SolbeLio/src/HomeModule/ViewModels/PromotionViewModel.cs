/*
 * Popup view model that shows one promotion passed in through navigation and acts on its bottom
 * button according to the promotion type. InitializeAsync stores the promotion and logs a
 * view-promotion analytics event, and it must run before the command because Promotion is only set
 * there. LearnMore opens the promotion URL in the external browser. OrderNow closes the popup with
 * a start-order result and publishes the promotion's item to the product-to-display subject, and
 * any other type throws.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Subjects;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Models;
using MITAREL.Analytics.Abstractions.Models.Events;
using MITAREL.Agnostics.Extensions;
using SolbeLio.OrderingModule.Extensions;

namespace SolbeLio.HomeModule.ViewModels
{
    public class PromotionViewModel : NorratecPopupViewModelBase<PromotionResultModel>, IInitializeWith<PromotionNavigationModel>
    {
        /// <summary>
        /// Publishing to this subject is how OrderNow passes the promoted item on to whatever
        /// subscribes to it.
        /// </summary>
        private readonly ProductToDisplaySubject _productToDisplaySubject;
        private readonly IExternalBrowserService _externalBrowserService;
        private readonly IMitarelAnalyticsService _mitarelAnalyticsService;
        
        private SolbeLioPromotion _promotion;
        public SolbeLioPromotion Promotion
        {
            get => _promotion;
            private set => SetProperty(ref _promotion, value);
        }

        public ICommand BottomButtonCommand { get; }

        public PromotionViewModel(IAppNavigationService navigationService,
            IPopupService popupService,
            ProductToDisplaySubject productToDisplaySubject,
            IExternalBrowserService externalBrowserService,
            IMitarelAnalyticsService mitarelAnalyticsService)
            : base(navigationService, popupService)
        {
            _productToDisplaySubject = productToDisplaySubject;
            _externalBrowserService = externalBrowserService;
            _mitarelAnalyticsService = mitarelAnalyticsService;

            BottomButtonCommand = new AsyncRelayCommand(OnBottomButtonCommandAsync);
        }

        public async Task InitializeAsync(PromotionNavigationModel promotionNavigationModel)
        {
            Promotion = promotionNavigationModel.Promotion;

            // The event carries the promotion's item, converted and wrapped as a one-element
            // sequence, or an empty array when PromotionItem is null, so promotions without an
            // item still log the view.
            _mitarelAnalyticsService.LogEvent(new ViewPromotionMitarelAnalyticsEvent(Promotion.Id, Promotion.Title, Promotion.PromotionItem?.ToNorratecAnalyticsEventItemModel().Yield() ?? Array.Empty<MitarelAnalyticsEventItemModel>()));

            await Task.CompletedTask;
        }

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
                    // Any promotion type other than LearnMore and OrderNow throws from the
                    // command.
                    throw new ArgumentOutOfRangeException(nameof(Promotion.Type), Promotion.Type, $"{Promotion.Type} is not supported.");
            }
        }

        private async Task HandleLearnMoreAsync()
        {
            await _externalBrowserService.OpenAsync(Promotion.Url);
        }

        private void HandleOrderNow()
        {
            // An OrderNow promotion without an item does nothing: the popup stays open and nothing
            // is published.
            if (Promotion.PromotionItem == null)
            {
                return;
            }

            // The popup is closed with shouldStartOrder set before the item is published, so
            // subscribers receive the product after the popup has started closing.
            ClosePopup(new PromotionResultModel(shouldStartOrder: true));

            _productToDisplaySubject.OnNext(Promotion.PromotionItem);
        }
    }
}

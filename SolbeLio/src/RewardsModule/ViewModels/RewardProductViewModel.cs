/*
 * Popup view model for customising a product reward before it goes into the cart. InitializeAsync
 * must run first. In New mode it loads the product, from the API if the reward has none, sets its
 * quantity to one and logs a view event. In edit mode it works on a copy of the reward's product.
 * The add and save commands write the edited product back onto the reward, update the current
 * order's cart and close the popup.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Reactive.Disposables;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models;
using BusinessLogic.Core.Models.Rewards;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Interfaces.Models.Analytics;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.RewardsModule.Models;
using SolbeLio.RewardsModule.NavigationModels;

namespace SolbeLio.RewardsModule.ViewModels
{
    public class RewardProductViewModel : ProductCustomisationViewModelBase,
                                          IInitializeWith<RewardProductPopupNavigationModel>,
                                          IDisposable
    {
        private readonly CompositeDisposable _disposable;
        private readonly ISolbeLioProductService _solbeLioProductService;
        private readonly SolbeLioCurrentOrder _currentOrder;
        private readonly INorratecAnalyticsService _norratecAnalyticsService;
        private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;

        /// <summary>
        /// Guards Dispose so that a second call does nothing.
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// The reward passed in at initialisation; the commands mutate it and put it in the cart.
        /// </summary>
        private SolbeLioProductReward _reward;
        private ItemPopupMode _mode;
        public bool ShouldShowAverageDailyIntake { get; }

        public bool ShouldAllowSpecialInstructions { get; }

        public ItemPopupMode Mode
        {
            get => _mode;
            // SetProperty raises the change notification so that bindings follow the mode.
            private set => SetProperty(ref _mode, value);
        }

        public ICommand AddToOrderCommand { get; }

        public ICommand SaveEditedRewardCommand { get; }

        //Public Constructor

        public RewardProductViewModel(IAppNavigationService navigationService,
                                      IPopupService popupService,
                                      ISolbeLioInstanceSettings instanceSettings,
                                      ISolbeLioProductService solbeLioProductService,
                                      SolbeLioCurrentOrder currentOrder,
                                      INorratecAnalyticsService norratecAnalyticsService,
                                      ISolbeLioInstanceSettings solbeLioInstanceSettings) : base(navigationService,
                                                                                                     popupService)
        {
            _solbeLioProductService = solbeLioProductService;
            _currentOrder = currentOrder;
            _norratecAnalyticsService = norratecAnalyticsService;
            _solbeLioInstanceSettings = solbeLioInstanceSettings;
            _disposable = new CompositeDisposable();

            // These two flags are read from instanceSettings once, at construction. The currency
            // code for analytics comes from the separately injected solbeLioInstanceSettings
            // instead.
            ShouldShowAverageDailyIntake = instanceSettings.ShouldProductsShowAverageDailyIntake;
            ShouldAllowSpecialInstructions = instanceSettings.ShouldProductsAllowSpecialInstructions;

            AddToOrderCommand = new RelayCommand(OnAddToOrderCommand);
            SaveEditedRewardCommand = new RelayCommand(OnSaveEditedRewardCommand);
        }

        //Public Methods

        public async Task InitializeAsync(RewardProductPopupNavigationModel navigationData)
        {
            _reward = navigationData.ProductReward;
            Mode = navigationData.Mode;

            // Any mode other than New is treated as editing a reward already in the cart.
            if (Mode == ItemPopupMode.New)
            {
                await SetNewRewardProductAsync();
            }
            else
            {
                SetEditRewardProduct();
            }
        }

        //Helpers

        private async Task SetNewRewardProductAsync()
        {
            // A reward may arrive without its product, so the product is fetched for the current
            // order's location.
            if (_reward.Product is null)
            {
                //No product, get it from our API
                Product = await _solbeLioProductService.GetProductRewardAsync(_reward,
                                                                                _currentOrder.Location.LocationNo,
                                                                                _cancellationToken);

                // On cancellation, or when no product is found, the method returns early: no
                // quantity is set, no event is logged and no change notification is raised here.
                if (_cancellationToken.IsCancellationRequested || Product is null)
                {
                    return;
                }
            }
            else
            {
                //We already have the product
                Product = (SolbeLioProduct)_reward.Product;
            }

            // A new reward always starts at quantity one, whatever quantity the product carried.
            Product.Quantity = 1;

            //LogEvent of view_item on every view to this popup
            _norratecAnalyticsService.LogEvent(new ViewItemNorratecAnalyticsEvent(Product.TotalPrice,
                                                                        _solbeLioInstanceSettings.CurrencyCode,
                                                                        _reward.ToNorratecAnalyticsEventItemModel(_currentOrder.Location.LocationNo).Yield()));


            // Raised after Quantity was changed in place on the same instance, so bindings re-read
            // the product.
            OnPropertyChanged(nameof(Product));
        }

        private void SetEditRewardProduct()
        {
            // Edits happen on a copy, so the cart's product stays unchanged until
            // SaveEditedRewardCommand writes it back. The reward's product must be a
            // SolbeLioProduct or the cast throws.
            Product = (SolbeLioProduct)((SolbeLioProduct)_reward.Product).Copy(false);

            OnPropertyChanged(nameof(Product));
        }

        private void OnAddToOrderCommand()
        {
            // The reward takes the customised product before it goes into the cart.
            _reward.Product = Product;

            _currentOrder.Cart.Add(_reward);

            ClosePopup();
        }

        private void OnSaveEditedRewardCommand()
        {
            _reward.Product = Product;

            // The reward already holds the new product, so the same instance is passed as both the
            // item to replace and its replacement.
            _currentOrder.Cart.ReplaceItemWith(_reward, _reward);

            ClosePopup();
        }

        private void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            // Managed resources are released only on the disposing path, which Dispose() always
            // takes.
            if (disposing)
            {
                _disposable.Dispose();
            }

            _isDisposed = true;
        }

        // This code added to correctly implement the disposable pattern.
        // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }
    }
}

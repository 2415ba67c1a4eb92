/*
 * Drives a two-step popup for adding a gift card's balance to the wallet. In the EnterDetails
 * state the main button validates the card number and security code and, if a balance comes back,
 * moves to the ValidateCard state; pressed again there, it performs the top-up. The back button
 * closes the popup from EnterDetails and otherwise returns to it. Every state change goes through
 * the StateChange interaction, whose handler, registered in the constructor, sets State and resets
 * the shown balance.
 */
using System;
using System.Reactive;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using ReactiveUI;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Assignments;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace SolbeLio.CoreModule.ViewModels
{
    public sealed class TopUpWithGiftCardViewModel : NorratecPopupViewModelBase, IDisposable
    {
        /// <summary>
        /// Holds the StateChange handler registration so Dispose can remove it.
        /// </summary>
        private readonly CompositeDisposable _disposable;
        private readonly ISolbeLioAccountProviderService _solbeLioAccountProviderService;
        private readonly INotificationToasterManager _notificationToasterManager;
        private readonly SolbeLioWalletBalanceAssignment _solbeLioWalletBalanceAssignment;
        private readonly IAsyncHelper _asyncHelper;

        private bool _isDisposed;
        private TopUpWithGiftCardPopupState _state;
        private string _cardNumber;
        private string _securityCode;
        private decimal _giftCardBalance;
        private ValidationState _giftCardValidationState;
        private bool _isLoading;

        public Interaction<TopUpWithGiftCardPopupState, Unit> StateChange { get; }
        /// <summary>
        /// Computed rather than stored, so the CardNumber and SecurityCode setters must raise its
        /// change notification themselves.
        /// </summary>
        public bool IsButtonEnabled => !CardNumber.IsNullOrEmpty() && !SecurityCode.IsNullOrEmpty();
        
        public TopUpWithGiftCardPopupState State
        {
            get => _state;
            private set => SetProperty(ref _state, value);
        }

        public string CardNumber
        {
            get => _cardNumber;
            set => SetProperty(ref _cardNumber, value, () =>
            {
                OnPropertyChanged(nameof(IsButtonEnabled));
                // Any edit clears an earlier Error result, so a stale validation message does not
                // stay visible against new input.
                GiftCardValidationState = ValidationState.NotValidated;
            });
        }

        public string SecurityCode
        {
            get => _securityCode;
            set => SetProperty(ref _securityCode, value, () =>
            {
                OnPropertyChanged(nameof(IsButtonEnabled));
                GiftCardValidationState = ValidationState.NotValidated;
            });
        }

        public decimal GiftCardBalance
        {
            get => _giftCardBalance;
            private set => SetProperty(ref _giftCardBalance, value);
        }

        public ValidationState GiftCardValidationState
        {
            get => _giftCardValidationState;
            private set => SetProperty(ref _giftCardValidationState, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            private set => SetProperty(ref _isLoading, value);
        }

        public ICommand ButtonCommand { get; set; }

        public ICommand BackButtonCommand { get; set; }

        public TopUpWithGiftCardViewModel(
            IAppNavigationService navigationService, 
            IPopupService popupService,
            ISolbeLioAccountProviderService solbeLioAccountProviderService,
            INotificationToasterManager notificationToasterManager,
            SolbeLioWalletBalanceAssignment solbeLioWalletBalanceAssignment,
            IAsyncHelper asyncHelper) 
            : base(navigationService, popupService)
        {
            _solbeLioAccountProviderService = solbeLioAccountProviderService;
            _notificationToasterManager = notificationToasterManager;
            _solbeLioWalletBalanceAssignment = solbeLioWalletBalanceAssignment;
            _asyncHelper = asyncHelper;
            // A collection expression, which here creates an empty CompositeDisposable.
            _disposable = [];

            StateChange = new Interaction<TopUpWithGiftCardPopupState, Unit>();
            
            ButtonCommand = new AsyncRelayCommand(OnButtonCommandAsync);
            BackButtonCommand = new AsyncRelayCommand(OnBackButtonCommandAsync);

            SubscribeToObservables();
        }

        /// <summary>
        /// Subscribe to all observables.
        /// </summary>
        private void SubscribeToObservables()
        {
            // Interaction.Handle throws when no handler sets an output, so this handler must be
            // registered before either command can run; that is why the constructor calls this
            // method.
            StateChange.RegisterHandler(interaction =>
            {
                State = interaction.Input;
                
                if (State == TopUpWithGiftCardPopupState.EnterDetails)
                {
                    // Returning to EnterDetails drops the balance fetched for the previous card,
                    // so it is not shown for new input.
                    GiftCardBalance = 0.00M;
                }
                
                interaction.SetOutput(Unit.Default);
            }).DisposeWith(_disposable);
        }
        
        /// <summary>
        /// Executes when button command is executed.
        /// </summary>
        private async Task OnButtonCommandAsync()
        {
            if (State == TopUpWithGiftCardPopupState.EnterDetails)
            {
                if (await ValidateGiftCardAsync())
                {
                    // Only a response carrying a balance advances the popup; on failure it stays
                    // in EnterDetails with GiftCardValidationState set to Error.
                    await StateChange.Handle(TopUpWithGiftCardPopupState.ValidateCard);
                }
            }
            else
            {
                // Any state other than EnterDetails is treated as the confirm step.
                await TopUpWithGiftCardAsync();
            }
        }
        
        /// <summary>
        /// Executes when back button command is executed.
        /// </summary>
        private async Task OnBackButtonCommandAsync()
        {
            if (State == TopUpWithGiftCardPopupState.EnterDetails)
            {
                OnClosePopupCommand();
                return;
            }
            
            // From the confirm step, back goes to EnterDetails, which also zeroes GiftCardBalance
            // through the handler.
            await StateChange.Handle(TopUpWithGiftCardPopupState.EnterDetails);
        }

        /// <summary>
        /// Validates the gift card and gets the balance.
        /// </summary>
        private async Task<bool> ValidateGiftCardAsync()
        {
            IsLoading = true;
            // Resets an earlier Error before the request, so only this call's result is shown.
            GiftCardValidationState = ValidationState.NotValidated;

            var validateGiftCardResponse = await _solbeLioAccountProviderService.ValidateGiftCardAsync(CardNumber, SecurityCode);
            
            IsLoading = false;
            
            // A missing balance is the only failure signal read from the response; a balance of
            // 0.00 still counts as valid.
            if (!validateGiftCardResponse.Balance.HasValue)
            {
                GiftCardValidationState = ValidationState.Error;
                return false;
            }
            
            GiftCardBalance = validateGiftCardResponse.Balance.Value;
            return true;
        }

        /// <summary>
        /// Top up with gift card.
        /// </summary>
        private async Task TopUpWithGiftCardAsync()
        {
            IsLoading = true;
            var isSuccessful = await _solbeLioAccountProviderService.TopUpWithGiftCardAsync(CardNumber, SecurityCode);
            
            IsLoading = false;

            if (!isSuccessful)
            {
                // On failure the popup stays open in its current state, so the user can retry.
                await _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText);
                return;
            }
            
            // The wallet refresh runs detached with CancellationToken.None and forceRefresh, so
            // closing the popup does not wait for it and does not cancel it.
            _asyncHelper.FireTaskAndForget(() => _solbeLioWalletBalanceAssignment.GetWalletBalanceAsync(CancellationToken.None, forceRefresh: true));
            OnClosePopupCommand();
            // Shown after the popup closes and sent to the Shell toaster type rather than the
            // popup's own.
            await _notificationToasterManager.ShowNotificationAsync(ToasterState.Success, TextResources.TopUpWithGiftCardPopupTopUpSuccessText, null,
                NotificationToasterType.Shell);
        }
        
        /// <summary>
        /// Guarded by _isDisposed, so repeated Dispose calls are harmless.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }
            
            if (disposing)
            {
                _disposable.Dispose();
            }

            _isDisposed = true;
        }
        
        public void Dispose()
        {
            Dispose(true);
        }
    }
}

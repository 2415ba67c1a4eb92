/*
 * Switches the popup between a list for choosing a payment method and a form for adding a new card
 * by running one combined cross-fade and slide animation each time the view model's StateChange
 * interaction fires. The constructor loads the XAML, pads the add-card button on Android, then
 * subscribes. Both subscriptions go into one CompositeDisposable that is released in Dispose. The
 * add-card button slides up into view with the add-card form and back down out of view with the
 * choose view. A back press in the add-card state returns to the choose view.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.ViewModels;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.Maui.CoreModule.BaseObjects;

namespace SolbeLio.Maui.OrderingModule.Popups {
    public partial class ChoosePaymentMethodPopup : SolbeLioPopup<ChoosePaymentMethodViewModel>
    {
        private const string ChangeViewStateAnimationName = "ChangeViewStateAnimation";
        /// <summary>
        /// Outgoing views slide to this offset and incoming views start from it: the choose view
        /// moves to -30 and the add-card view to +30.
        /// </summary>
        private const int MaxViewTranslationX = 30;
        private const int ChangeViewAnimationDuration = 300;
        /// <summary>
        /// Fractions of the 300 ms run: fade-outs cover 0 to 0.66 (0 to 198 ms) and fade-ins cover
        /// 0.43 to 1 (129 to 300 ms), so the two overlap between 129 and 198 ms.
        /// </summary>
        private const double FadeOutAnimationFinishTimeRatio = 0.66;
        private const double FadeInAnimationBeginningTimeRatio = 0.43;
        private readonly CompositeDisposable _disposable;
        private bool _isDisposed;

        protected override View BottomElementToApplySafeArea => MainGridView;

        public DoubleCollection BorderDashPattern { get; } = [2, 2];
        
        public ChoosePaymentMethodPopup(ChoosePaymentMethodViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            InitializeComponent();
            // Reads _safeArea, which the base constructor has already prepared.
            if (DeviceInfo.Current.Platform == DevicePlatform.Android)
            {
                AddCardButton.AdditionalBottomPadding = _safeArea.Bottom;
            }

            // Must exist before SubscribeToObservables, which adds each subscription to it through
            // DisposeWith.
            _disposable = new CompositeDisposable();
            SubscribeToObservables();
        }
        
        private void SubscribeToObservables()
        {
            // Output is set as soon as the animation is committed, so the view model's interaction
            // completes when the transition starts, not when it ends.
            ViewModel.StateChange
                .RegisterHandler(interaction =>
                {
                    ChangeView(interaction.Input);
                    interaction.SetOutput(Unit.Default);
                })
                .DisposeWith(_disposable);
            
            AddCardButton.GetSizeChangedObservable()
                .Subscribe(size =>
                {
                    // Pushes the button below its resting place by its own height plus the bottom
                    // inset, e.g. height 56 and inset 34 give 90.
                    AddCardButton.TranslationY = size.Height + _safeArea.Bottom;
                })
                .DisposeWith(_disposable);
        }

        private void ChangeView(ChooseCardPopupState state)
        {
            Animation animation;

            switch (state)
            {
                case ChooseCardPopupState.AddNewCardView:
                    animation = GetShowAddNewCardView();
                    break;
                case ChooseCardPopupState.ChooseCardView:
                    animation = GetShowChooseCardView();
                    break;
                default:
                    // Any other enum value throws.
                    throw new ArgumentOutOfRangeException(nameof(state), state, $"{state} is not supported.");
            }

            // A commit under the same name on this popup replaces a transition that is still
            // running. It runs at 16 ms per frame for 300 ms with SinIn easing.
            animation.Commit(this, ChangeViewStateAnimationName, 16, ChangeViewAnimationDuration, Easing.SinIn);
        }
        
        private Animation GetShowChooseCardView()
        {
            var animation = new Animation();

            // Starts from the current opacity, so an interrupted transition continues without a
            // jump. The visibility swap waits for the fade-out to finish.
            animation.Add(0, FadeOutAnimationFinishTimeRatio, new Animation(v => AddNewCardView.Opacity = v, AddNewCardView.Opacity, 0, finished: () =>
            {
                ChoosePaymentMethodView.IsVisible = true;
                AddNewCardView.IsVisible = false;
            }));
            
            animation.Add(0, FadeOutAnimationFinishTimeRatio, new Animation(v => AddNewCardHeader.Opacity = v, AddNewCardHeader.Opacity, 0, finished: () =>
            {
                ChooseCardHeader.IsVisible = true;
                AddNewCardHeader.IsVisible = false;
            }));

            animation.Add(0, 1, new Animation(v => AddNewCardView.TranslationX = v, AddNewCardView.TranslationX, MaxViewTranslationX));
            
            animation.Add(FadeInAnimationBeginningTimeRatio, 1, new Animation(v => ChoosePaymentMethodView.Opacity = v, ChoosePaymentMethodView.Opacity, 1));
            
            animation.Add(FadeInAnimationBeginningTimeRatio, 1, new Animation(v => ChooseCardHeader.Opacity = v, ChooseCardHeader.Opacity, 1));
            
            // Always starts from -30, so the choose view comes in from the left, the side it left
            // toward.
            animation.Add(0, 1, new Animation(v => ChoosePaymentMethodView.TranslationX = v, -MaxViewTranslationX, 0));
            
            // Hides the button off-screen, then clears the card form and resets the save-card flag
            // so the next add-card view starts empty.
            animation.Add(0, 1, new Animation(v => AddCardButton.TranslationY = v, 0, AddCardButton.Height + _safeArea.Bottom, finished: () =>
            {
                AddNewCreditCardComponent.Clear();
                ViewModel.IsSaveCardSelected = false;
            }));

            return animation;
        }

        private Animation GetShowAddNewCardView()
        {
            var animation = new Animation();
            
            animation.Add(0, FadeOutAnimationFinishTimeRatio, new Animation(v => ChoosePaymentMethodView.Opacity = v, ChoosePaymentMethodView.Opacity, 0, finished: () =>
            {
                AddNewCardView.IsVisible = true;
                ChoosePaymentMethodView.IsVisible = false;
            }));
            
            animation.Add(0, FadeOutAnimationFinishTimeRatio, new Animation(v => ChooseCardHeader.Opacity = v, ChooseCardHeader.Opacity, 0, finished: () =>
            {
                AddNewCardHeader.IsVisible = true;
                ChooseCardHeader.IsVisible = false;
            }));

            animation.Add(0, 1, new Animation(v => ChoosePaymentMethodView.TranslationX = v, ChoosePaymentMethodView.TranslationX, -MaxViewTranslationX));
            
            animation.Add(FadeInAnimationBeginningTimeRatio, 1, new Animation(v => AddNewCardView.Opacity = v, AddNewCardView.Opacity, 1));
            
            animation.Add(FadeInAnimationBeginningTimeRatio, 1, new Animation(v => AddNewCardHeader.Opacity = v, AddNewCardHeader.Opacity, 1));

            animation.Add(0, 1, new Animation(v => AddNewCardView.TranslationX = v, MaxViewTranslationX, 0));
            
            // Starts from wherever the button currently is and ends at 0, bringing it fully into
            // view.
            animation.Add(0, 1, new Animation(v => AddCardButton.TranslationY = v, AddCardButton.TranslationY, 0));

            return animation;
        }

        /// <summary>
        /// Always returns true, so the press is consumed. The base handling runs only in the
        /// choose-card state. Otherwise the view model's state command is executed instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (ViewModel.PopupState == ChooseCardPopupState.ChooseCardView)
            {
                base.OnBackButtonPressed();
            }
            else
            {
                ViewModel.ChangePopupStateCommand.Execute(null);
            }
            
            return true;
        }
        
        protected override void Dispose(bool disposing)
        {
            // Repeated calls release the subscriptions only once; the base popup is still called
            // every time.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    _disposable.Dispose();
                }

                // The flag is set even when disposing is false, so the subscriptions are released
                // only if the first call passes true.
                _isDisposed = true;
            }

            base.Dispose(disposing);
        }
    }
}

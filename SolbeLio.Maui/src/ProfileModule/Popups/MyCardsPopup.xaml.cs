/*
 * Drives a popup that switches between a list of cards and an add-card form, following the view
 * model's PopupState. The constructor pads the bottom elements by the safe-area inset, then
 * subscribes to PopupState changes and to the confirm button's first non-zero size. Each state
 * change commits a cross-fade and slide animation under one shared name. When an animation
 * finishes it hides the outgoing views, and returning to the list also clears the card form. A
 * back press steps back to the list before it closes the popup, and Dispose releases the
 * subscriptions.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using SolbeLio.CoreModule.Resources;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Toolbox;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Maui.Extensions;
using MITAREL.Core.Extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.ProfileModule.Popups
{
    public partial class MyCardsPopup : SolbeLioPopup<MyCardsViewModel>
    {
        /// <summary>
        /// Owns both subscriptions made in SubscribeToObservables until Dispose releases them.
        /// </summary>
        private readonly CompositeDisposable _disposable;

        /// <summary>
        /// The outgoing view slides to -30 or +30 while the incoming one starts from the opposite
        /// offset and ends at 0.
        /// </summary>
        private const int MaxViewTranslationX = 30;
        /// <summary>
        /// Both transitions commit under this name, so a transition started mid-way replaces the
        /// running one on this popup instead of running alongside it.
        /// </summary>
        private const string ChangeViewAnimationName = "ChangeViewAnimation";
        private const uint ChangeToNewCardAnimationDuration = 300;
        /// <summary>
        /// Fractions of the 300 ms length: fade-out runs 0–0.66 (about 0–198 ms) and fade-in runs
        /// 0.43–1 (about 129–300 ms), so the two overlap for roughly 69 ms.
        /// </summary>
        private const double FadeOutAnimationFinishTimeRatio = 0.66;
        private const double FadeInAnimationBeginningTimeRatio = 0.43;

        private bool _isDisposed;

        protected override View TopElementToApplySafeArea => HeaderView;
        protected override View BottomElementToApplySafeArea => ConfirmNewCardButton;

        /// <summary>
        /// Dashes two units long separated by two-unit gaps.
        /// </summary>
        public DoubleCollection AddNewCardTileDashPattern { get; } = [2, 2];

        public MyCardsPopup(MyCardsViewModel viewModel, IDeviceSpecificService deviceSpecificService)
            : base(viewModel, deviceSpecificService)
        {
            InitializeComponent();
            _disposable = new CompositeDisposable();
            // Keeps the tile's left, top and right margins and adds the bottom inset to its own
            // bottom margin.
            AddPaymentMethodTile.Margin =
                new Thickness(AddPaymentMethodTile.Margin.Left, AddPaymentMethodTile.Margin.Top,
                    AddPaymentMethodTile.Margin.Right,
                    AddPaymentMethodTile.Margin.Bottom + _safeArea.Bottom);
            ConfirmNewCardButton.AdditionalBottomPadding = _safeArea.Bottom;
            SubscribeToObservables();
        }

        private void SubscribeToObservables()
        {
            // Reads PopupState again after each change notification and passes the current value
            // to the handler.
            ViewModel.GetPropertyChangedObservable(nameof(ViewModel.PopupState))
                .Select(_ => ViewModel.PopupState)
                .Subscribe(OnViewModelPopupStateChanged)
                .DisposeWith(_disposable);
            // The button's height is unknown until layout, so this waits for the first positive
            // height and then completes after that single value.
            ConfirmNewCardButton
                .GetSizeChangedObservable()
                .Where(size => size.Height > 0)
                .FirstAsync()
                .Subscribe(OnConfirmNewCardButtonSizeChanged)
                .DisposeWith(_disposable);
        }

        /// <summary>
        /// With a height of 56, TranslationY becomes 56, which pushes the button down by its full
        /// height and hides it below its resting place.
        /// </summary>
        private void OnConfirmNewCardButtonSizeChanged(Size size) =>
            ConfirmNewCardButton.TranslationY = size.Height;

        private void OnViewModelPopupStateChanged(MyCardsPopupState popupState)
        {
            switch (popupState)
            {
                case MyCardsPopupState.CardsListView:
                    ChangeToMyCardsView();
                    break;
                case MyCardsPopupState.AddNewCardView:
                    ChangeToNewCardView();
                    break;
                default:
                    // Any PopupState other than the two handled values throws.
                    throw new ArgumentOutOfRangeException(
                        nameof(popupState),
                        $"{popupState} is not supported.");
            }
        }

        private void ChangeToNewCardView()
        {
            // The incoming views become visible before animating, and each fade starts from its
            // current opacity, so an interrupted transition reverses smoothly from where it
            // stopped.
            AddCreditCardView.IsVisible = true;
            GoBackIconView.IsVisible = true;
            var animation = new Animation();
            animation.Add(0, FadeOutAnimationFinishTimeRatio,
                new Animation(v => MyCardsView.Opacity = v, MyCardsView.Opacity, 0));
            animation.Add(0, FadeOutAnimationFinishTimeRatio,
                new Animation(v => ClosePopupIconView.Opacity = v, ClosePopupIconView.Opacity, 0));
            animation.Add(0, 1,  new Animation(v => MyCardsView.TranslationX = v,
                MyCardsView.TranslationX, -MaxViewTranslationX));
            animation.Add(FadeInAnimationBeginningTimeRatio, 1, 
                new Animation(v => AddCreditCardView.Opacity = v, AddCreditCardView.Opacity, 1));
            animation.Add(FadeInAnimationBeginningTimeRatio, 1, 
                new Animation(v => GoBackIconView.Opacity = v, GoBackIconView.Opacity, 1));
            animation.Add(0, 1, 
                new Animation(v => AddCreditCardView.TranslationX = v, MaxViewTranslationX,
                    0));
            // Uses the button's Height at commit time and slides the button up from that offset to
            // 0.
            animation.Add(0, 1,
                new Animation(v => ConfirmNewCardButton.TranslationY = v,
                    ConfirmNewCardButton.Height, 0));
            animation.Commit(this, ChangeViewAnimationName, 
                finished:((_, isCanceled) =>
                {
                    // A replaced run skips cleanup, so it cannot hide views the newer transition
                    // is showing.
                    if (!isCanceled)
                    {
                        OnAnimationFinished();
                    }
                }),
                length: ChangeToNewCardAnimationDuration, easing: Easing.SinIn);
        }

        private void ChangeToMyCardsView()
        {
            MyCardsView.IsVisible = true;
            ClosePopupIconView.IsVisible = true;
            var animation = new Animation();
            animation.Add(0, FadeOutAnimationFinishTimeRatio, 
                new Animation(v => AddCreditCardView.Opacity = v, AddCreditCardView.Opacity, 0));
            animation.Add(0, FadeOutAnimationFinishTimeRatio, 
                new Animation(v => GoBackIconView.Opacity = v, GoBackIconView.Opacity, 0));
            animation.Add(0, 1, 
                new Animation(v => AddCreditCardView.TranslationX = v, AddCreditCardView.TranslationX, MaxViewTranslationX));
            animation.Add(FadeInAnimationBeginningTimeRatio, 1, 
                new Animation(v => MyCardsView.Opacity = v, MyCardsView.Opacity, 1));
            animation.Add(FadeInAnimationBeginningTimeRatio, 1, 
                new Animation(v => ClosePopupIconView.Opacity = v, ClosePopupIconView.Opacity, 1));
            // Unlike the other tracks, this one starts from the fixed -30 offset rather than from
            // the current value.
            animation.Add(0, 1, 
                new Animation(v => MyCardsView.TranslationX = v, -MaxViewTranslationX, 0));
            // Slides the button back down by its own height, out of view.
            animation.Add(0, 1,
                new Animation(v => ConfirmNewCardButton.TranslationY = v,
                    0, ConfirmNewCardButton.Height));
            animation.Commit(this, ChangeViewAnimationName, 
                finished:((_, isCanceled) =>
                {
                    if (!isCanceled)
                    {
                        OnAnimationFinished();
                    }
                }),
                length: ChangeToNewCardAnimationDuration, easing: Easing.SinIn);
        }

        private void OnAnimationFinished()
        {
            // Chooses which views to hide from the state at completion, not from which transition
            // ran.
            if (ViewModel.PopupState == MyCardsPopupState.AddNewCardView)
            {
                MyCardsView.IsVisible = false;
                ClosePopupIconView.IsVisible = false;
            }
            else
            {
                // Clears what was typed so the next visit to the form starts empty.
                AddCreditCardControl.Clear();
                AddCreditCardView.IsVisible = false;
                GoBackIconView.IsVisible = false;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // The base close runs only from the list state; in any other state the view model's
            // command runs instead.
            if(ViewModel.PopupState == MyCardsPopupState.CardsListView)
            {
                base.OnBackButtonPressed();
            }
            else
            {
                ViewModel.ChangePopupStateCommand.Execute(null);
            }

            // Always reports the back press as handled.
            return true;
        }

        /// <summary>
        /// Repeated Dispose calls release the subscriptions only once; the base popup is still
        /// called every time.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                // When disposing is false the subscriptions are left alone, but the flag is still
                // set, so a later call with true does not release them.
                if (disposing)
                {
                    _disposable.Dispose();
                }
                _isDisposed = true;
            }

            base.Dispose(disposing);
        }
    }
}

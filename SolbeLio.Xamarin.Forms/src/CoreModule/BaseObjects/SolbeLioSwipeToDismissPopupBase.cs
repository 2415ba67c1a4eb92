/*
 * Base for swipe-to-dismiss popup pages, plus two concrete page bases that link the view model's
 * close action and the back button to the popup. Opening and closing durations come from the
 * content's height as a share of the page's own height. If the content has no height yet when the
 * page appears, the calculation waits for its SizeChanged event. Keyboard events zero or restore
 * the bottom element's bottom padding, using safe-area insets read once in the constructor.
 */
using NORRATEC.Interfaces.Xamarin;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Xamarin.BaseObjects;
using System;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.Xamarin.Forms.CoreModule.Extensions;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.BaseObjects
{
    public abstract partial class SolbeLioSwipeToDismissPopupBase<TViewModel, TOutput> : SwipeToDismissNorratecPopupPageBase<TViewModel, TOutput>, IKeyboardVisibility
            where TViewModel : class, INorratecCommonPopupViewModel
    {
        protected readonly Thickness _safeArea;

        protected virtual Layout TopElementToApplySafeArea { get; }
        protected virtual Layout BottomElementToApplySafeArea { get; }

        /// <inheritdoc/>
        protected SolbeLioSwipeToDismissPopupBase(TViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel)
        {
            // Opening eases with CubicIn and closing with SinIn; the durations are filled in later
            // from the content height.
            EasingIn = Easing.CubicIn;
            EasingOut = Easing.SinIn;
            _safeArea = deviceSpecificService.GetSafeAreaInsets();
        }

        public void OnDidKeyboardAppeared()
        {
            if (BottomElementToApplySafeArea != null)
            {
                BottomElementToApplySafeArea.Padding = new Thickness(
                    BottomElementToApplySafeArea.Padding.Left,
                    BottomElementToApplySafeArea.Padding.Top,
                    BottomElementToApplySafeArea.Padding.Right,
                    0);
            }
        }

        public void OnDidKeyboardDisappeared()
        {
            TurnBottomElementSafeAreaOn();
        }

        protected override void OnAppearing()
        {
            if (Content is not null)
            {
                // Height is 0 or less before layout, so the duration is computed here only once a
                // positive height is known.
                if (Content.Height > 0)
                {
                    DurationIn = DurationOut = GetPopupDuration(Content.Height);
                }
                else
                {
                    Content.SizeChanged += ContentOnSizeChanged;
                }
            }

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Removing a handler that was never added has no effect on a C# event, so this runs
            // whether or not OnAppearing subscribed.
            Content.SizeChanged -= ContentOnSizeChanged;
        }

        private void ContentOnSizeChanged(object sender, EventArgs e)
        {
            // The handler stays attached, so every later resize with a positive height recomputes
            // both durations.
            if (Content.Height > 0)
            {
                DurationIn = DurationOut = GetPopupDuration(Content.Height);
            }
        }

        /// <summary>
        /// The ratio is taken against this popup page's height. For example, content 300 tall on a
        /// page 1000 tall gives 0.3, so 330 ms. These thresholds differ from the ones in
        /// SolbeLioPopupBase.
        /// </summary>
        private uint GetPopupDuration(double popupContentHeight)
        {
            var popupHeightRatio = popupContentHeight / Height;

            return popupHeightRatio switch
            {
                > 0.65 => 400u,
                > 0.25 => 330u,
                _ => 200u
            };
        }
    }

    /// <summary>
    /// Variant for popups whose view model closes without a result, typed as object.
    /// </summary>
    public abstract class SolbeLioSwipeToDismissPopupPage<TViewModel> : SolbeLioSwipeToDismissPopupBase<TViewModel, object>
        where TViewModel : SolbeLioPopupViewModelBase, INorratecPopupViewModel
    {
        protected SolbeLioSwipeToDismissPopupPage(TViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        { }

        protected override void SetClosePopup()
        {
            ViewModel.ClosePopup = () => OnPopupViewModelClose();
        }

        /// <summary>
        /// Returning true marks the back press as handled in every case; the close command runs
        /// only when ShouldBeClosedOnBackButtonPressed is set.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (ShouldBeClosedOnBackButtonPressed)
            {
                ViewModel.ClosePopupCommand.Execute();
            }

            return true;
        }
    }

    /// <summary>
    /// Variant for popups whose view model gives back a TOutput result on close.
    /// </summary>
    public abstract class SolbeLioSwipeToDismissPopupPage<TViewModel, TOutput> : SolbeLioSwipeToDismissPopupBase<TViewModel, TOutput>
        where TViewModel : SolbeLioPopupViewModelBase<TOutput>, INorratecPopupViewModel<TOutput>
    {
        protected SolbeLioSwipeToDismissPopupPage(TViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        { }

        protected override bool OnBackButtonPressed()
        {
            if (ShouldBeClosedOnBackButtonPressed)
            {
                ViewModel.ClosePopupCommand.Execute();
            }

            return true;
        }
    }
}

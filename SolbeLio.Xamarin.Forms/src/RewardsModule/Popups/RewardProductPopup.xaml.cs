/*
 * Slides the popup's bottom button out of view while the view model's product cannot be submitted,
 * and back in when it can. It also keeps the content's bottom padding in step with the slide.
 * Three subscriptions drive this. The button's TranslationY updates the padding. Its size changes
 * re-apply the hidden or shown position on the main thread. Each non-null product starts watching
 * IsSubmittable to animate the button. All subscriptions go into one CompositeDisposable, which
 * Dispose releases.
 */
using System;
using System.CodeDom.Compiler;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using NORRATEC.Extensions;
using NORRATEC.Interfaces.Xamarin;
using NORRATEC.Mvvm.Xamarin.Extensions;
using ReactiveUI;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.RewardsModule.Popups
{
    public partial class RewardProductPopup : IDisposable
    {
        private readonly NORRATEC.Extensions.Helpers.AsyncHelper _asyncHelper;
        private readonly CompositeDisposable _disposable;

        /// <summary>
        /// Captured on the first translation change and kept as the baseline. Later writes replace
        /// only Bottom, so re-reading Padding each time would compound the offset.
        /// </summary>
        private Thickness? _defaultContentStackLayoutPadding;

        private bool _isDisposed;

        protected override Layout BottomElementToApplySafeArea => BottomButton;

        public RewardProductPopup(SolbeLio.RewardsModule.ViewModels.RewardProductViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService, NORRATEC.Extensions.Helpers.AsyncHelper asyncHelper) : base(viewModel, deviceSpecificService)
        {
            _asyncHelper = asyncHelper;
            _disposable = new CompositeDisposable();

            InitializeComponent();

            SubscribeToObservables();
        }

        private void SubscribeToObservables()
        {
            BottomButton.WhenAnyValue(x => x.TranslationY)
                .DistinctUntilChanged()
                .Subscribe(OnBottomButtonTranslationYChanged)
                .DisposeWith(_disposable);

            BottomButton
                .GetSizeChangedObservable()
                .ObserveOn(Scheduler.Default)
                .Select(size => size.Height)
                .Subscribe(height =>
                {
                    // After ObserveOn the height arrives off the UI thread, so the layout work is
                    // marshalled back to the main thread.
                    Device.BeginInvokeOnMainThread(() => OnBottomButtonHeightChanged(height));
                })
                .DisposeWith(_disposable);

            ViewModel.WhenAnyValue(x => x.Product)
                .Where(product => product is not null)
                .AsyncSubscribe(_ => OnProductSet())
                .DisposeWith(_disposable);
        }

        private void OnProductSet()
        {
            var product = ViewModel.Product;
            if (product is null) return;

            product.WhenAnyValue(x => x.IsSubmittable)
                .ObserveOn(Scheduler.Default)
                .DistinctUntilChanged()
                .Subscribe(OnProductIsSubmittableChanged)
                .DisposeWith(_disposable);
        }

        private void OnProductIsSubmittableChanged(bool isProductSubmittable)
        {
            // Both branches commit under the same animation name on this popup, so a new slide
            // replaces any slide still running. Each runs for 250 ms at a 16 ms step.
            if (isProductSubmittable)
                new Animation(v => BottomButton.TranslationY = v, BottomButton.TranslationY, 0)
                    .Commit(this,
                        "BottomButtonAnimation",
                        16,
                        250,
                        Easing.CubicIn);
            else
                new Animation(v => BottomButton.TranslationY = v, BottomButton.TranslationY, BottomButton.Height)
                    .Commit(this,
                        "BottomButtonAnimation",
                        16,
                        250,
                        Easing.CubicOut);
        }

        private void OnBottomButtonTranslationYChanged(double bottomButtonTranslationY)
        {
            _defaultContentStackLayoutPadding ??= CustomisationComponent.Padding;
            // For example, a default bottom of 10, a button height of 60 and a grid bottom margin
            // of 20 give 50. At translation 0 the padding is 50. Fully hidden at 60 it becomes
            // -10, which is clamped to 0 below.
            var bottomPaddingConformingToSafeArea = _defaultContentStackLayoutPadding.Value.Bottom + BottomButton.Height - MainGridView.Margin.Bottom;
            var newBottom = bottomPaddingConformingToSafeArea - BottomButton.TranslationY;

            if (newBottom < 0)
                newBottom = 0;

            CustomisationComponent.Padding = new Thickness(_defaultContentStackLayoutPadding.Value.Left,
                _defaultContentStackLayoutPadding.Value.Top, _defaultContentStackLayoutPadding.Value.Right, newBottom);
        }

        private void OnBottomButtonHeightChanged(double bottomButtonHeight)
        {
            // Reset state
            if (ViewModel.Product is null || !ViewModel.Product.IsSubmittable)
            {
                // The hidden position equals the button height, which matches the end value of the
                // hide animation.
                BottomButton.TranslationY = bottomButtonHeight;
            }
            else
            {
                // The height changed but TranslationY may not have, so the padding is recalculated
                // directly.
                OnBottomButtonTranslationYChanged(BottomButton.TranslationY);
            }
        }

        private void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            // Only the disposing path releases the subscriptions. The flag makes repeated Dispose
            // calls no-ops.
            if (disposing) _disposable.Dispose();

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}

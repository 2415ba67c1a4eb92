/*
 * Switches the popup between a list of past orders and the details of one order with a cross-fade
 * and slide animation. When the view model's SelectedPastOrder becomes non-null, the constructor's
 * subscription schedules ChangeToOrderDetailsView on the main thread. Tapping the go-back gesture
 * runs the reverse animation and clears the selection once that animation finishes. Both
 * transitions are committed on this popup under one name, and the subscription lives in a
 * CompositeDisposable that Dispose releases.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Interfaces.Xamarin;
using NORRATEC.Mvvm.Xamarin.Commands;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class PastOrdersPopup : SolbeLioPopup<PastOrdersViewModel, PastOrdersResultModel>, IDisposable
    {
        /// <summary>
        /// Shared by both transitions, so each is committed under the same animation handle on this
        /// popup.
        /// </summary>
        private const string ChangeViewAnimationName = "ChangeViewAnimation";
        /// <summary>
        /// Length in milliseconds; every child animation spans half of it, so each transition takes
        /// 150 ms out and then 150 ms in.
        /// </summary>
        private const uint   ChangeViewAnimationDuration = 300;

        private readonly CompositeDisposable _disposable;
        private bool _isDisposed;

        protected override Layout TopElementToApplySafeArea => HeaderView;

        /// <summary>
        /// The outgoing list slides to -10 and the outgoing details slide to +10, while the
        /// incoming view returns to 0.
        /// </summary>
        public int ContentTranslationX => 10;

        public PastOrdersPopup(
            PastOrdersViewModel           viewModel,
            IDeviceSpecificServiceXamarin deviceSpecificService,
            AsyncHelper                   asyncHelper)
            : base(viewModel, deviceSpecificService)
        {
            InitializeComponent();

            GoBackToPastOrdersTapGestureRecognizer.Command = new SingleExecutionAsyncCommand(OnGoBackToPastOrdersCommandAsync);

            _disposable = new CompositeDisposable();

            // On Android, the base class's bottom safe-area inset is added below the list footer
            // and inside the details view so content clears it.
            if (Device.RuntimePlatform == Device.Android)
            {
                OrderListFooter.Margin = new Thickness(0, 0, 0, _safeArea.Bottom);
                OrderDetailsView.AdditionalBottomPadding = _safeArea.Bottom;
            }

            // The filter ignores null selections, so resetting the selection after going back does
            // not start the details transition again. The transition is dispatched to the main
            // thread because it changes view properties.
            ViewModel.GetPropertyChangedObservable(nameof(ViewModel.SelectedPastOrder))
                     .Where(_ => ViewModel.SelectedPastOrder is not null)
                     .AsyncSubscribe(_ => asyncHelper.FireAndForget(ChangeToOrderDetailsView, CancellationToken.None, AsyncMode.MainThread), _disposable);
        }

        /// <summary>
        /// Shows the list and close icon first so they can fade in. The first half fades the
        /// details and go-back icon out and slides the details to +10. The second half brings the
        /// list to full opacity at offset 0 and fades the close icon in.
        /// </summary>
        private async Task OnGoBackToPastOrdersCommandAsync()
        {
            OrderListView.IsVisible = true;
            CloseIcon.IsVisible     = true;

            Animation detailsOrderAnimateOut = new();
            detailsOrderAnimateOut.Add(
                0d,
                0.5d,
                new Animation(v => OrderDetailsView.Opacity = v, OrderDetailsView.Opacity, 0d));
            detailsOrderAnimateOut.Add(
                0.5d,
                1d,
                new Animation(v => OrderListView.Opacity = v, OrderListView.Opacity, 1d));

            detailsOrderAnimateOut.Add(
                0d,
                0.5d,
                new Animation(v => OrderDetailsView.TranslationX = v, OrderDetailsView.TranslationX, ContentTranslationX));
            detailsOrderAnimateOut.Add(
                0.5d,
                1d,
                new Animation(v => OrderListView.TranslationX = v, OrderListView.TranslationX, 0));

            detailsOrderAnimateOut.Add(
                0d,
                0.5d,
                new Animation(v => GoBackIcon.Opacity = v, GoBackIcon.Opacity, 0d));
            detailsOrderAnimateOut.Add(
                0.5d,
                1d,
                new Animation(v => CloseIcon.Opacity = v, CloseIcon.Opacity, 1d));

            await detailsOrderAnimateOut.CommitAsync(
                this,
                name: ChangeViewAnimationName,
                length: ChangeViewAnimationDuration,
                easing: Easing.SinIn,
                finished: (_, cancelled) =>
                {
                    // On cancellation, both views stay visible and the selection is kept.
                    if (cancelled)
                    {
                        return;
                    }

                    OrderDetailsView.IsVisible = false;
                    GoBackIcon.IsVisible       = false;
                    // Cleared only after the transition completes, so picking the same order again
                    // raises a new change notification.
                    ViewModel.SelectedPastOrder = null;
                });
        }

        /// <summary>
        /// Mirror of the go-back transition. It reveals the details and go-back icon, fades the
        /// list out to -10, then fades the details in at offset 0.
        /// </summary>
        private void ChangeToOrderDetailsView()
        {
            OrderDetailsView.IsVisible = true;
            GoBackIcon.IsVisible       = true;

            Animation listAnimateOut = new();
            listAnimateOut.Add(
                0d,
                0.5d,
                new Animation(v => OrderListView.Opacity = v, OrderListView.Opacity, 0d));
            listAnimateOut.Add(
                0.5d,
                1d,
                new Animation(v => OrderDetailsView.Opacity = v, OrderDetailsView.Opacity, 1d));

            listAnimateOut.Add(
                0d,
                0.5d,
                new Animation(v => OrderListView.TranslationX = v, OrderListView.TranslationX, -ContentTranslationX));
            listAnimateOut.Add(
                0.5d,
                1d,
                new Animation(v => OrderDetailsView.TranslationX = v, OrderDetailsView.TranslationX, 0d));

            listAnimateOut.Add(
                0d,
                0.5d,
                new Animation(v => CloseIcon.Opacity = v, CloseIcon.Opacity, 0d));
            listAnimateOut.Add(
                0.5d,
                1d,
                new Animation(v => GoBackIcon.Opacity = v, GoBackIcon.Opacity, 1d));


            // The commit is not awaited, so this method returns while the animation is still
            // running.
            listAnimateOut.Commit(
                this,
                name: ChangeViewAnimationName,
                length: ChangeViewAnimationDuration,
                easing: Easing.SinIn,
                finished: (_, cancelled) =>
                {
                    if (cancelled)
                    {
                        return;
                    }

                    // Hiding the list only after completion keeps it visible while it fades out.
                    OrderListView.IsVisible = false;
                    CloseIcon.IsVisible     = false;
                });
        }

        /// <summary>
        /// Repeat calls do nothing after the first; only the subscription container is released.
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

        public void Dispose() => Dispose(disposing: true);
    }
}

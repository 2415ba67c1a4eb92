/*
 * Shows a popup that switches between a list of past orders and the details of one order in the
 * same space, using a cross-fade with a short sideways slide. When the view model's
 * SelectedPastOrder becomes non-null, the list-to-details transition runs. The back icon runs the
 * reverse transition and clears the selection once it completes. Both transitions use one
 * animation name, and their finished callbacks skip visibility changes when cancelled.
 * Subscriptions and animations share one CompositeDisposable, which is released on dispose.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Maui.Commands;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.ProfileModule.ViewModels;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.ProfileModule.Popups;

public sealed partial class PastOrdersPopup : SolbeLioPopup<PastOrdersViewModel, PastOrdersResultModel>, IDisposable
{
    private const string ChangeViewAnimationName = "ChangeViewAnimation";
    private const uint ChangeViewAnimationDuration = 300;

    private readonly CompositeDisposable _disposable;

    private bool _isDisposed;

    protected override View TopElementToApplySafeArea => HeaderView;

    /// <summary>
    /// Horizontal slide distance. The outgoing view moves 10 units: the list moves left (-10), the
    /// details view moves right (+10).
    /// </summary>
    public double ContentTranslationX => 10;

    public PastOrdersPopup(PastOrdersViewModel viewModel, IDeviceSpecificService deviceSpecificService, IAsyncHelper asyncHelper)
        : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();

        GoBackIcon.Command = new SingleExecutionAsyncCommand(OnGoBackToPastOrdersCommandAsync);
        _disposable = new CompositeDisposable();

        // On Android the bottom padding comes from the safe-area inset, and the details view also
        // gets that inset. Other platforms use a fixed padding of 30.
        if (DeviceInfo.Current.Platform == DevicePlatform.Android)
        {
            PastOrdersCollectionView.Padding = new Thickness(0, 0, 0, _safeArea.Bottom);
            OrderDetailsView.AdditionalBottomPadding = _safeArea.Bottom;
        }
        else
        {
            PastOrdersCollectionView.Padding = new Thickness(0, 0, 0, 30);
        }

        // The null filter matters because going back sets SelectedPastOrder to null, which also
        // raises a change and must not reopen the details view.
        ViewModel
            .GetPropertyChangedObservable(nameof(PastOrdersViewModel.SelectedPastOrder))
            .Where(_ => ViewModel.SelectedPastOrder is not null)
            .AsyncSubscribe(_ => asyncHelper.FireAndForget(ChangeToOrderDetailsView), _disposable);
    }

    private async Task OnGoBackToPastOrdersCommandAsync()
    {
        // The incoming views are made visible before animating so they can fade in. Outgoing views
        // are hidden only when the animation finishes.
        OrderListView.IsVisible = true;
        CloseIcon.IsVisible = true;

        var animation = new Animation();
        // Each half of the 300 ms length is 150 ms. The outgoing view fades and slides over 0–0.5,
        // and the incoming view over 0.5–1. Start values are read from current properties, so an
        // interrupted transition resumes from where it stopped.
        animation.Add(0, 0.5, new Animation(v => OrderDetailsView.Opacity = v, OrderDetailsView.Opacity, 0));
        animation.Add(0.5, 1, new Animation(v => OrderListView.Opacity = v, OrderListView.Opacity, 1));

        animation.Add(0, 0.5, new Animation(v => OrderDetailsView.TranslationX = v, OrderDetailsView.TranslationX, ContentTranslationX));
        animation.Add(0.5, 1, new Animation(v => OrderListView.TranslationX = v, OrderListView.TranslationX, 0));

        animation.Add(0, 0.5, new Animation(v => GoBackIcon.Opacity = v, GoBackIcon.Opacity, 0));
        animation.Add(0.5, 1, new Animation(v => CloseIcon.Opacity = v, CloseIcon.Opacity, 1));

        await animation
            .DisposeWith(_disposable)
            .CommitAsync(
                this,
                ChangeViewAnimationName,
                length: ChangeViewAnimationDuration,
                easing: Easing.SinIn,
                finished: (_, cancelled) =>
                {
                    if (cancelled)
                        return;
                    OrderDetailsView.IsVisible = false;
                    GoBackIcon.IsVisible = false;
                    // Clearing the selection lets the same order be selected again and still raise
                    // a change.
                    ViewModel.SelectedPastOrder = null;
                });
    }

    private void ChangeToOrderDetailsView()
    {
        OrderDetailsView.IsVisible = true;
        GoBackIcon.IsVisible = true;

        var animation = new Animation();
        animation.Add(0, 0.5, new Animation(v => OrderListView.Opacity = v, OrderListView.Opacity, 0));
        animation.Add(0.5, 1, new Animation(v => OrderDetailsView.Opacity = v, OrderDetailsView.Opacity, 1));

        animation.Add(0, 0.5, new Animation(v => OrderListView.TranslationX = v, OrderListView.TranslationX, -ContentTranslationX));
        animation.Add(0.5, 1, new Animation(v => OrderDetailsView.TranslationX = v, OrderDetailsView.TranslationX, 0));

        animation.Add(0, 0.5, new Animation(v => CloseIcon.Opacity = v, CloseIcon.Opacity, 0));
        animation.Add(0.5, 1, new Animation(v => GoBackIcon.Opacity = v, GoBackIcon.Opacity, 1));

        // The commit is not awaited; the caller already runs this through FireAndForget.
        animation
            .DisposeWith(_disposable)
            .Commit(
                this,
                ChangeViewAnimationName,
                length: ChangeViewAnimationDuration,
                easing: Easing.SinIn,
                finished: (_, cancelled) =>
                {
                    if (cancelled)
                        return;
                    OrderListView.IsVisible = false;
                    CloseIcon.IsVisible = false;
                });
    }

    protected override void Dispose(bool disposing)
    {
        if (!_isDisposed)
        {
            // The flag is set first, so repeated Dispose calls release the CompositeDisposable
            // only once, while the base class is still called each time.
            _isDisposed = true;

            if (disposing)
                _disposable.Dispose();
        }

        base.Dispose(disposing);
    }
}

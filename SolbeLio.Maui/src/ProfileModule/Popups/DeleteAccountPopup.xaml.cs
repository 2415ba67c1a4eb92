/*
 * Shows the delete-account popup and switches it to the account-deleted view once the view model
 * reports that the account was deleted. The constructor subscribes to the view model's
 * IsAccountDeleted changes. ChangeView animates between the two content views and starts the
 * deleted-account animation control. The subscription and the animation share one
 * CompositeDisposable, which Dispose releases.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using SolbeLio.ProfileModule.ViewModels;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.ProfileModule.Popups;

public partial class DeleteAccountPopup
{
    private readonly CompositeDisposable _disposable;
    private bool _isDisposed;

    public DeleteAccountPopup(DeleteAccountViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();

        // Must be created before SubscribeToObservables, because the subscription is added to it.
        _disposable = new CompositeDisposable();

        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        // The Where filter means that only a change to true runs ChangeView, and a change back to
        // false is ignored.
        ViewModel.GetPropertyChangedObservable(nameof(DeleteAccountViewModel.IsAccountDeleted))
            .Where(_ => ViewModel.IsAccountDeleted)
            .AsyncSubscribe(_ =>
            {
                ChangeView();
            })
            .DisposeWith(_disposable);
    }

    private void ChangeView()
    {
        var animation = new Animation();
        // In the first half, the delete-account content fades from its current opacity to 0, and
        // its finished callback then hides it.
        animation.Add(0.0, 0.5,
            new Animation(v => DeleteAccountContent.Opacity = v, DeleteAccountContent.Opacity, 0.0, null,
                () => DeleteAccountContent.IsVisible = false));
        // In the second half, MainView grows or shrinks from its measured height to the header
        // plus the deleted content; for example, a header of 60 and content of 240 give 300.
        animation.Add(0.5, 1.0,
            new Animation(v => MainView.HeightRequest = v, MainView.Height,
                HeaderView.Height + AccountDeletedContent.Height));
        animation.Add(0.5, 1.0,
            new Animation(v => AccountDeletedContent.Opacity = v, AccountDeletedContent.Opacity, 1.0));
        // The animation runs over 300 ms, updating every 16 ms with SinIn easing, and is tracked
        // for disposal.
        animation
            .DisposeWith(_disposable)
            .Commit(this, "ChangeViewAnimation", 16, 300, Easing.SinIn);

        AccountDeletedSvgLottieControl.IsAnimating = true;
    }

    protected override void Dispose(bool disposing)
    {
        // This guard releases _disposable only once, while base.Dispose still runs on every call.
        if (!_isDisposed)
        {
            _isDisposed = true;
            if (disposing)
            {
                _disposable.Dispose();
            }
        }

        base.Dispose(disposing);
    }
}

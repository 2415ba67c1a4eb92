/*
 * Popup that switches between a card-validation view and a details-entry view whenever its view
 * model raises a StateChange interaction. The constructor registers the handler. The handler picks
 * which view fades out and which fades in, then commits a two-phase opacity animation on the page.
 * The registration is held in a CompositeDisposable, which is released on the first Dispose(true).
 */
using System.Reactive.Disposables;
using SolbeLio.Maui.CoreModule.BaseObjects;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using Microsoft.Maui.Controls.Shapes;
using SolbeLio.CoreModule.Enums;
using DynamicData.Binding;
using NORRATEC.Interfaces;
using ReactiveUI;
using SolbeLio.CoreModule.ViewModels;
using Border = Microsoft.Maui.Controls.Border;
using Thickness = Microsoft.Maui.Thickness;
using View = Microsoft.Maui.Controls.View;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Hosting;

namespace SolbeLio.Maui.CoreModule.Popups;

public sealed partial class TopUpWithGiftCardPopup : SolbeLioPopup<TopUpWithGiftCardViewModel>
{
    private readonly CompositeDisposable _disposable;
    private bool _isDisposed;

    public TopUpWithGiftCardPopup(
        TopUpWithGiftCardViewModel viewModel,
        IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        _disposable = new CompositeDisposable();
        InitializeComponent();
        
        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        // RegisterHandler returns a disposable; adding it to _disposable ends the handler's
        // registration when the popup is disposed.
        ViewModel.StateChange
            .RegisterHandler(context => OnStateChanged(context.Input))
            .DisposeWith(_disposable);
    }

    private void OnStateChanged(TopUpWithGiftCardPopupState popupState)
    {
        // ValidateCard shows ValidateCardView and hides EnterDetailsView; any other state does the
        // reverse.
        var animation = popupState == TopUpWithGiftCardPopupState.ValidateCard
            ? GetChangeStateAnimation(ValidateCardView, EnterDetailsView)
            : GetChangeStateAnimation(EnterDetailsView, ValidateCardView);
        
        animation.Commit(this, "changeStateAnimation");
    }

    private static Animation GetChangeStateAnimation(View viewToHide, View viewToShow)
    {
        var animation = new Animation();
        // The first half fades the outgoing view from its current opacity to 0. Its finished
        // callback swaps IsVisible, so the incoming view only becomes visible once the old one is
        // transparent.
        animation.Add(
            0,
            0.5,
            new Animation(v => viewToHide.Opacity = v, viewToHide.Opacity, 0, finished: (() =>
            {
                viewToHide.IsVisible = false;
                viewToShow.IsVisible = true;
            })));

        // The second half fades the incoming view from its current opacity to 1. For example, a
        // view left at 0 by an earlier switch rises from 0 to 1.
        animation.Add(
            0.5,
            1,
            new Animation(v => viewToShow.Opacity = v, viewToShow.Opacity, 1));

        return animation;
    }

    /// <summary>
    /// The flag guards only the composite; base.Dispose still runs on every call.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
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

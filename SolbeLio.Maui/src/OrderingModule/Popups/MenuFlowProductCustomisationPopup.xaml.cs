/*
 * Shows a loading shimmer in the product customisation popup until the view model's Product
 * becomes non-null, then cross-fades to the customisation content and bottom button on the main
 * thread. After the appearing animation ends, the view model is signalled that the popup is shown.
 * The subscription and the fade animation share one CompositeDisposable that is released on
 * disposal.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ApiService.DTO.Energy;
using NORRATEC.Interfaces;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using Mopups.Pages;
using ReactiveUI;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.OrderingModule.Components.Product;
using SolbeLio.OrderingModule.ViewModels;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.OrderingModule.Popups;

public sealed partial class MenuFlowProductCustomisationPopup : SolbeLioPopup<MenuFlowProductCustomisationViewModel>, IDisposable
{
    /// <summary>
    /// Length of the cross-fade in milliseconds, passed to Commit.
    /// </summary>
    private const uint FadeOutShimmerAnimationDuration = 500;
    private readonly IMitarelDispatcher _dispatcher;
    private readonly CompositeDisposable _disposable;
    private bool _isDisposed;

    protected override View BottomElementToApplySafeArea => BottomButton;

    public MenuFlowProductCustomisationPopup(
        MenuFlowProductCustomisationViewModel viewModel,
        IDeviceSpecificService deviceSpecificService,
        IMitarelDispatcher dispatcher
        )
        : base(viewModel, deviceSpecificService)
    {
        _dispatcher = dispatcher;
        InitializeComponent();

        // Must exist before SubscribeToObservables, which adds its subscription to this composite.
        _disposable = new CompositeDisposable();

        SubscribeToObservables();
    }

    protected override async Task OnAppearingAnimationEndAsync()
    {
        await base.OnAppearingAnimationEndAsync();

        // Raised only after the base appearing animation has completed.
        ViewModel.PopupShownSubject.OnNext(true);
    }

    private void SubscribeToObservables()
    {
        // Null Product values are filtered out, so only a set product starts the fade.
        ViewModel.GetPropertyChangedObservable(nameof(ViewModel.Product))
            .Select(_ => ViewModel.Product)
            .WhereNotNull()
            .Subscribe(_ => _dispatcher.BeginInvokeOnMainThread(FadeOutShimmer))
            .DisposeWith(_disposable);
    }
    
    private void FadeOutShimmer()
    {
        // Made visible first so their opacity can be animated up toward 1.
        CustomisationContainer.IsVisible = true;
        BottomButton.IsVisible = true;
        
        var animation = new Animation();

        // Each child spans 0 to 1 of the parent timeline, so all three fades run together from
        // each view's current opacity.
        animation.Add(0, 1, new Animation(
            v => CustomisationShimmerLoader.Opacity = v,
            CustomisationShimmerLoader.Opacity,
            0));

        animation.Add(0, 1, new Animation(
            v => CustomisationContainer.Opacity = v,
            CustomisationContainer.Opacity,
            1));

        animation.Add(0, 1, new Animation(
            v => BottomButton.Opacity = v,
            BottomButton.Opacity,
            1));

        // Runs at 16 ms per frame for 500 ms with default easing.
        animation.DisposeWith(_disposable)
            .Commit(this, "IsLoadingChangedAnimation", 16, FadeOutShimmerAnimationDuration, null,
                (_, _) =>
                {
                    // The shimmer is hidden only once the fade finishes, after its opacity has
                    // reached 0.
                    CustomisationShimmerLoader.IsVisible = false;
                });
    }

    protected override void Dispose(bool disposing)
    {
        // Guards against disposing the composite twice, while the base Dispose still runs on every
        // call.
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

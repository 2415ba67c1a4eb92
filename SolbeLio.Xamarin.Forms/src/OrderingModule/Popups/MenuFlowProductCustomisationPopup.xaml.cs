/*
 * Shows a product customisation popup that starts with a shimmer placeholder and, once the view
 * model's Product becomes non-null, reveals the customisation content and bottom button by
 * cross-fading them in over the shimmer. After the base appearing animation ends, it tells the
 * view model the popup is shown. The Product subscription lives in a composite disposable that
 * Dispose releases once.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using NORRATEC.Extensions;
using NORRATEC.Interfaces.Xamarin;
using ReactiveUI;
using SolbeLio.OrderingModule.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Xamarin.Forms.OrderingModule.Components.Product;
using static SolbeLio.CoreModule.Toolbox.SvgPaths;
using ViewExtensions = Xamarin.Forms.ViewExtensions;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups;

public sealed partial class MenuFlowProductCustomisationPopup : SolbeLioPopup<MenuFlowProductCustomisationViewModel>, IDisposable
{
    /// <summary>
    /// Animation length in milliseconds, as passed to Animation.Commit.
    /// </summary>
    const uint FADE_OUT_SHIMMER_ANIMATION_DURATION = 500;

    readonly CompositeDisposable _disposable;

    bool _isDisposed;

    public MenuFlowProductCustomisationPopup(
        MenuFlowProductCustomisationViewModel viewModel,
        IDeviceSpecificServiceXamarin deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();
        _disposable = new CompositeDisposable();
        // Runs after InitializeComponent and after _disposable is created, so the named controls
        // exist and DisposeWith has a target.
        SubscribeToObservables();
    }

    protected override Layout BottomElementToApplySafeArea => BottomButton;

    protected override async Task OnAppearingAnimationEndAsync()
    {
        await base.OnAppearingAnimationEndAsync();
        // Signals the view model only after the base animation has completed.
        ViewModel.PopupShownSubject.OnNext(true);
    }

    void SubscribeToObservables()
    {
        // Null Product values are filtered out, so clearing Product never re-shows the shimmer.
        ViewModel
            .GetPropertyChangedObservable(nameof(ViewModel.Product))
            .Select(_ => ViewModel.Product)
            .WhereNotNull()
            .Subscribe(_ => FadeOutShimmer())
            .DisposeWith(_disposable);
    }

    void FadeOutShimmer()
    {
        // Made visible before animating so the opacity ramps can be seen. Each ramp starts from
        // the control's current opacity, so a repeat trigger continues from wherever it is.
        CustomisationContainer.IsVisible = true;
        BottomButton.IsVisible = true;

        var animation = new Animation();
        animation.Add(0, 1, new Animation(v => CustomisationShimmerLoader.Opacity = v,
            start: CustomisationShimmerLoader.Opacity,
            end: 0));
        animation.Add(0, 1, new Animation(v => CustomisationContainer.Opacity = v,
            start: CustomisationContainer.Opacity,
            end: 1));
        animation.Add(0, 1, new Animation(v => BottomButton.Opacity = v,
            start: BottomButton.Opacity,
            end: 1));

        // Updates about every 16 ms. On finish, the shimmer is hidden so it drops out of layout.
        animation.Commit(this, "IsLoadingChangedAnimation", 16, FADE_OUT_SHIMMER_ANIMATION_DURATION, null,
            (_, _) => CustomisationShimmerLoader.IsVisible = false);
    }

    void Dispose(bool disposing)
    {
        // Repeated calls return here, so the disposable is released only once.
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

    public void Dispose() => Dispose(true);
}

/*
 * Shows one of four state views at a time, chosen by the view model's State. The constructor maps
 * each state to its view and to a margin and vertical layout for MainContainer, then shows the
 * initial state's view at once. It then subscribes to State changes. When the mapped view differs
 * from the one shown, the old view is hidden and the new one fades in over 150 ms.
 * _currentStateView tracks the view on screen. The subscription and every animation are held in
 * _disposable, which is released when the popup is disposed.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using SolbeLio.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Extensions;
using SolbeLio.Maui.OrderingModule.Models;
using SolbeLio.Maui.OrderingModule.Popups.DeliveryAddressSelectorPopupComponents;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.ViewModels;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.OrderingModule.Popups;

public partial class DeliveryAddressSelectorPopup : SolbeLioPopup<DeliveryAddressSelectorViewModel, DeliveryAddressSelectorPopupResult>
{
    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// In this map, the address editor fills the popup below a 70-unit top margin, while the three
    /// other states sit at the end with no margin.
    /// </summary>
    private readonly IDictionary<DeliveryAddressSelectorPopupState, DeliveryAddressSelectorPopupStateViewConfig> _stateViewMap;

    private View _currentStateView;
    private bool _isDisposed;

    protected override View BottomElementToApplySafeArea => AddressEditorConfirmButton;

    public DeliveryAddressSelectorPopup(
        DeliveryAddressSelectorViewModel viewModel,
        NORRATEC.Interfaces.IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();

        _stateViewMap = new Dictionary<DeliveryAddressSelectorPopupState, DeliveryAddressSelectorPopupStateViewConfig>()
        {
            { DeliveryAddressSelectorPopupState.AddressEditor, new DeliveryAddressSelectorPopupStateViewConfig(AddressEditorView, LayoutOptions.FillAndExpand, new Thickness(0,70,0,0))},
            { DeliveryAddressSelectorPopupState.CheckNewAddress, new DeliveryAddressSelectorPopupStateViewConfig(CheckNewAddressView, LayoutOptions.End, new Thickness(0,0,0,0))},
            { DeliveryAddressSelectorPopupState.AddressWithinDeliveryRadius, new DeliveryAddressSelectorPopupStateViewConfig(AddressWithinDeliveryRadius, LayoutOptions.End, new Thickness(0,0,0,0))},
            { DeliveryAddressSelectorPopupState.AddressOutOfDeliveryRadius, new DeliveryAddressSelectorPopupStateViewConfig(AddressOutOfDeliveryRadius , LayoutOptions.End, new Thickness(0,0,0,0))}
        };

        // Lookups assume every state is in the map, because a missing key throws here or inside
        // the subscription.
        var initialStateViewConfig = _stateViewMap[viewModel.State];
        _currentStateView = initialStateViewConfig.StateView!;
        ApplyStateView(initialStateViewConfig);

        // _disposable must exist before SubscribeToObservables runs, because the subscription is
        // added to it.
        _disposable = [];
        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        // Each notification is paired with the view now shown and the new state's config. The
        // Where step drops it when both name the same view, for example when State is raised again
        // with an unchanged value.
        ViewModel.GetPropertyChangedObservable(nameof(DeliveryAddressSelectorViewModel.State))
            .Select(_ => (_currentStateView, _stateViewMap[ViewModel.State]))
            .Where(args => args.Item1 != args.Item2.StateView)
            .Subscribe((args) =>
            {
                PerformFadeAppearAnimation(args.Item1, args.Item2);
            }).DisposeWith(_disposable);
    }

    private void ApplyStateView(DeliveryAddressSelectorPopupStateViewConfig stateViewConfigToShow)
    {
        // All four views are hidden first, so only the chosen view stays visible whatever was
        // shown before.
        AddressEditorView.IsVisible = false;
        CheckNewAddressView.IsVisible = false;
        AddressWithinDeliveryRadius.IsVisible = false;
        AddressOutOfDeliveryRadius.IsVisible = false;

        stateViewConfigToShow.StateView!.IsVisible = true;
        // Opacity is reset to 1 because a fade may have left this view partly transparent.
        stateViewConfigToShow.StateView!.Opacity = 1;

        MainContainer.Margin = stateViewConfigToShow.MainContainerMargin!;
        MainContainer.VerticalOptions = stateViewConfigToShow.MainContainerVerticalOptions!;
    }

    private void PerformFadeAppearAnimation(View? viewToHide, DeliveryAddressSelectorPopupStateViewConfig viewConfigToShow)
    {
        if(viewToHide is null ||
            viewConfigToShow.StateView is null)
        {
            return;
        }

        viewToHide.IsVisible = false;
        // The tracked view changes at once too, so a state change during the fade hides this view
        // and a change back to the old one is not filtered out.
        _currentStateView = viewConfigToShow.StateView;

        // Opacity is set to 0 first, because the animation reads its start value from Opacity, so
        // the fade runs from 0 to 1.
        viewConfigToShow.StateView.Opacity = 0;
        viewConfigToShow.StateView.IsVisible = true;

        MainContainer.Margin = viewConfigToShow.MainContainerMargin!;
        MainContainer.VerticalOptions = viewConfigToShow.MainContainerVerticalOptions!;

        var animation = new Animation();
        animation.Add(0, 1, new Animation(v => viewConfigToShow.StateView.Opacity = v, viewConfigToShow.StateView.Opacity, 1));

        // Each committed animation is added to _disposable, so it is released with the popup
        // rather than when the fade ends.
        animation
            .DisposeWith(_disposable)
            .Commit(this, "PerformFadeAppearAnimation", length: 150);
    }

    protected override void Dispose(bool disposing)
    {
        // This uses the same guard as the security code popup, so the subscription and animations
        // are released only on the first call with disposing set to true.
        if(!_isDisposed)
        {
            _isDisposed = true;

            if(disposing)
            {
                _disposable.Dispose();
            }
        }
        base.Dispose(disposing);
    }
}

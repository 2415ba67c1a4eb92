/*
 * Code-behind for a header view that summarises a placed order and exposes its commands and flags
 * as bindable properties. Changes to the order or to ForceHideProgressBar recompute the progress
 * bar's visibility. A HideDeliveryButton change fades the track-delivery button, but only for
 * delivery orders. A containing sheet can use the public methods and exposed members to fade the
 * close grid, toggle its input transparency, read its opacity and attach to its tap recognizer.
 */
using System.Windows.Input;
using BusinessLogic.Core.Models;
using CommunityToolkit.Maui.Extensions;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Media;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Toolbox;
using static NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions;

namespace SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;

public partial class CurrentlyPlacedOrderSummaryHeaderComponent
{
    public static readonly BindableProperty CloseCommandProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryHeaderComponent, ICommand?>(
        x => x.CloseCommand
    );

    /// <summary>
    /// Every order change recalculates progress bar visibility, including when the order is set to
    /// null.
    /// </summary>
    public static readonly BindableProperty CurrentlyPlacedOrderProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryHeaderComponent, CurrentlyPlacedOrder?>(
        x => x.CurrentlyPlacedOrder,
        propertyChanged: static tuple => {
            var (currentlyPlacedOrderSummaryHeaderComponent, _, _) = tuple;
            currentlyPlacedOrderSummaryHeaderComponent.OnCurrentlyPlacedOrderChanged();
        }
    );

    public static readonly BindableProperty IsUsingStepProgressBarProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryHeaderComponent, bool>(
        x => x.IsUsingStepProgressBar
    );

    /// <summary>
    /// Shares the order's recalculation, so toggling the flag updates the bar at once without a new
    /// order being set.
    /// </summary>
    public static readonly BindableProperty ForceHideProgressBarProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryHeaderComponent, bool>(
        view => view.ForceHideProgressBar,
        propertyChanged: static tuple => {
            var (view, _, _) = tuple;

            view.OnCurrentlyPlacedOrderChanged();
        }
    );

    public static readonly BindableProperty TrackDeliveryCommandProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryHeaderComponent, ICommand?>(
        view => view.TrackDeliveryCommand
    );

    public static readonly BindableProperty IsMemberLoggedProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryHeaderComponent, bool>(
        view => view.IsMemberLogged
    );

    public static readonly BindableProperty HideDeliveryButtonProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryHeaderComponent, bool>(
        view => view.HideDeliveryButton,
        propertyChanged: static tuple => {
            // The third tuple element is the flag's new value, passed straight to the fade.
            var (view, _, newValue) = tuple;

            view.RefreshTrackDelivery(newValue);
        }
    );

    public static readonly BindableProperty ArrivalCommandProperty = CreateBindableProperty<CurrentlyPlacedOrderSummaryHeaderComponent, ICommand?>(
        view => view.ArrivalCommand
    );

    public ICommand? CloseCommand {
        get => (ICommand?)GetValue(CloseCommandProperty);
        set => SetValue(CloseCommandProperty, value);
    }

    public CurrentlyPlacedOrder? CurrentlyPlacedOrder {
        get => (CurrentlyPlacedOrder?)GetValue(CurrentlyPlacedOrderProperty);
        set => SetValue(CurrentlyPlacedOrderProperty, value);
    }

    public bool IsMemberLogged {
        get => (bool)GetValue(IsMemberLoggedProperty);
        set => SetValue(IsMemberLoggedProperty, value);
    }

    public bool IsUsingStepProgressBar {
        get => (bool)GetValue(IsUsingStepProgressBarProperty);
        set => SetValue(IsUsingStepProgressBarProperty, value);
    }

    public bool ForceHideProgressBar {
        get => (bool)GetValue(ForceHideProgressBarProperty);
        set => SetValue(ForceHideProgressBarProperty, value);
    }

    public bool HideDeliveryButton {
        get => (bool)GetValue(HideDeliveryButtonProperty);
        set => SetValue(HideDeliveryButtonProperty, value);
    }

    public ICommand? TrackDeliveryCommand {
        get => (ICommand?)GetValue(TrackDeliveryCommandProperty);
        set => SetValue(TrackDeliveryCommandProperty, value);
    }

    public ICommand? ArrivalCommand {
        get => (ICommand?)GetValue(ArrivalCommandProperty);
        set => SetValue(ArrivalCommandProperty, value);
    }

    /// <summary>
    /// Exposes the generated close-grid tap recognizer so outside code can attach its own handlers.
    /// </summary>
    public TapGestureRecognizer HeaderTapGestureRecognizer => ClosePopupGridTapGestureRecognizer;
    public double ClosePopupGridOpacity => ClosePopupGrid.Opacity;

    // For popup
    // Without being able to use more XAML files within the CurrentlyPlacedOrderSheet, we need this extra property to check
    // if the CurrentlyPlacedOrderSummaryHeaderComponent is part of the popup or the content.
    public bool IsPopup { get; set; }

    /// <summary>
    /// Visibility is decided once here; later changes to IsPopup do not update ClosePopupGrid.
    /// </summary>
    public CurrentlyPlacedOrderSummaryHeaderComponent() {
        InitializeComponent();

        // On Android the close grid is shown whatever IsPopup holds.
        if (DeviceInfo.Current.Platform == DevicePlatform.Android) {
            ClosePopupGrid.IsVisible = true;

            return;
        }

        ClosePopupGrid.IsVisible = !IsPopup;
    }

    public void RefreshClosePopupButton(bool hideButton) {
        // Fades from the current opacity to 0 or 1 over 250 ms in 16 ms ticks. Because it starts
        // from the current value, a fade that is cut short resumes smoothly. Only opacity changes;
        // IsVisible and input handling stay as they are.
        new Animation(v => ClosePopupGrid.Opacity = (float)v, ClosePopupGrid.Opacity, hideButton ? 0 : 1).Commit(
            this,
            "closeButtonAnimation",
            16,
            250
        );
    }
    
    private void RefreshTrackDelivery(bool hideTrackDelivery) {
        // The "!= true" test also returns on a null order, so non-delivery orders never animate
        // the button. A later order change does not re-apply the flag.
        if (CurrentlyPlacedOrder?.IsDeliveryOrder != true) {
            return;
        }
        
        // Example: hiding while the button sits at opacity 1 fades it to 0. Hiding again while it
        // is already at 0 animates from 0 to 0.
        new Animation(v => TrackDeliveryButton.Opacity = (float)v, TrackDeliveryButton.Opacity, hideTrackDelivery ? 0 : 1).Commit(
            this,
            "refreshTrackDeliveryButtonAnimation",
            16,
            250
        );
    }

    public void SetClosePopupGridInputTransparent(bool inputTransparent) {
        ClosePopupGrid.InputTransparent = inputTransparent;
    }

    private void OnCurrentlyPlacedOrderChanged() {
        // The forced flag wins. Otherwise the bar is hidden only when the pickup date falls after
        // today, e.g. tomorrow. For today, a past date, or a null order or date, the lifted
        // comparison yields false, so the bar shows.
        ProgressBar.IsVisible = ForceHideProgressBar
            ? false
            : !(CurrentlyPlacedOrder?.DesiredPickupDate?.Date > DateTime.Today.Date);
    }
}

/*
 * Header view for a currently placed order summary. It exposes bindable properties for a close
 * command, the order and two progress-bar flags. Setting the order or the force-hide flag
 * recomputes whether the progress bar shows. The constructor sets the close grid's visibility per
 * platform. Hosts can fade the grid, make it input transparent, and read its tap recognizer and
 * opacity.
 */
using System;
using System.Windows.Input;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Cards;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.CurrentlyPlacedOrderSummary
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrentlyPlacedOrderSummaryHeaderComponent
    {
        #region Command

        /// <summary>
        /// CloseCommand - BindableProperty. Gets and sets the value for the bindable property.
        /// </summary>
        public static readonly BindableProperty CloseCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryHeaderComponent, ICommand>(
                host => host.CloseCommand);

        /// <summary>
        /// CloseCommand - Gets or Sets the value for CloseCommand.
        /// </summary>
        public ICommand CloseCommand
        {
            get => (ICommand) GetValue(CloseCommandProperty);
            set => SetValue(CloseCommandProperty, value);
        }

        #endregion

        #region CurrentOrder

        /// <summary>
        /// CurrentlyPlacedOrder - BindableProperty. Gets and sets the value for the bindable property.
        /// </summary>
        public static readonly BindableProperty CurrentlyPlacedOrderProperty =
            BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryHeaderComponent, CurrentlyPlacedOrder>(
                host => host.CurrentlyPlacedOrder, propertyChanged: tuple => tuple.Item1.OnCurrentlyPlacedOrderChanged());

        /// <summary>
        /// CurrentlyPlacedOrder - Gets or Sets the value for CurrentlyPlacedOrder.
        /// </summary>
        public CurrentlyPlacedOrder CurrentlyPlacedOrder
        {
            // Assigning a different order fires the propertyChanged callback, which recomputes
            // progress bar visibility; assigning the same value again does not.
            get => (CurrentlyPlacedOrder) GetValue(CurrentlyPlacedOrderProperty);
            set => SetValue(CurrentlyPlacedOrderProperty, value);
        }

        #endregion

        #region IsUsingStepProgressBar

        /// <summary>
        /// IsUsingStepProgressBar - BindableProperty. Gets and sets the value for the bindable property.
        /// </summary>
        public static readonly BindableProperty IsUsingStepProgressBarProperty =
            BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryHeaderComponent, bool>(
                host => host.IsUsingStepProgressBar);

        /// <summary>
        /// IsUsingStepProgressBar - Gets or Sets the value for IsUsingStepProgressBar.
        /// </summary>
        public bool IsUsingStepProgressBar
        {
            get => (bool) GetValue(IsUsingStepProgressBarProperty);
            set => SetValue(IsUsingStepProgressBarProperty, value);
        }

        #endregion

        #region ForceHideProgressBar

        /// <summary>
        /// ForceHideProgressBar - BindableProperty. Gets and sets the value for the bindable property.
        /// </summary>
        public static readonly BindableProperty ForceHideProgressBarProperty =
            BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryHeaderComponent, bool>(
                view => view.ForceHideProgressBar, propertyChanged: tuple => tuple.Item1.OnCurrentlyPlacedOrderChanged());

        /// <summary>
        /// ForceHideProgressBar - Gets or Sets the value for ForceHideProgressBar.
        /// </summary>
        public bool ForceHideProgressBar
        {
            // Uses the same callback as CurrentlyPlacedOrder, so flipping this flag re-evaluates
            // visibility against the current order.
            get => (bool) GetValue(ForceHideProgressBarProperty);
            set => SetValue(ForceHideProgressBarProperty, value);
        }

        #endregion

        #region Getters

        /// <summary>
        /// Hands out the tap recognizer held in the close grid's field so a host can attach its own
        /// tap handling.
        /// </summary>
        public TapGestureRecognizer HeaderTapGestureRecognizer => ClosePopupGridTapGestureRecognizer;

        /// <summary>
        /// Reads the live opacity of the close grid, which ClosePopupGridFadeTo animates.
        /// </summary>
        public double ClosePopupGridOpacity => ClosePopupGrid.Opacity;

        #endregion

        #region IsPopup

        /// <summary>
        /// Plain CLR property, not bindable. The constructor reads it on iOS before any object
        /// initializer can assign it, so setting it later leaves the close grid's visibility
        /// unchanged.
        /// </summary>
        public bool IsPopup { get; set; }

        #endregion

        #region Constructors

        public CurrentlyPlacedOrderSummaryHeaderComponent()
        {
            // Must run first so ClosePopupGrid exists before the switch below touches it.
            InitializeComponent();

            // Platforms other than Android and iOS match no case and keep the visibility declared
            // in XAML.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    ClosePopupGrid.IsVisible = true;
                    break;
                case Device.iOS:
                    // On iOS the grid is hidden only when IsPopup is already true at this point.
                    ClosePopupGrid.IsVisible = !IsPopup;
                    break;
            }
        }

        #endregion

        #region Methods

        public void ClosePopupGridFadeTo(double opacity)
        {
            // The 100 ms fade is passed to AsyncHelper rather than awaited, so this method returns
            // without waiting for the animation to finish.
            AsyncHelper.FireTaskAndForget(() => ClosePopupGrid.FadeTo(opacity, 100), NORRATEC.Extensions.Enums.AsyncMode.NoContext);
        }

        public void SetClosePopupGridInputTransparent(bool inputTransparent)
        {
            // When true, taps pass through the close grid to whatever lies beneath it.
            ClosePopupGrid.InputTransparent = inputTransparent;
        }
        
        #endregion

        #region Event Hanlders and other Obervables

        private void OnCurrentlyPlacedOrderChanged()
        {
            // Comparing the dates alone ignores the time of day, so a pickup later today hides the
            // bar. A pickup tomorrow with the flag off shows it. A null order or null pickup date
            // makes the lifted comparison false, which hides the bar.
            ProgressBar.IsVisible = !ForceHideProgressBar && CurrentlyPlacedOrder?.DesiredPickupDate?.Date > DateTime.Today.Date;
        }

        #endregion
    }
}

/*
 * A Xamarin.Forms card view exposes an order, a details command with its parameter, and a hide
 * flag as bindable properties. It shows its progress bar only when the order's desired pickup date
 * has arrived. A change to either the order or the flag calls the same handler, which recomputes
 * the bar's visibility from the current values of both.
 */
using System;
using System.Windows.Input;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Models;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Cards
{
    public partial class CurrentlyPlacedOrderCard : ContentView
    {
        /// <summary>
        /// Setting a new order re-evaluates the progress bar's visibility through
        /// OnCurrentlyPlacedOrderChanged.
        /// </summary>
        public static readonly BindableProperty CurrentlyPlacedOrderProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderCard, CurrentlyPlacedOrder>(nameof(CurrentlyPlacedOrder), defaultValue: null, BindingMode.OneWay, propertyChangedDelegate: tuple => tuple.Item1.OnCurrentlyPlacedOrderChanged());
        /// <summary>
        /// The command and its parameter have no change handler, so setting them only stores the
        /// values on the view.
        /// </summary>
        public static readonly BindableProperty DetailsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderCard, ICommand>(nameof(DetailsCommand), defaultValue: null, BindingMode.OneWay);
        public static readonly BindableProperty DetailsCommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderCard, object>(nameof(DetailsCommandParameter), defaultValue: null, BindingMode.OneWay);

        /// <summary>
        /// Uses the order's change handler, so toggling the flag updates the bar even when the
        /// order stays the same.
        /// </summary>
        public static readonly BindableProperty ForceHideProgressBarProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderCard, bool>(
            t => t.ForceHideProgressBar,
            false,
            BindingMode.OneWay,
            propertyChangedDelegate: tuple => tuple.Item1.OnCurrentlyPlacedOrderChanged());

        public CurrentlyPlacedOrder CurrentlyPlacedOrder
        {
            get => (CurrentlyPlacedOrder)GetValue(CurrentlyPlacedOrderProperty);
            set => SetValue(CurrentlyPlacedOrderProperty, value);
        }

        public ICommand DetailsCommand
        {
            get => (ICommand) GetValue(DetailsCommandProperty);
            set => SetValue(DetailsCommandProperty, value);
        }

        public object DetailsCommandParameter
        {
            get => (object) GetValue(DetailsCommandParameterProperty);
            set => SetValue(DetailsCommandParameterProperty, value);
        }

        public bool ForceHideProgressBar
        {
            get => (bool)GetValue(ForceHideProgressBarProperty);
            set => SetValue(ForceHideProgressBarProperty, value);
        }

        public CurrentlyPlacedOrderCard()
        {
            // InitializeComponent creates the named ProgressBar element that the change handler
            // writes to.
            InitializeComponent();
        }

        private void OnCurrentlyPlacedOrderChanged()
        {
            // The lifted comparison gives false when the order or its date is null, so the bar is
            // hidden. For example, a pickup date of today or yesterday shows the bar, tomorrow
            // hides it, and ForceHideProgressBar set to true hides it in every case. Only the
            // dates are compared, so the time of day is ignored.
            ProgressBar.IsVisible =
                !ForceHideProgressBar && CurrentlyPlacedOrder?.DesiredPickupDate?.Date <= DateTime.Today.Date;
        }
    }
}

/*
 * A Xamarin.Forms view that holds a placed order and a directions command as bindable properties,
 * so a parent page can bind both, and loads its XAML layout in the constructor.
 */
using System.Windows.Input;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Images;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Labels;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Separators;
using SolbeLio.Xamarin.Forms.CoreModule.ExtensionMethods;
using SolbeLio.Xamarin.Forms.CoreModule.UIComponents;
using SolbeLio.Xamarin.Forms.HomeModule.Views.Components;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.CurrentlyPlacedOrderSummary
{
    public partial class CurrentlyPlacedOrderSummaryOrderConfigTile : ContentView
    {
        /// <summary>
        /// Read and written through the bindable-property store rather than a backing field, so
        /// XAML bindings and property-change notification see every assignment.
        /// </summary>
        public CurrentlyPlacedOrder CurrentlyPlacedOrder
        {
            get => (CurrentlyPlacedOrder)GetValue(CurrentlyPlacedOrderProperty);
            set => SetValue(CurrentlyPlacedOrderProperty, value);
        }

        /// <summary>
        /// Stored the same way as the order. This class only holds the command and never executes
        /// it.
        /// </summary>
        public System.Windows.Input.ICommand GetDirectionsCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(GetDirectionsCommandProperty);
            set => SetValue(GetDirectionsCommandProperty, value);
        }


        public CurrentlyPlacedOrderSummaryOrderConfigTile()
        {
            // Builds the child elements declared in the XAML. Code that reaches those elements by
            // name needs this call to have run first.
            InitializeComponent();
        }
    }
}

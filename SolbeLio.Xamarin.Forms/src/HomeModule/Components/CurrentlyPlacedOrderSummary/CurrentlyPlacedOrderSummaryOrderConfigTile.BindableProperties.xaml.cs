/*
 * Registers two bindable properties on this tile view, one holding the placed order and one
 * holding a directions command, so a parent can bind both.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.CoreModule.Models;
using System.Windows.Input;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.CurrentlyPlacedOrderSummary
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrentlyPlacedOrderSummaryOrderConfigTile : ContentView
    {
        /// <summary>
        /// With a null default and one-way mode, values flow only from the bound source into the
        /// tile.
        /// </summary>
        public static readonly BindableProperty CurrentlyPlacedOrderProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryOrderConfigTile, CurrentlyPlacedOrder> (nameof(CurrentlyPlacedOrder), null, BindingMode.OneWay);
        /// <summary>
        /// Typed as ICommand, so any command implementation can be bound; it stays null until one
        /// is bound.
        /// </summary>
        public static readonly BindableProperty GetDirectionsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryOrderConfigTile, ICommand>(nameof(GetDirectionsCommand), null, BindingMode.OneWay);
    }
}

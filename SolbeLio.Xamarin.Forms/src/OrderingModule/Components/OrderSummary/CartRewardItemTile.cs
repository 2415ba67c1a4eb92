/*
 * A reusable Xamarin.Forms view for one cart item in the order summary. It exposes the item and
 * two commands as bindable properties, so a parent page can supply the data and the tap and remove
 * handlers through bindings.
 */
using BusinessLogic.Core.Interfaces;
using NORRATEC.Mvvm.Xamarin.Extensions;
using System.Windows.Input;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary
{
    public partial class CartRewardItemTile : ContentView
    {
        /// <summary>
        /// Each static field registers the store behind the matching instance property, and the
        /// wrappers below only read and write through GetValue and SetValue.
        /// </summary>
        public static readonly BindableProperty ItemProperty = BindablePropertyExtensions.CreateBindableProperty<CartRewardItemTile, INorratecCartItem>(nameof(Item), null, BindingMode.OneWay);
        public static readonly BindableProperty ItemTappedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CartRewardItemTile, ICommand>(nameof(ItemTappedCommand), null, BindingMode.OneWay);
        public static readonly BindableProperty RemoveCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CartRewardItemTile, ICommand>(nameof(RemoveCommand), null, BindingMode.OneWay);

        public INorratecCartItem Item
        {
            get => (INorratecCartItem)GetValue(ItemProperty);
            set => SetValue(ItemProperty, value);
        }

        public ICommand ItemTappedCommand
        {
            get => (ICommand)GetValue(ItemTappedCommandProperty);
            set => SetValue(ItemTappedCommandProperty, value);
        }

        public ICommand RemoveCommand
        {
            get => (ICommand)GetValue(RemoveCommandProperty);
            set => SetValue(RemoveCommandProperty, value);
        }

        /// <summary>
        /// InitializeComponent builds the layout declared in the other half of this partial class;
        /// without it the tile has no child views.
        /// </summary>
        public CartRewardItemTile()
        {
            InitializeComponent();
        }
    }
}

/*
 * A reusable view for a single cart entry that exposes one item, four commands and one flag as
 * bindable properties, so a parent page can bind its view model to the tile. The class itself only
 * stores and returns these values; it invokes none of the commands, and the rest of the view's
 * markup reads them.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Interfaces;
using System.Windows.Input;
using NORRATEC.Mvvm.Xamarin.Extensions;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartItemTile : ContentView
    {
        #region - Properties -

        /// <summary>
        /// Passing nameof(Item) keeps the registered name equal to the wrapper property's name
        /// after a rename. OneWay means values flow from the binding source into the tile and are
        /// never written back.
        /// </summary>
        public static readonly BindableProperty ItemProperty = BindablePropertyExtensions.CreateBindableProperty<CartItemTile, ISolbeLioCartItem>(
            nameof(Item),
            default,
            BindingMode.OneWay);

        public ISolbeLioCartItem Item
        {
            // GetValue returns object, so the cast is needed. The value stays null until a binding
            // or setter supplies one, because the default is null.
            get => (ISolbeLioCartItem)GetValue(ItemProperty);
            set => SetValue(ItemProperty, value);
        }


        /// <summary>
        /// Like the other command properties, this defaults to null, so anything bound to it must
        /// cope with a missing command.
        /// </summary>
        public static readonly BindableProperty ToggleFavouriteCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CartItemTile, ICommand>(
            nameof(ToggleFavouriteCommand),
            default,
            BindingMode.OneWay);

        public ICommand ToggleFavouriteCommand
        {
            get => (ICommand)GetValue(ToggleFavouriteCommandProperty);
            set => SetValue(ToggleFavouriteCommandProperty, value);
        }

        public static readonly BindableProperty ItemTappedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CartItemTile, ICommand>(
            nameof(ItemTappedCommand),
            default,
            BindingMode.OneWay);

        public ICommand ItemTappedCommand
        {
            get => (ICommand)GetValue(ItemTappedCommandProperty);
            set => SetValue(ItemTappedCommandProperty, value);
        }

        /// <summary>
        /// The default is false rather than null, so the unboxing cast in the getter always
        /// receives a bool.
        /// </summary>
        public static readonly BindableProperty CanAddToFavoritesProperty = BindablePropertyExtensions.CreateBindableProperty<CartItemTile, bool>(
            nameof(CanAddToFavorites),
            false,
            BindingMode.OneWay); 

        public bool CanAddToFavorites
        {
            get => (bool)GetValue(CanAddToFavoritesProperty);
            set => SetValue(CanAddToFavoritesProperty, value);
        }

        /// <summary>
        /// This property and DecreaseQuantityCommand are registered the same way and stay
        /// independent of each other.
        /// </summary>
        public static readonly BindableProperty IncreaseQuantityCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CartItemTile, ICommand>(
           nameof(IncreaseQuantityCommand),
           default,
           BindingMode.OneWay);

        public ICommand IncreaseQuantityCommand
        {
            get => (ICommand)GetValue(IncreaseQuantityCommandProperty);
            set => SetValue(IncreaseQuantityCommandProperty, value);
        }

        public static readonly BindableProperty DecreaseQuantityCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CartItemTile, ICommand>(
           nameof(DecreaseQuantityCommand),
           default,
           BindingMode.OneWay);

        public ICommand DecreaseQuantityCommand
        {
            get => (ICommand)GetValue(DecreaseQuantityCommandProperty);
            set => SetValue(DecreaseQuantityCommandProperty, value);
        }

        #endregion

        #region - Constructors -

        public CartItemTile()
        {
            // This call builds the children declared in the compiled XAML.
            InitializeComponent();
        }

        #endregion
    }
}

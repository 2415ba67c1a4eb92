using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.CommonModule.Components;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MasterPageContent : ContentView
{
    public MasterPageContent()
    {
        InitializeComponent();

        // Set after InitializeComponent, because MenuItemsListView exists only once the XAML is
        // loaded.
        MenuItemsListView.ItemTemplate = new DataTemplate(() =>
        {
            var component = new OnlineMenuItemComponent
            {
                IsFavourite = true
            };

            // Each card's binding context is a single menu item, so non-favourites stay in the
            // list but are hidden.
            component.SetBinding(OnlineMenuItemComponent.IsVisibleProperty, new Binding("IsFavorite"));
            component.SetBinding(OnlineMenuItemComponent.DietaryTagsProperty, new Binding("DietaryTags"));
            component.SetBinding(OnlineMenuItemComponent.ImageProperty, new Binding("Image.Url"));
            // EqualConverter yields true only when the state equals Available; every other
            // exclusion state shows the item as unorderable.
            component.SetBinding(OnlineMenuItemComponent.IsAvailableProperty,
                new Binding("AvailabilityState", converter: new EqualConverter(),
                    converterParameter: ApiService.DTO.Enums.ProductExclusionState.Available));
            component.SetBinding(OnlineMenuItemComponent.PriceProperty, new Binding("TotalPrice"));
            component.SetBinding(OnlineMenuItemComponent.ProductNameProperty, new Binding("Name"));
            // The command lives on the page's OrderViewModel, not the item, so it is found up the
            // ancestor chain.
            component.SetBinding(OnlineMenuItemComponent.CommandProperty,
                new Binding("AddFavouriteToCartCommand", source: new RelativeBindingSource(
                    RelativeBindingSourceMode.FindAncestorBindingContext, typeof(OrderViewModel))));
            // "." passes the whole menu item to the command.
            component.SetBinding(OnlineMenuItemComponent.CommandParameterProperty, new Binding("."));

            return component;
        });
    }
}

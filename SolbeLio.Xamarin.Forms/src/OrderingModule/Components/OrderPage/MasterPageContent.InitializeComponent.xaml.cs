/*
 * Builds the order page's master view in code: favourites, recommended products and online menus
 * share one scroll view, and a search component layered on top of it in the same grid starts
 * hidden.
 */
using System;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Components;
using SolbeLio.Xamarin.Forms.OrderingModule.Selectors;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage;
public partial class MasterPageContent : ContentView
{
    /// <summary>
    /// Every binding uses this view as its source, so data comes from this view's own properties.
    /// </summary>
    private void InitializeComponent()
    {
        var favouriteProductTemplate = CreateFavouriteProductTemplate();
        var favouriteMenuFlowTemplate = new DataTemplate(LoadFavouriteMenuFlowTemplate);
        var favouritesItemTemplateSelector = new CartItemTemplateSelector
        {
            MenuFlowTemplate = favouriteMenuFlowTemplate,
            ProductTemplate = favouriteProductTemplate
        };

        Resources = new ResourceDictionary
        {
            { "FavouriteProductTemplate", favouriteProductTemplate },
            { "FavouriteMenuFlowTemplate", favouriteMenuFlowTemplate },
            { "FavouritesItemTemplateSelector", favouritesItemTemplateSelector }
        };

        MasterPageContentHost = this;

        var favouritesLayout = new StackLayout
        {
            Spacing = 10d,
            Padding = new Thickness(20d, 6d, 20d, 0d),
            VerticalOptions = LayoutOptions.Start,
            Orientation = StackOrientation.Horizontal
        };
        BindableLayout.SetItemTemplateSelector(favouritesLayout, favouritesItemTemplateSelector);
        favouritesLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Favourites", source: this));

        FavouritesContainer = new SectionContainer
        {
            Margin = new Thickness(0d, 40d, 0d, 0d)
        };
        FavouritesContainer.SetValue(SectionContainer.TitleProperty, TextResources.OrderPageFavoritesTitleLabelText);
        FavouritesContainer.SetValue(SectionContainer.DescriptionProperty, TextResources.OrderPageFavoritesDescriptionLabelText);
        FavouritesContainer.SetValue(SectionContainer.IconSourceProperty, (ImageSource)SvgPaths.FavoriteHeartSelected);
        FavouritesContainer.SetValue(SectionContainer.ComponentProperty, new ScrollView
        {
            Orientation = ScrollOrientation.Horizontal,
            Content = favouritesLayout
        });

        var recommendedProductsLayout = new StackLayout
        {
            Spacing = 10d,
            Padding = new Thickness(20d, 6d, 20d, 0d),
            VerticalOptions = LayoutOptions.Start,
            Orientation = StackOrientation.Horizontal
        };
        recommendedProductsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("RecommendedProducts.Products", source: this));
        BindableLayout.SetItemTemplate(recommendedProductsLayout, new DataTemplate(LoadRecommendedProductTemplate));

        var recommendedProductsVisibility = new MultiBinding
        {
            Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All }
        };
        recommendedProductsVisibility.Bindings.Add(new Binding("RecommendedProducts", converter: new IsNotNullOrEmptyConverter(), source: this));
        recommendedProductsVisibility.Bindings.Add(new Binding("RecommendedProducts.Products", converter: new ListIsNotNullOrEmptyConverter(), source: this));

        var recommendedProductsContainer = new SectionContainer
        {
            Margin = new Thickness(0d, 40d, 0d, 0d)
        };
        recommendedProductsContainer.SetBinding(SectionContainer.TitleProperty, new Binding("RecommendedProducts.Title", source: this));
        recommendedProductsContainer.SetValue(SectionContainer.ButtonTextProperty, TextResources.OrderPageRecommendedProductsButtonText);
        recommendedProductsContainer.SetBinding(SectionContainer.DescriptionProperty, new Binding("RecommendedProducts.Description", source: this));
        recommendedProductsContainer.SetBinding(SectionContainer.ButtonCommandProperty, new Binding("ShowRecommendedProductsCommand", source: this));
        recommendedProductsContainer.SetBinding(IsVisibleProperty, recommendedProductsVisibility);
        recommendedProductsContainer.SetValue(SectionContainer.ComponentProperty, new ScrollView
        {
            Orientation = ScrollOrientation.Horizontal,
            Content = recommendedProductsLayout
        });

        OnlineMenusControl = new OnlineMenuComponent();
        OnlineMenusControl.SetBinding(OnlineMenuComponent.OnlineMenusProperty, new Binding("OnlineMenus", source: this));
        OnlineMenusControl.SetBinding(OnlineMenuComponent.RegularOnlineMenuCategoryTappedCommandProperty, new Binding("RegularOnlineMenuCategoryTappedCommand", source: this));
        OnlineMenusControl.SetBinding(OnlineMenuComponent.RegularOnlineMenuSeeAllCommandProperty, new Binding("RegularOnlineMenuSeeAllCommand", source: this));
        OnlineMenusControl.SetBinding(OnlineMenuComponent.VirtualOnlineMenuPageSelectedCommandProperty, new Binding("VirtualOnlineMenuPageSelectedCommand", source: this));
        OnlineMenusControl.SetBinding(OnlineMenuComponent.VirtualOnlineMenuSeeAllButtonCommandProperty, new Binding("VirtualOnlineMenuSeeAllButtonCommand", source: this));

        var sectionsLayout = new StackLayout();
        sectionsLayout.Children.Add(FavouritesContainer);
        sectionsLayout.Children.Add(recommendedProductsContainer);
        sectionsLayout.Children.Add(OnlineMenusControl);

        MasterPageOnlineMenusView = new ScrollView
        {
            Content = sectionsLayout
        };

        MasterPageSearchControl = new OrderPageProductsCollectionComponent
        {
            IsVisible = false,
            Opacity = 0d
        };
        MasterPageSearchControl.SetBinding(OrderPageProductsCollectionComponent.ProductsGroupsProperty, new Binding("OnlineMenuGroups", source: this));
        MasterPageSearchControl.SetBinding(OrderPageProductsCollectionComponent.ProductTappedCommandProperty, new Binding("ShowMenuItemCommand", source: this));

        var rootGrid = new Grid();
        rootGrid.Children.Add(MasterPageOnlineMenusView);
        rootGrid.Children.Add(MasterPageSearchControl);

        Content = rootGrid;
    }
}

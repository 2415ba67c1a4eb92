/*
 * Builds, in code, the data template for one virtual brand item in the order page header. Each
 * item is a row with a colored logo badge and a one-line name, and it appears only when the item
 * has a logo. Tapping the row sends that item to the header's VirtualBrandSelectedCommand.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.Tags;
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

public partial class MasterPageHeader : NotifyContentView
{
    public partial VirtualBrandOnlineMenuModel VirtualBrand { get; }

    private DataTemplate CreateVirtualBrandTemplate() => new(() =>
    {
        var brandLayout = new HorizontalStackLayout();
        // Binds visibility to Logo through IsNotNullConverter, so an item with no logo is hidden.
        brandLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Logo", converter: new IsNotNullConverter()));

        var brandTap = new TapGestureRecognizer();
        // Source is the header itself, since the row's binding context is the brand item, which
        // has no such command.
        brandTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("VirtualBrandSelectedCommand", source: this));
        // The "." path passes the whole bound item as the command parameter.
        brandTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        brandLayout.GestureRecognizers.Add(brandTap);

        var brandBadge = new IconBadge
        {
            HeightRequest = 28d,
            Margin = new Thickness(8d)
        };
        brandBadge.SetBinding(IconBadge.IconColorProperty, new Binding("VirtualBrandColor"));
        brandBadge.SetBinding(IconBadge.IconImageProperty, new Binding("Logo"));
        brandLayout.Children.Add(brandBadge);

        var brandName = new Label
        {
            Style = SolbeLio.Maui.CoreModule.Toolbox.Styles.SubHeading,
            VerticalOptions = LayoutOptions.Center,
            MaxLines = 1,
            TextColor = SolbeLio.Maui.CoreModule.Toolbox.Colors.TextPrimary
        };
        brandName.SetBinding(Label.TextProperty, new Binding("Name"));
        brandLayout.Children.Add(brandName);

        // The ContentView becomes the root view that the template creates for each item.
        return new ContentView { Content = brandLayout };
    });
}

/*
 * Builds the location tile's view tree in code, binding every element to this tile's Location and
 * command properties. The order button is enabled only when the ordering status is Available and
 * at least one of three can-order flags is true.
 */
using System.Diagnostics.CodeAnalysis;
using ApiService.DTO.Enums;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Components.Tags;
using SolbeLio.Maui.StoresModule.Converters;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;
using ToolboxColors = SolbeLio.Maui.CoreModule.Toolbox.Colors;

namespace SolbeLio.Maui.StoresModule.Components;

public partial class LocationTile : ContentView
{
    /// <summary>
    /// The tile itself, under the name its bindings use as source.
    /// </summary>
    private LocationTile LocationTileHost;

    /// <summary>
    /// Sets LocationTileHost before any binding is built, as the attribute promises the compiler.
    /// The ellipsis appears once there are more than 3 virtual brands, so 4 brands show it and 3 do
    /// not.
    /// </summary>
    [MemberNotNull(nameof(LocationTileHost))]
    private void InitializeComponent()
    {
        if (StyleId == null)
        {
            StyleId = "LocationTileHost";
        }

        LocationTileHost = this;

        var rootGrid = new Grid
        {
            ColumnSpacing = 11d,
            Padding = new Thickness(20d),
            ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(new GridLength(24d)),
                new ColumnDefinition(GridLength.Star)),
        };

        var selectedOnMapTrigger = new DataTrigger(typeof(Grid))
        {
            Binding = new Binding("Location.IsSelectedOnMap", source: this),
            Value = "True",
            Setters =
            {
                new Setter
                {
                    Property = VisualElement.BackgroundColorProperty,
                    Value = new Binding("SelectedBackgroundColor", BindingMode.OneTime, source: Styles.LocationTile),
                },
            },
        };
        rootGrid.Triggers.Add(selectedOnMapTrigger);

        var selectTap = new TapGestureRecognizer();
        selectTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SelectCommand", source: this));
        selectTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Location", source: this));
        rootGrid.GestureRecognizers.Add(selectTap);

        var favoriteGrid = new Grid
        {
            Padding = new Thickness(5d),
            VerticalOptions = LayoutOptions.Start,
        };
        Grid.SetColumn(favoriteGrid, 0);
        favoriteGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowFavoriteSelector", source: this));

        var favoriteTap = new TapGestureRecognizer();
        favoriteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ToggleFavoriteStoreCommand", source: this));
        favoriteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Location", source: this));
        favoriteGrid.GestureRecognizers.Add(favoriteTap);

        var favoriteUnselectedImage = new Image
        {
            WidthRequest = 15d,
            Aspect = Aspect.AspectFit,
            InputTransparent = true,
            Source = SvgPaths.FavoriteHeartUnselected,
        };
        favoriteUnselectedImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("Location.IsFavorite", converter: new InvertedBoolConverter(), source: this));
        favoriteGrid.Children.Add(favoriteUnselectedImage);

        var favoriteSelectedImage = new Image
        {
            WidthRequest = 15d,
            Aspect = Aspect.AspectFit,
            InputTransparent = true,
            Source = SvgPaths.FavoriteHeartSelected,
        };
        favoriteSelectedImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("Location.IsFavorite", source: this));
        favoriteGrid.Children.Add(favoriteSelectedImage);

        rootGrid.Children.Add(favoriteGrid);

        var infoGrid = new Grid
        {
            RowSpacing = 6d,
            RowDefinitions = new RowDefinitionCollection(
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)),
        };
        Grid.SetColumn(infoGrid, 1);

        var headerGrid = new Grid
        {
            ColumnSpacing = 10d,
            ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)),
        };
        Grid.SetRow(headerGrid, 0);

        var nameLabel = new Label
        {
            Style = Styles.MenuHeader,
            Margin = new Thickness(0d, 5d, 0d, 0d),
            VerticalTextAlignment = TextAlignment.Start,
            LineBreakMode = LineBreakMode.TailTruncation,
            MaxLines = 2,
            TextColor = ToolboxColors.TextPrimary,
        };
        Grid.SetColumn(nameLabel, 0);
        nameLabel.SetBinding(Label.TextProperty, new Binding("Location.FriendlyName", source: this));
        headerGrid.Children.Add(nameLabel);

        var orderHereButton = new SmallPillButton
        {
            VerticalOptions = LayoutOptions.Start,
        };
        Grid.SetColumn(orderHereButton, 1);
        orderHereButton.SetBinding(SmallPillButton.CommandProperty, new Binding("OrderHereCommand", source: this));
        orderHereButton.SetBinding(SmallPillButton.CommandParameterProperty, new Binding("Location", source: this));
        orderHereButton.SetValue(SmallPillButton.TextProperty, TextResources.OrderHereButtonText);

        var canOrderBinding = new MultiBinding
        {
            Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.Any },
        };
        canOrderBinding.Bindings.Add(new Binding("Location.CanOrderAhead", source: this));
        canOrderBinding.Bindings.Add(new Binding("Location.CanOrderNow", source: this));
        canOrderBinding.Bindings.Add(new Binding("Location.IsFutureOrderingAvailable", source: this));

        var orderHereEnabledBinding = new MultiBinding
        {
            Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
        };
        orderHereEnabledBinding.Bindings.Add(new Binding("Location.OnlineOrderingStatus", converter: new IsEqualConverter(), converterParameter: OnlineOrderingStatus.Available, source: this));
        orderHereEnabledBinding.Bindings.Add(canOrderBinding);
        orderHereButton.SetBinding(VisualElement.IsEnabledProperty, orderHereEnabledBinding);
        headerGrid.Children.Add(orderHereButton);

        infoGrid.Children.Add(headerGrid);

        var detailsStack = new VerticalStackLayout
        {
            Spacing = 2d,
        };
        Grid.SetRow(detailsStack, 1);

        var addressStack = new HorizontalStackLayout();

        var cityLabel = new Label
        {
            Style = Styles.TinyLabel,
            TextColor = ToolboxColors.TextMedium,
        };
        cityLabel.SetBinding(Label.TextProperty, new Binding("Location.City", source: this));
        addressStack.Children.Add(cityLabel);

        var dividerLabel = new Label
        {
            Style = Styles.TinyLabel,
            TextColor = ToolboxColors.TextMedium,
            Text = TextResources.PointDividerText,
        };
        var dividerVisibleBinding = new MultiBinding
        {
            Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
        };
        dividerVisibleBinding.Bindings.Add(new Binding("Location.City", converter: new IsStringNotNullOrEmptyConverter(), source: this));
        dividerVisibleBinding.Bindings.Add(new Binding("Location.Distance", converter: new IsNotNullConverter(), source: this));
        dividerLabel.SetBinding(VisualElement.IsVisibleProperty, dividerVisibleBinding);
        addressStack.Children.Add(dividerLabel);

        var distanceLabel = new Label();
        distanceLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Location.Distance", converter: new IsNotNullConverter(), source: this));
        distanceLabel.Style = Styles.TinyLabel;
        distanceLabel.TextColor = ToolboxColors.TextMedium;
        distanceLabel.SetBinding(Label.TextProperty, new Binding("Location.Distance", stringFormat: TextResources.DistanceFromLocationText, source: this));
        addressStack.Children.Add(distanceLabel);

        detailsStack.Children.Add(addressStack);

        var openingStatusIndicator = new OpeningStatusIndicator();
        openingStatusIndicator.SetBinding(OpeningStatusIndicator.LocationStatusProperty, new Binding("Location.Status", source: this));
        openingStatusIndicator.SetBinding(OpeningStatusIndicator.OpeningHoursProperty, new Binding("Location.OpeningHours", source: this));
        detailsStack.Children.Add(openingStatusIndicator);

        var noOnlineOrdersBanner = new NoOnlineOrdersBanner();
        noOnlineOrdersBanner.SetBinding(VisualElement.IsVisibleProperty, new Binding("Location.OnlineOrderingStatus", converter: new IsNotEqualConverter(), converterParameter: OnlineOrderingStatus.Available, source: this));
        noOnlineOrdersBanner.HorizontalOptions = LayoutOptions.Start;
        detailsStack.Children.Add(noOnlineOrdersBanner);

        infoGrid.Children.Add(detailsStack);

        var footerGrid = new Grid
        {
            ColumnSpacing = 10d,
            ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto)),
        };
        Grid.SetRow(footerGrid, 2);

        var detailsButton = new LinkButton();
        Grid.SetColumn(detailsButton, 0);
        detailsButton.SetBinding(LinkButton.CommandProperty, new Binding("ViewDetailsCommand", source: this));
        detailsButton.SetBinding(LinkButton.CommandParameterProperty, new Binding("Location", source: this));
        detailsButton.SetValue(LinkButton.TextProperty, TextResources.LocationTileLocationDetailsText);
        footerGrid.Children.Add(detailsButton);

        var virtualBrandsStack = new HorizontalStackLayout
        {
            Spacing = 8d,
        };
        Grid.SetColumn(virtualBrandsStack, 1);
        virtualBrandsStack.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Location.VirtualBrands", converter: new LocationVirtualBrandsToVirtualBrandsPreviewConverter(), source: this));
        BindableLayout.SetItemTemplate(virtualBrandsStack, CreateBrandBadgeTemplate());
        footerGrid.Children.Add(virtualBrandsStack);

        var ellipsisLabel = new Label();
        Grid.SetColumn(ellipsisLabel, 2);
        ellipsisLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(
            "Location.VirtualBrands.Count",
            converter: new CompareConverter
            {
                ComparisonOperator = CompareConverter.OperatorType.Greater,
                ComparingValue = 3,
            },
            source: this));
        ellipsisLabel.Style = Styles.TinyLabel;
        ellipsisLabel.TextColor = ToolboxColors.TextPrimary;
        ellipsisLabel.Text = TextResources.LocationTileEllipsisText;
        footerGrid.Children.Add(ellipsisLabel);

        infoGrid.Children.Add(footerGrid);
        rootGrid.Children.Add(infoGrid);

        Content = rootGrid;
    }
}

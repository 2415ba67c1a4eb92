/*
 * Builds the location tile's layout in code, binding a favourite toggle, an order button, details,
 * a banner and brand icons to this control's Location and command properties.
 */
using System;
using ApiService.DTO.Enums;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Tags;
using SolbeLio.Xamarin.Forms.StoresModule.Converters;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using XamarinToolbox = SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

namespace SolbeLio.Xamarin.Forms.StoresModule.Components
{
    public partial class LocationTile : ContentView
    {
        /// <summary>
        /// Resources is filled first because the brand-count converter reads its limit of 3 from
        /// it, so the ellipsis shows only above 3 brands.
        /// </summary>
        private void InitializeComponent()
        {
            if (StyleId == null)
            {
                StyleId = "LocationTileHost";
            }

            Resources = new ResourceDictionary();
            Resources.Add("MaximumVirtualBrandIconsNumber", 3);

            var rootGrid = new Grid
            {
                ColumnSpacing = 11d,
                Padding = new Thickness(20d, 18d, 20d, 0d),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(19d) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var selectedTrigger = new DataTrigger(typeof(Grid))
            {
                Binding = new Binding("Location.IsSelectedOnMap", source: this),
                Value = "True"
            };
            selectedTrigger.Setters.Add(new Setter
            {
                Property = VisualElement.BackgroundColorProperty,
                Value = new Binding("SelectedBackgroundColor", source: XamarinToolbox.Styles.LocationTile)
            });
            rootGrid.Triggers.Add(selectedTrigger);

            var selectTap = new TapGestureRecognizer();
            selectTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SelectCommand", source: this));
            selectTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Location", source: this));
            rootGrid.GestureRecognizers.Add(selectTap);

            // Favourite selector
            var favoriteGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(favoriteGrid, 0);
            Grid.SetRowSpan(favoriteGrid, 2);
            Grid.SetColumn(favoriteGrid, 0);
            favoriteGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowFavoriteSelector", source: this));

            var favoriteTap = new TapGestureRecognizer();
            favoriteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ToggleFavoriteStoreCommand", source: this));
            favoriteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Location", source: this));
            favoriteGrid.GestureRecognizers.Add(favoriteTap);

            var unselectedHeart = new Image
            {
                WidthRequest = 19d,
                Aspect = Aspect.AspectFit,
                InputTransparent = true,
                Source = SvgPaths.FavoriteHeartUnselected
            };
            unselectedHeart.SetBinding(VisualElement.IsVisibleProperty, new Binding("Location.IsFavorite", converter: new InvertedBoolConverter(), source: this));
            favoriteGrid.Children.Add(unselectedHeart);

            var selectedHeart = new Image
            {
                WidthRequest = 19d,
                Aspect = Aspect.AspectFit,
                InputTransparent = true,
                Source = SvgPaths.FavoriteHeartSelected
            };
            selectedHeart.SetBinding(VisualElement.IsVisibleProperty, new Binding("Location.IsFavorite", source: this));
            favoriteGrid.Children.Add(selectedHeart);

            rootGrid.Children.Add(favoriteGrid);

            // Order button
            var orderHereButton = new SmallPillButton
            {
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(orderHereButton, 0);
            Grid.SetRowSpan(orderHereButton, 2);
            Grid.SetColumn(orderHereButton, 2);
            orderHereButton.SetBinding(SmallPillButton.CommandProperty, new Binding("OrderHereCommand", source: this));
            orderHereButton.SetBinding(SmallPillButton.CommandParameterProperty, new Binding("Location", source: this));
            orderHereButton.SetValue(SmallPillButton.TextProperty, TextResources.OrderHereButtonText);
            orderHereButton.SetBinding(VisualElement.IsEnabledProperty, new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.Any },
                Bindings =
                {
                    new Binding("Location.CanOrderAhead", source: this),
                    new Binding("Location.CanOrderNow", source: this)
                }
            });
            rootGrid.Children.Add(orderHereButton);

            // Name, address and opening status
            var detailsLayout = new StackLayout();
            Grid.SetRow(detailsLayout, 0);
            Grid.SetColumn(detailsLayout, 1);

            var nameLabel = new Label
            {
                Style = XamarinToolbox.Styles.SubHeading,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 2,
                TextColor = XamarinToolbox.Colors.TextPrimary
            };
            nameLabel.SetBinding(Label.TextProperty, new Binding("Location.FriendlyName", source: this));
            detailsLayout.Children.Add(nameLabel);

            var addressLayout = new StackLayout
            {
                Margin = new Thickness(0d, 5d, 0d, 0d),
                Orientation = StackOrientation.Horizontal
            };

            var cityLabel = new Label
            {
                Style = XamarinToolbox.Styles.TinyLabel,
                TextColor = XamarinToolbox.Colors.TextMedium
            };
            cityLabel.SetBinding(Label.TextProperty, new Binding("Location.City", source: this));
            addressLayout.Children.Add(cityLabel);

            var dividerLabel = new Label
            {
                Style = XamarinToolbox.Styles.TinyLabel,
                TextColor = XamarinToolbox.Colors.TextMedium,
                Text = TextResources.PointDividerText
            };
            dividerLabel.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
                Bindings =
                {
                    new Binding("Location.City", converter: new IsNotNullOrEmptyConverter(), source: this),
                    new Binding("Location.Distance", converter: new IsNotNullOrEmptyConverter(), source: this)
                }
            });
            addressLayout.Children.Add(dividerLabel);

            var distanceLabel = new Label();
            distanceLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Location.Distance", converter: new IsNotNullOrEmptyConverter(), source: this));
            distanceLabel.Style = XamarinToolbox.Styles.TinyLabel;
            distanceLabel.TextColor = XamarinToolbox.Colors.TextMedium;
            distanceLabel.SetBinding(Label.TextProperty, new Binding("Location.Distance", stringFormat: TextResources.DistanceFromLocationText, source: this));
            addressLayout.Children.Add(distanceLabel);

            detailsLayout.Children.Add(addressLayout);

            var openingStatusIndicator = new OpeningStatusIndicator
            {
                Margin = new Thickness(0d, 5d, 0d, 0d)
            };
            openingStatusIndicator.SetBinding(OpeningStatusIndicator.LocationStatusProperty, new Binding("Location.Status", source: this));
            openingStatusIndicator.SetBinding(OpeningStatusIndicator.OpeningHoursProperty, new Binding("Location.OpeningHours", source: this));
            detailsLayout.Children.Add(openingStatusIndicator);

            rootGrid.Children.Add(detailsLayout);

            // Online ordering banner
            var noOnlineOrdersBanner = new NoOnlineOrdersBanner();
            Grid.SetRow(noOnlineOrdersBanner, 1);
            Grid.SetColumn(noOnlineOrdersBanner, 1);
            Grid.SetColumnSpan(noOnlineOrdersBanner, 2);
            noOnlineOrdersBanner.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "Location.OnlineOrderingStatus",
                converter: new NotEqualConverter(),
                converterParameter: default(OnlineOrderingStatus),
                source: this));
            noOnlineOrdersBanner.Margin = new Thickness(0d, 5d, 0d, 0d);
            noOnlineOrdersBanner.HorizontalOptions = LayoutOptions.Start;
            rootGrid.Children.Add(noOnlineOrdersBanner);

            // Details link and brand icons
            var footerLayout = new StackLayout
            {
                Spacing = 11d,
                Margin = new Thickness(0d, 9d, 0d, 22d),
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(footerLayout, 2);
            Grid.SetColumn(footerLayout, 1);
            Grid.SetColumnSpan(footerLayout, 2);

            var detailsButton = new LinkButton();
            detailsButton.SetBinding(LinkButton.CommandProperty, new Binding("ViewDetailsCommand", source: this));
            detailsButton.SetBinding(LinkButton.CommandParameterProperty, new Binding("Location", source: this));
            detailsButton.SetValue(LinkButton.TextProperty, TextResources.LocationTileLocationDetailsText);
            footerLayout.Children.Add(detailsButton);

            var virtualBrandsLayout = new StackLayout
            {
                Spacing = 8d,
                VerticalOptions = LayoutOptions.Start
            };
            virtualBrandsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(
                "Location.VirtualBrands",
                converter: new LocationVirtualBrandsToVirtualBrandsPreviewConverter(),
                source: this));
            virtualBrandsLayout.Orientation = StackOrientation.Horizontal;
            BindableLayout.SetItemTemplate(virtualBrandsLayout, new DataTemplate(LoadVirtualBrandTemplate));
            footerLayout.Children.Add(virtualBrandsLayout);

            var moreBrandsConverter = new CompareConverter
            {
                ComparisonOperator = CompareConverter.OperatorType.Greater,
                ComparingValue = (IComparable)Resources["MaximumVirtualBrandIconsNumber"]
            };
            var moreBrandsLabel = new Label();
            moreBrandsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Location.VirtualBrands.Count", converter: moreBrandsConverter, source: this));
            moreBrandsLabel.Style = XamarinToolbox.Styles.TinyLabel;
            moreBrandsLabel.TextColor = XamarinToolbox.Colors.TextPrimary;
            moreBrandsLabel.Text = TextResources.LocationTileEllipsisText;
            footerLayout.Children.Add(moreBrandsLabel);

            rootGrid.Children.Add(footerLayout);

            Content = rootGrid;
        }
    }
}

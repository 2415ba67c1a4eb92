/*
 * Builds the tile in code: a rounded image box whose dashed stroke turns solid in the selection
 * colour once Product.Quantity exceeds zero, with name, price and energy labels beneath. Taps and
 * buttons send Product to their bound commands.
 */
using System;
using NORRATEC.Mvvm.Maui.AttachedProperties;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Components.Tags;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.CoreModule.Toolbox;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowProductTile : ContentView
    {
        private MenuFlowProductTile MenuFlowProductTileHost;
        private Border BackgroundPancakeView;
        /// <summary>
        /// Holds the add, remove and quantity controls, but starts hidden at zero opacity, and
        /// nothing here makes it visible.
        /// </summary>
        private Grid AdvancedButtonsGrid;
        private CircleIconButton AddButton;

        private void InitializeComponent()
        {
            MenuFlowProductTileHost = this;

            var zeroValue = 0;
            var decimalZeroValue = 0m;

            var greaterThanZeroConverter = new CompareConverter
            {
                ComparingValue = zeroValue,
                ComparisonOperator = CompareConverter.OperatorType.Greater
            };

            var decimalGreaterThanZeroConverter = new CompareConverter
            {
                ComparingValue = decimalZeroValue,
                ComparisonOperator = CompareConverter.OperatorType.Greater
            };

            Resources = new ResourceDictionary
            {
                { "ZeroValue", zeroValue },
                { "DecimalZeroValue", decimalZeroValue },
                { "GreaterThanZeroConverter", greaterThanZeroConverter },
                { "DecimalGreaterThanZeroConverter", decimalGreaterThanZeroConverter }
            };

            // Tile background with border and selection highlight
            BackgroundPancakeView = new Border
            {
                StrokeShape = new RoundRectangle { CornerRadius = 10 },
                StrokeThickness = 1
            };
            Grid.SetRow(BackgroundPancakeView, 0);
            BackgroundPancakeView.SetBinding(VisualElement.BackgroundColorProperty, new Binding("SurfaceColor", source: Styles.MenuFlowProductTile));

            BackgroundPancakeView.SetBinding(Border.StrokeDashArrayProperty, new Binding("BorderDashPattern", source: this));
            BackgroundPancakeView.SetBinding(Border.StrokeProperty, new Binding("DefaultBorderColor", source: Styles.MenuFlowProductTile));

            // The selected stroke is solid: the trigger swaps the colour and clears the dashes.
            var selectedBorder = new Binding("SelectedBorderColor", source: Styles.MenuFlowProductTile);

            var selectedTrigger = new DataTrigger(typeof(Border))
            {
                Binding = new Binding("Product.Quantity", converter: greaterThanZeroConverter, source: this),
                Value = "True",
                Setters =
                {
                    new Setter { Property = Border.StrokeProperty, Value = selectedBorder },
                    new Setter { Property = Border.StrokeDashArrayProperty, Value = new DoubleCollection() }
                }
            };
            BackgroundPancakeView.Triggers.Add(selectedTrigger);

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("TappedCommand", source: this));
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Product", source: this));
            BackgroundPancakeView.GestureRecognizers.Add(tapGestureRecognizer);

            // Product image
            var productImage = new Image
            {
                Aspect = Aspect.AspectFill
            };
            productImage.SetBinding(ImageCacheAttachedProperty.ImageUrlProperty, new Binding("Product.Image.Url", source: this));

            var imagePancakeView = new Border
            {
                WidthRequest = 62,
                HeightRequest = 62,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                StrokeThickness = 0,
                StrokeShape = new RoundRectangle { CornerRadius = 31 },
                Content = productImage
            };
            imagePancakeView.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ImageBackgroundColor", source: Styles.MenuFlowProductGridTile));

            // Add button
            AddButton = new CircleIconButton
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(AddButton, 0);
            Grid.SetColumn(AddButton, 1);
            AddButton.SetValue(CircleIconButton.ButtonHeightProperty, 31d);
            AddButton.SetValue(CircleIconButton.IconTypeProperty, CircleIconButtonType.Add);
            AddButton.SetBinding(CircleIconButton.CommandProperty, new Binding("AddMoreCommand", source: this));
            AddButton.SetBinding(CircleIconButton.CommandParameterProperty, new Binding("Product", source: this));
            AddButton.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
                Bindings =
                {
                    new Binding("HasAddMoreButton", source: this),
                    new Binding("Product.Quantity", converter: greaterThanZeroConverter, source: this),
                    new Binding("Product.CanIncreaseProductQuantity", source: this)
                }
            });

            // Remove button, shows a bin when only one item is left
            var removeButton = new CircleIconButton
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(removeButton, 1);
            Grid.SetColumn(removeButton, 0);
            removeButton.SetValue(CircleIconButton.ButtonHeightProperty, 31d);
            removeButton.SetValue(CircleIconButton.IconTypeProperty, CircleIconButtonType.Remove);
            removeButton.SetBinding(CircleIconButton.CommandProperty, new Binding("RemoveButtonCommand", source: this));
            removeButton.SetBinding(CircleIconButton.CommandParameterProperty, new Binding("Product", source: this));

            var binTrigger = new DataTrigger(typeof(CircleIconButton))
            {
                Binding = new Binding("Product.Quantity", source: this),
                Value = "1",
                Setters =
                {
                    new Setter { Property = CircleIconButton.IconTypeProperty, Value = CircleIconButtonType.Bin }
                }
            };
            removeButton.Triggers.Add(binTrigger);

            // Quantity badge
            var quantityBadge = new TextBadge
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true
            };
            Grid.SetRow(quantityBadge, 1);
            Grid.SetColumn(quantityBadge, 1);
            quantityBadge.SetBinding(TextBadge.TextProperty, new Binding("Product.Quantity", source: this));

            AdvancedButtonsGrid = new Grid
            {
                IsVisible = false,
                Margin = new Thickness(14, 13),
                Opacity = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star }
                },
                Children =
                {
                    AddButton,
                    removeButton,
                    quantityBadge
                }
            };

            BackgroundPancakeView.Content = new Grid
            {
                Children =
                {
                    imagePancakeView,
                    AdvancedButtonsGrid
                }
            };

            // Product name
            var nameLabel = new Label
            {
                LineHeight = 1
            };
            nameLabel.SetBinding(VisualElement.StyleProperty, new Binding("ProductNameFontStyle", source: Styles.MenuFlowProductTile));
            nameLabel.SetBinding(Label.TextColorProperty, new Binding("ProductNameFontColor", source: Styles.MenuFlowProductTile));
            nameLabel.SetBinding(Label.TextProperty, new Binding("Product.Name", source: this));

            // Price
            var priceLabel = new Label();
            priceLabel.SetBinding(VisualElement.StyleProperty, new Binding("PriceFontStyle", source: Styles.MenuFlowProductTile));
            priceLabel.SetBinding(Label.TextColorProperty, new Binding("PriceFontColor", source: Styles.MenuFlowProductTile));
            priceLabel.SetBinding(Label.TextProperty, new Binding("Product.UnitPrice", stringFormat: TextResources.PriceFormattedText, source: this));
            priceLabel.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
                Bindings =
                {
                    new Binding("Product.IsInstruction", converter: new InvertedBoolConverter(), source: this),
                    new Binding("Product.UnitPrice", converter: decimalGreaterThanZeroConverter, source: this)
                }
            });

            // Kilojoules
            var kilojoulesLabel = new Label();
            kilojoulesLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Product.EnergyModel", converter: new EnergyModelIsNotEmptyConverter(), source: this));
            kilojoulesLabel.SetBinding(VisualElement.StyleProperty, new Binding("CaloriesFontStyle", source: Styles.MenuFlowProductTile));
            kilojoulesLabel.SetBinding(Label.TextColorProperty, new Binding("CaloriesFontColor", source: Styles.MenuFlowProductTile));
            kilojoulesLabel.SetBinding(Label.TextProperty, new Binding("Product.EnergyModel", converter: new EnergyModelToStringConverter(), source: this));

            var detailsStackLayout = new StackLayout
            {
                Spacing = 3,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    priceLabel,
                    kilojoulesLabel
                }
            };

            var infoStackLayout = new StackLayout
            {
                Spacing = 2,
                Children =
                {
                    nameLabel,
                    detailsStackLayout
                }
            };
            Grid.SetRow(infoStackLayout, 1);

            Content = new Grid
            {
                RowSpacing = 10,
                WidthRequest = 120,
                RowDefinitions =
                {
                    new RowDefinition { Height = 100 },
                    new RowDefinition { Height = GridLength.Auto }
                },
                Children =
                {
                    BackgroundPancakeView,
                    infoStackLayout
                }
            };
        }
    }
}

/*
 * Builds the view for one discount row of an order-details list: a two-column grid with a caption
 * label on the left and the applied amount on the right. Both labels take their style and text
 * colour once from the component's shared style object. Their text comes from each row's binding
 * context.
 */
using ApiService.DTO.Rewards;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.CoreModule.Components;

public partial class OrderDetailsComponent
{
    private sealed partial class DiscountRowTemplateLoader
    {
        internal object LoadDataTemplate()
        {
            var componentStyle = Toolbox.Styles.OrderDetailsComponent;

            // The star column takes the remaining width and the auto column fits the amount text,
            // which pushes the amount to the trailing edge.
            var grid = new Grid
            {
                ColumnSpacing = 10d,
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto))
            };

            var discountLabel = new Label();
            Grid.SetColumn(discountLabel, 0);
            // With an explicit source and OneTime mode, the value is read once from the style
            // object rather than from the row's binding context.
            discountLabel.SetBinding(VisualElement.StyleProperty, new Binding("DiscountTextStyle", BindingMode.OneTime, source: componentStyle));
            discountLabel.SetBinding(Label.TextColorProperty, new Binding("DiscountTextColor", BindingMode.OneTime, source: componentStyle));

            // A Percentage discount shows PercentageApplied through a format string. An Amount
            // discount shows fixed text. For any other value no setter applies, so the caption
            // stays empty.
            var percentageTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("DiscountType"),
                Value = RewardDiscountType.Percentage
            };
            percentageTrigger.Setters.Add(new Setter
            {
                Property = Label.TextProperty,
                Value = new Binding("PercentageApplied", stringFormat: global::SolbeLio.CoreModule.Resources.TextResources.CheckoutPopupOrderDetailsDiscountPercentageStringFormatText)
            });
            discountLabel.Triggers.Add(percentageTrigger);

            var fiatTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("DiscountType"),
                Value = RewardDiscountType.Amount
            };
            fiatTrigger.Setters.Add(new Setter
            {
                Property = Label.TextProperty,
                Value = global::SolbeLio.CoreModule.Resources.TextResources.CheckoutPopupOrderDetailsDiscountText
            });
            discountLabel.Triggers.Add(fiatTrigger);

            grid.Children.Add(discountLabel);

            var amountLabel = new Label();
            Grid.SetColumn(amountLabel, 1);
            amountLabel.SetBinding(VisualElement.StyleProperty, new Binding("DiscountTextStyle", BindingMode.OneTime, source: componentStyle));
            amountLabel.SetBinding(Label.TextColorProperty, new Binding("DiscountTextColor", BindingMode.OneTime, source: componentStyle));
            // No trigger applies here, so AmountApplied is shown for every discount type.
            amountLabel.SetBinding(Label.TextProperty, new Binding("AmountApplied", stringFormat: global::SolbeLio.CoreModule.Resources.TextResources.CheckoutPopupOrderDetailsDiscountFormattedPriceText));

            grid.Children.Add(amountLabel);

            return grid;
        }
    }
}

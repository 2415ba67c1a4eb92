/*
 * Builds a two-column row in code for one surcharge. The name sits on the left, cut to one line,
 * and the applied amount sits on the right with two decimals. Style and color come once from
 * shared styles, and the text comes from the row's binding context.
 */
using ApiService.DTO.OnlineOrder;

namespace SolbeLio.Maui.CoreModule.Components;

partial class OrderDetailsComponent
{
    /// <summary>
    /// Each call creates new labels and a new grid, so no view is shared between rows.
    /// </summary>
    object LoadDataTemplate()
    {
        var styles = SolbeLio.Maui.CoreModule.Toolbox.Styles.OrderDetailsComponent;

        var nameLabel = new Label
        {
            HorizontalOptions = LayoutOptions.Start,
            LineBreakMode = LineBreakMode.TailTruncation,
            MaxLines = 1
        };
        Grid.SetColumn(nameLabel, 0);
        // OneTime with an explicit source reads the style once from the styles object, not from
        // the row's context.
        nameLabel.SetBinding(VisualElement.StyleProperty, new Binding("SurchargeTextStyle", BindingMode.OneTime, source: styles));
        nameLabel.SetBinding(Label.TextColorProperty, new Binding("SurchargeTextColor", BindingMode.OneTime, source: styles));
        nameLabel.SetBinding(Label.TextProperty, new Binding(nameof(OnlineOrderSurchargeModel.CustomerFriendlyName)));

        var amountLabel = new Label
        {
            HorizontalOptions = LayoutOptions.End
        };
        Grid.SetColumn(amountLabel, 1);
        amountLabel.SetBinding(VisualElement.StyleProperty, new Binding("SurchargeTextStyle", BindingMode.OneTime, source: styles));
        amountLabel.SetBinding(Label.TextColorProperty, new Binding("SurchargeTextColor", BindingMode.OneTime, source: styles));
        // For example, an amount of 3.5 is shown as 3.50.
        amountLabel.SetBinding(Label.TextProperty, new Binding(nameof(OnlineOrderSurchargeModel.AmountApplied), stringFormat: "{0:F2}"));

        // The star column takes the leftover width, so a long name is truncated instead of pushing
        // the amount aside.
        return new Grid
        {
            ColumnSpacing = 10,
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            },
            Children =
            {
                nameLabel,
                amountLabel
            }
        };
    }
}

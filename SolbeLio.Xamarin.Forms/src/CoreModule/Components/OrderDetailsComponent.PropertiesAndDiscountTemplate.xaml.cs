/*
 * Builds the row template for one redeemed reward discount. Each row is a two-column grid: the
 * left label names the discount and the right label shows the amount applied. Both labels take
 * their style and text colour from the shared OrderDetailsComponent style object. Their text comes
 * from the bound item's DiscountType, PercentageApplied and AmountApplied.
 */
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Interfaces;
using NORRATEC.Extensions.Collections.Concurrent;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles;
using Xamarin.Forms;
using static SolbeLio.Xamarin.Forms.CoreModule.Services.CoreXamarinConverter;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components
{
    public partial class OrderDetailsComponent : ContentView
    {
        /// <summary>
        /// Creates the template that displays a redeemed reward discount.
        /// </summary>
        private static DataTemplate CreateDiscountTemplate()
        {
            // The factory runs once for each item the template is applied to, so every row gets
            // its own grid, labels and triggers.
            return new DataTemplate(() =>
            {
                // The style class is fully qualified because inside this partial class the bare
                // name OrderDetailsComponent would resolve to the component itself.
                var style = SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles.OrderDetailsComponent;

                // The star column takes the remaining width, which pushes the auto-sized amount
                // column to the right edge.
                var grid = new Grid
                {
                    ColumnSpacing = 10,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto },
                    },
                };

                var discountLabel = new Label();
                Grid.SetColumn(discountLabel, 0);
                // Style and colour bind to the shared style object rather than the row item, so
                // every row follows the same style properties.
                discountLabel.SetBinding(VisualElement.StyleProperty, new Binding("DiscountTextStyle", source: style));
                discountLabel.SetBinding(Label.TextColorProperty, new Binding("DiscountTextColor", source: style));

                // The label's text is set only by these triggers, and a DiscountType matching
                // neither trigger leaves it empty.
                var percentageTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("DiscountType"),
                    Value = RewardDiscountType.Percentage,
                };
                percentageTrigger.Setters.Add(new Setter
                {
                    Property = Label.TextProperty,
                    Value = new Binding("PercentageApplied", stringFormat: TextResources.CheckoutPopupOrderDetailsDiscountPercentageStringFormatText),
                });
                discountLabel.Triggers.Add(percentageTrigger);

                var amountTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("DiscountType"),
                    Value = RewardDiscountType.Amount,
                };
                amountTrigger.Setters.Add(new Setter
                {
                    Property = Label.TextProperty,
                    Value = TextResources.CheckoutPopupOrderDetailsDiscountText,
                });
                discountLabel.Triggers.Add(amountTrigger);

                grid.Children.Add(discountLabel);

                var amountLabel = new Label();
                Grid.SetColumn(amountLabel, 1);
                amountLabel.SetBinding(VisualElement.StyleProperty, new Binding("DiscountTextStyle", source: style));
                amountLabel.SetBinding(Label.TextColorProperty, new Binding("DiscountTextColor", source: style));
                // The amount label shows AmountApplied through the price format string for every
                // discount type.
                amountLabel.SetBinding(Label.TextProperty, new Binding(nameof(RewardRedemptionResultModel.AmountApplied), stringFormat: TextResources.CheckoutPopupOrderDetailsDiscountFormattedPriceText));
                grid.Children.Add(amountLabel);

                return grid;
            });
        }
    }
}

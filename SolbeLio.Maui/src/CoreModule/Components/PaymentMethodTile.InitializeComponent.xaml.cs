/*
 * Builds in code a rounded card that renders the bound payment method through a template selector,
 * plus a radio indicator or delete button picked by TileType.
 */
using SolbeLio.CoreModule.Enums;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.Maui.OrderingModule.Selectors;
using CommunityToolkit.Maui.Converters;

namespace SolbeLio.Maui.CoreModule.Components
{
    public partial class PaymentMethodTile : ContentView
    {
        private PaymentMethodTile PaymentMethodTileHost;
        private CircleIconButton DeletePaymentMethodButton;

        public PaymentMethodTile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The card gains a shadow only while PaymentMethodDesignModel.IsSelected is true, and
        /// tapping the grid sends the payment method to SelectCommand.
        /// </summary>
        private void InitializeComponent()
        {
            PaymentMethodTileHost = this;
            if (StyleId == null)
            {
                StyleId = "PaymentMethodTileHost";
            }

            var templates = new ResourceDictionary();

            var creditCardTemplate = new DataTemplate(CreateCreditCardView);
            templates.Add("CreditCardTemplate", creditCardTemplate);

            var temporaryCardTemplate = new DataTemplate(CreateTemporaryCreditCardView);
            templates.Add("TemporaryCardTemplate", temporaryCardTemplate);

            var platformPayTemplate = CreateDigitalWalletTemplate();
            templates.Add("PlatformPayTemplate", platformPayTemplate);

            var accountChargeTemplate = CreateAccountChargeTemplate();
            templates.Add("AccountChargeTemplate", accountChargeTemplate);

            var payPalTemplate = new DataTemplate(new PayPalTemplateLoader { parentValues = new object[] { this } }.LoadDataTemplate);
            templates.Add("PayPalTemplate", payPalTemplate);

            var bankTransferTemplate = new DataTemplate(new BankTransferTemplateLoader { parentValues = new object[] { this }, root = this }.LoadDataTemplate);
            templates.Add("BankTransferTemplate", bankTransferTemplate);

            var templateSelector = new PaymentMethodTemplateSelector
            {
                AccountChargeTemplate = accountChargeTemplate,
                BankTransferTemplate = bankTransferTemplate,
                CreditCardTemplate = creditCardTemplate,
                PayPalTemplate = payPalTemplate,
                PlatformPayTemplate = platformPayTemplate,
                TemporaryCardTemplate = temporaryCardTemplate
            };
            templates.Add("PaymentMethodTemplateSelector", templateSelector);

            var gridStyle = new Style(typeof(Grid));
            gridStyle.Setters.Add(new Setter { Property = Grid.ColumnSpacingProperty, Value = 10d });
            gridStyle.Setters.Add(new Setter
            {
                Property = Grid.ColumnDefinitionsProperty,
                Value = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            });
            gridStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 22d });
            gridStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            gridStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });

            Resources.Add("PaymentMethodGridStyle", gridStyle);
            Resources.Add(templates);

            var card = new Border { StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = new CornerRadius(10) } };
            card.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BackgroundColor", source: Styles.PaymentMethodTile));
            card.SetBinding(Border.StrokeProperty, new Binding("BorderColor", source: Styles.PaymentMethodTile));
            card.StrokeThickness = 1;

            var selectedTrigger = new DataTrigger(typeof(Border))
            {
                Binding = new Binding("PaymentMethodDesignModel.IsSelected", source: this),
                Value = true
            };
            selectedTrigger.Setters.Add(new Setter { Property = VisualElement.ShadowProperty, Value = Styles.PaymentMethodTile.Shadow });
            card.Triggers.Add(selectedTrigger);

            var grid = new Grid
            {
                ColumnSpacing = 10,
                Padding = new Thickness(24, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SelectCommand", source: this));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("PaymentMethodDesignModel.PaymentMethod", source: this));
            grid.GestureRecognizers.Add(tap);

            var paymentMethodView = new TemplatedControl();
            Grid.SetColumn(paymentMethodView, 0);
            paymentMethodView.SetBinding(TemplatedControl.ItemProperty, new Binding("PaymentMethodDesignModel.PaymentMethod", source: this));
            paymentMethodView.ItemTemplate = templateSelector;
            grid.Children.Add(paymentMethodView);

            var selectionIndicator = new Buttons.RadioButton();
            Grid.SetColumn(selectionIndicator, 1);
            selectionIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("TileType", converter: new IsEqualConverter(), converterParameter: PaymentMethodTileType.Select, source: this));
            selectionIndicator.HeightRequest = 18;
            selectionIndicator.VerticalOptions = LayoutOptions.Center;
            selectionIndicator.InputTransparent = true;
            selectionIndicator.SetBinding(Buttons.RadioButton.IsSelectedProperty, new Binding("PaymentMethodDesignModel.IsSelected", source: this));
            grid.Children.Add(selectionIndicator);

            DeletePaymentMethodButton = new CircleIconButton();
            if (DeletePaymentMethodButton.StyleId == null)
            {
                DeletePaymentMethodButton.StyleId = "DeletePaymentMethodButton";
            }
            Grid.SetColumn(DeletePaymentMethodButton, 1);
            DeletePaymentMethodButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("TileType", converter: new IsEqualConverter(), converterParameter: PaymentMethodTileType.Remove, source: this));
            DeletePaymentMethodButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            DeletePaymentMethodButton.SetValue(CircleIconButton.ButtonHeightProperty, 28d);
            DeletePaymentMethodButton.SetValue(CircleIconButton.IconTypeProperty, CircleIconButtonType.Bin);
            DeletePaymentMethodButton.SetBinding(CircleIconButton.CommandProperty, new Binding("DeleteCommand", source: this));
            DeletePaymentMethodButton.SetBinding(CircleIconButton.CommandParameterProperty, new Binding("PaymentMethodDesignModel.PaymentMethod", source: this));
            grid.Children.Add(DeletePaymentMethodButton);

            card.Content = grid;
            Content = card;
        }
    }
}

using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.OrderingModule.Selectors;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components
{
    public partial class PaymentMethodTile : ContentView
    {
        /// <summary>
        /// Holds this instance under its own StyleId so the view has a stable name.
        /// </summary>
        private PaymentMethodTile PaymentMethodTileHost;
        private CircleIconButton DeletePaymentMethodButton;

        public PaymentMethodTile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the card in code; resources are registered before Content is set.
        /// </summary>
        private void InitializeComponent()
        {
            PaymentMethodTileHost = this;
            if (StyleId == null)
            {
                StyleId = "PaymentMethodTileHost";
            }

            var templates = new ResourceDictionary();

            var creditCardLoader = new CreditCardTemplateLoader { root = this };
            var creditCardTemplate = new DataTemplate(creditCardLoader.LoadDataTemplate);
            creditCardLoader.parentValues = new object[] { creditCardTemplate, templates, this };
            templates.Add("CreditCardTemplate", creditCardTemplate);

            var temporaryCardLoader = new TemporaryCardTemplateLoader { root = this };
            var temporaryCardTemplate = new DataTemplate(temporaryCardLoader.LoadDataTemplate);
            temporaryCardLoader.parentValues = new object[] { temporaryCardTemplate, templates, this };
            templates.Add("TemporaryCardTemplate", temporaryCardTemplate);

            var platformPayLoader = new PlatformPayTemplateLoader { root = this };
            var platformPayTemplate = new DataTemplate(platformPayLoader.LoadDataTemplate);
            platformPayLoader.parentValues = new object[] { platformPayTemplate, templates, this };
            templates.Add("PlatformPayTemplate", platformPayTemplate);

            var accountChargeLoader = new AccountChargeTemplateLoader { root = this };
            var accountChargeTemplate = new DataTemplate(accountChargeLoader.LoadDataTemplate);
            accountChargeLoader.parentValues = new object[] { accountChargeTemplate, templates, this };
            templates.Add("AccountChargeTemplate", accountChargeTemplate);

            var payPalLoader = new PayPalTemplateLoader { root = this };
            var payPalTemplate = new DataTemplate(payPalLoader.LoadDataTemplate);
            payPalLoader.parentValues = new object[] { payPalTemplate, templates, this };
            templates.Add("PayPalTemplate", payPalTemplate);

            var bankTransferLoader = new BankTransferTemplateLoader { root = this };
            var bankTransferTemplate = new DataTemplate(bankTransferLoader.LoadDataTemplate);
            bankTransferLoader.parentValues = new object[] { bankTransferTemplate, templates, this };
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

            var card = new PancakeView { CornerRadius = new CornerRadius(10) };
            card.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BackgroundColor", source: Styles.PaymentMethodTile));

            var selectedTrigger = new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("PaymentMethodDesignModel.IsSelected", source: this),
                Value = "True"
            };
            selectedTrigger.Setters.Add(new Setter
            {
                Property = PancakeView.ShadowProperty,
                Value = new Binding("Shadow", source: Styles.PaymentMethodTile)
            });
            var selectedBorder = new Border { Thickness = 1 };
            selectedBorder.SetBinding(Border.ColorProperty, new Binding("BorderColor", source: Styles.PaymentMethodTile));
            selectedTrigger.Setters.Add(new Setter { Property = PancakeView.BorderProperty, Value = selectedBorder });
            card.Triggers.Add(selectedTrigger);

            var unselectedTrigger = new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("PaymentMethodDesignModel.IsSelected", source: this),
                Value = "False"
            };
            unselectedTrigger.Setters.Add(new Setter { Property = PancakeView.ShadowProperty, Value = null });
            var unselectedBorder = new Border();
            unselectedBorder.SetBinding(Border.DashPatternProperty, new Binding("BorderDashPattern", source: this));
            unselectedBorder.Thickness = 1;
            unselectedBorder.SetBinding(Border.ColorProperty, new Binding("BorderColor", source: Styles.PaymentMethodTile));
            unselectedTrigger.Setters.Add(new Setter { Property = PancakeView.BorderProperty, Value = unselectedBorder });
            card.Triggers.Add(unselectedTrigger);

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
            selectionIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("TileType", converter: new EqualConverter(), converterParameter: PaymentMethodTileType.Selectable, source: this));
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
            DeletePaymentMethodButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("TileType", converter: new EqualConverter(), converterParameter: PaymentMethodTileType.Editable, source: this));
            DeletePaymentMethodButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            DeletePaymentMethodButton.SetValue(CircleIconButton.ButtonHeightProperty, 28d);
            DeletePaymentMethodButton.SetValue(CircleIconButton.IconTypeProperty, CircleIconButtonType.Delete);
            DeletePaymentMethodButton.SetBinding(CircleIconButton.CommandProperty, new Binding("DeleteCommand", source: this));
            DeletePaymentMethodButton.SetBinding(CircleIconButton.CommandParameterProperty, new Binding("PaymentMethodDesignModel.PaymentMethod", source: this));
            grid.Children.Add(DeletePaymentMethodButton);

            card.Content = grid;
            Content = card;
        }
    }
}

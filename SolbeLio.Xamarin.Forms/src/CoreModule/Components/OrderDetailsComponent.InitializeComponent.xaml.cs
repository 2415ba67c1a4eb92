/*
 * Builds the order details card in code, with styles and colors bound to one shared style source.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Components
{
	using global::Xamarin.CommunityToolkit.Converters;
	using global::Xamarin.CommunityToolkit.Helpers;
	using global::Xamarin.Forms;
	using global::Xamarin.Forms.Internals;
	using global::SolbeLio.CoreModule.Resources;
	using Toolbox = global::SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

	public partial class OrderDetailsComponent : global::Xamarin.Forms.ContentView
	{
		/// <summary>
		/// The total shows the error color when PointsLabel text is empty and IsPastOrder is false.
		/// </summary>
		private void InitializeComponent()
		{
			BindingBase StyleBinding(string path) => new Binding(path, source: Toolbox.Styles.OrderDetailsComponent);

			void ApplyTextStyle(Label label, string stylePath, string colorPath)
			{
				label.SetBinding(VisualElement.StyleProperty, StyleBinding(stylePath));
				label.SetBinding(Label.TextColorProperty, StyleBinding(colorPath));
			}

			ColumnDefinitionCollection StarAutoColumns() => new ColumnDefinitionCollection
			{
				new ColumnDefinition { Width = GridLength.Star },
				new ColumnDefinition { Width = GridLength.Auto },
			};

			var resources = new ResourceDictionary();
			var discountDataTemplate = new DataTemplate();
			var menuFlowActivationDataTemplate = new DataTemplate();
			var productDataTemplate = new DataTemplate();
			var surchargeDataTemplate = new DataTemplate();

			var container = new global::Xamarin.Forms.PancakeView.PancakeView();
			var rootStackLayout = new StackLayout();
			var menuFlowActivationsStackLayout = new StackLayout();
			var discountTotalStackLayout = new StackLayout();
			var surchargesStackLayout = new StackLayout();
			var subtotalAndTaxContainer = new Grid();
			var totalToPayContainer = new Grid();
			var paidWithContainer = new Grid();
			var paidWithValueStackLayout = new StackLayout();

			ProductsStackLayout = new StackLayout();
			DiscountSection = new StackLayout();
			DiscountDollarsContainer = new Grid();
			DiscountDollarsLabel = new Label();
			SubtotalAndTaxLabel = new Label();
			TipContainer = new Grid();
			TipLabel = new Label();
			PointsRedeemedContainer = new Grid();
			PointsLabel = new Label();
			TotalToPayLabel = new Label();
			PaidWithSection = new StackLayout();
			PaidWithImage = new Image();
			PaidWithLabel = new Label();

			var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, nameScope);

			void RegisterName(string name, Element element)
			{
				nameScope.RegisterName(name, element);
				if (element.StyleId == null)
				{
					element.StyleId = name;
				}
			}

			RegisterName("OrderDetailsComponentHost", this);
			RegisterName("ProductsStackLayout", ProductsStackLayout);
			RegisterName("DiscountSection", DiscountSection);
			RegisterName("DiscountDollarsContainer", DiscountDollarsContainer);
			RegisterName("DiscountDollarsLabel", DiscountDollarsLabel);
			RegisterName("SubtotalAndTaxLabel", SubtotalAndTaxLabel);
			RegisterName("TipContainer", TipContainer);
			RegisterName("TipLabel", TipLabel);
			RegisterName("PointsRedeemedContainer", PointsRedeemedContainer);
			RegisterName("PointsLabel", PointsLabel);
			RegisterName("TotalToPayLabel", TotalToPayLabel);
			RegisterName("PaidWithSection", PaidWithSection);
			RegisterName("PaidWithImage", PaidWithImage);
			RegisterName("PaidWithLabel", PaidWithLabel);

			OrderDetailsComponentHost = this;

			Resources = resources;
			((IDataTemplate)discountDataTemplate).LoadTemplate = new lb
			{
				parentValues = new object[] { discountDataTemplate, resources, this },
				root = this,
			}.LoadDataTemplate;
			resources.Add("DiscountDataTemplate", discountDataTemplate);
			resources.Add("Spacing4Value", 4d);

			container.Padding = new Thickness(24d);
			container.SetBinding(VisualElement.BackgroundColorProperty, StyleBinding("BackgroundColor"));
			container.CornerRadius = new CornerRadius(12d);
			container.SetBinding(global::Xamarin.Forms.PancakeView.PancakeView.ShadowProperty, StyleBinding("Shadow"));

			rootStackLayout.Spacing = 16d;

			var titleLabel = new Label();
			ApplyTextStyle(titleLabel, "TitleTextStyle", "TitleTextColor");
			titleLabel.Text = TextResources.CheckoutPopupOrderDetailsTitleLabelText;
			rootStackLayout.Children.Add(titleLabel);

			menuFlowActivationsStackLayout.Spacing = 10d;
			menuFlowActivationsStackLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("OnlineOrder.MenuFlowActivations", converter: new ListIsNotNullOrEmptyConverter(), source: this));
			menuFlowActivationsStackLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("OnlineOrder.MenuFlowActivations", source: this));
			((IDataTemplate)menuFlowActivationDataTemplate).LoadTemplate = new lc
			{
				parentValues = new object[] { menuFlowActivationDataTemplate, menuFlowActivationsStackLayout, rootStackLayout, container, this },
				root = this,
			}.LoadDataTemplate;
			BindableLayout.SetItemTemplate(menuFlowActivationsStackLayout, menuFlowActivationDataTemplate);
			rootStackLayout.Children.Add(menuFlowActivationsStackLayout);

			ProductsStackLayout.Spacing = 10d;
			ProductsStackLayout.IsVisible = false;
			((IDataTemplate)productDataTemplate).LoadTemplate = new ld
			{
				parentValues = new object[] { productDataTemplate, ProductsStackLayout, rootStackLayout, container, this },
				root = this,
			}.LoadDataTemplate;
			BindableLayout.SetItemTemplate(ProductsStackLayout, productDataTemplate);
			rootStackLayout.Children.Add(ProductsStackLayout);

			var productsSeparator = new BoxView { HeightRequest = 1d };
			productsSeparator.SetBinding(BoxView.ColorProperty, StyleBinding("BorderColor"));
			rootStackLayout.Children.Add(productsSeparator);

			discountTotalStackLayout.Spacing = (double)resources["Spacing4Value"];

			DiscountSection.IsVisible = false;
			BindableLayout.SetItemTemplate(DiscountSection, (DataTemplate)resources["DiscountDataTemplate"]);
			discountTotalStackLayout.Children.Add(DiscountSection);

			DiscountDollarsContainer.IsVisible = false;
			DiscountDollarsContainer.ColumnDefinitions = StarAutoColumns();
			var discountDollarsTitleLabel = new Label();
			Grid.SetColumn(discountDollarsTitleLabel, 0);
			ApplyTextStyle(discountDollarsTitleLabel, "DiscountTextStyle", "DiscountTextColor");
			discountDollarsTitleLabel.Text = TextResources.CheckoutPopupDiscountDollarsText;
			DiscountDollarsContainer.Children.Add(discountDollarsTitleLabel);
			Grid.SetColumn(DiscountDollarsLabel, 1);
			ApplyTextStyle(DiscountDollarsLabel, "DiscountTextStyle", "DiscountTextColor");
			DiscountDollarsContainer.Children.Add(DiscountDollarsLabel);
			discountTotalStackLayout.Children.Add(DiscountDollarsContainer);

			subtotalAndTaxContainer.ColumnSpacing = 10d;
			subtotalAndTaxContainer.ColumnDefinitions = StarAutoColumns();
			var subtotalAndTaxTitleLabel = new Label();
			Grid.SetColumn(subtotalAndTaxTitleLabel, 0);
			ApplyTextStyle(subtotalAndTaxTitleLabel, "SubtotalTextStyle", "SubtotalTextColor");
			subtotalAndTaxTitleLabel.Text = TextResources.CheckoutPopupOrderDetailsSubtotalAndTaxText;
			subtotalAndTaxContainer.Children.Add(subtotalAndTaxTitleLabel);
			Grid.SetColumn(SubtotalAndTaxLabel, 1);
			ApplyTextStyle(SubtotalAndTaxLabel, "SubtotalTextStyle", "SubtotalTextColor");
			subtotalAndTaxContainer.Children.Add(SubtotalAndTaxLabel);
			discountTotalStackLayout.Children.Add(subtotalAndTaxContainer);

			TipContainer.ColumnSpacing = 10d;
			TipContainer.IsVisible = false;
			TipContainer.ColumnDefinitions = StarAutoColumns();
			var tipTitleLabel = new Label();
			Grid.SetColumn(tipTitleLabel, 0);
			ApplyTextStyle(tipTitleLabel, "TipTextStyle", "TipTextColor");
			tipTitleLabel.Text = TextResources.CheckoutPopupOrderDetailsTipText;
			TipContainer.Children.Add(tipTitleLabel);
			Grid.SetColumn(TipLabel, 1);
			ApplyTextStyle(TipLabel, "TipTextStyle", "TipTextColor");
			TipContainer.Children.Add(TipLabel);
			discountTotalStackLayout.Children.Add(TipContainer);

			surchargesStackLayout.Spacing = (double)resources["Spacing4Value"];
			surchargesStackLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("OnlineOrder.Surcharges", converter: new IsNotNullOrEmptyConverter(), source: this));
			surchargesStackLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("OnlineOrder.Surcharges", source: this));
			((IDataTemplate)surchargeDataTemplate).LoadTemplate = new le
			{
				parentValues = new object[] { surchargeDataTemplate, surchargesStackLayout, discountTotalStackLayout, rootStackLayout, container, this },
				root = this,
			}.LoadDataTemplate;
			BindableLayout.SetItemTemplate(surchargesStackLayout, surchargeDataTemplate);
			discountTotalStackLayout.Children.Add(surchargesStackLayout);

			PointsRedeemedContainer.ColumnSpacing = 10d;
			PointsRedeemedContainer.IsVisible = false;
			PointsRedeemedContainer.ColumnDefinitions = StarAutoColumns();
			var pointsRedeemedTitleLabel = new Label();
			Grid.SetColumn(pointsRedeemedTitleLabel, 0);
			ApplyTextStyle(pointsRedeemedTitleLabel, "PointsRedeemedTextStyle", "PointsRedeemedTextColor");
			pointsRedeemedTitleLabel.Text = TextResources.CheckoutPopupOrderDetailsPointsRedeemedText;
			PointsRedeemedContainer.Children.Add(pointsRedeemedTitleLabel);
			Grid.SetColumn(PointsLabel, 1);
			ApplyTextStyle(PointsLabel, "PointsRedeemedTextStyle", "PointsRedeemedTextColor");
			PointsRedeemedContainer.Children.Add(PointsLabel);
			discountTotalStackLayout.Children.Add(PointsRedeemedContainer);

			rootStackLayout.Children.Add(discountTotalStackLayout);

			var totalsSeparator = new BoxView { HeightRequest = 1d };
			totalsSeparator.SetBinding(BoxView.ColorProperty, StyleBinding("BorderColor"));
			rootStackLayout.Children.Add(totalsSeparator);

			totalToPayContainer.ColumnSpacing = 10d;
			totalToPayContainer.ColumnDefinitions = StarAutoColumns();
			var totalTitleLabel = new Label();
			Grid.SetColumn(totalTitleLabel, 0);
			ApplyTextStyle(totalTitleLabel, "TotalTextStyle", "TotalTextColor");
			totalTitleLabel.Text = TextResources.CheckoutPopupOrderDetailsTotalText;
			totalToPayContainer.Children.Add(totalTitleLabel);
			Grid.SetColumn(TotalToPayLabel, 1);
			ApplyTextStyle(TotalToPayLabel, "TotalToPayTextStyle", "TotalToPayTextColor");
			var totalToPayErrorTrigger = new DataTrigger(typeof(Label))
			{
				Value = "True",
				Binding = new MultiBinding
				{
					Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
					Bindings =
					{
						new Binding("Text", converter: new IsNullOrEmptyConverter(), source: PointsLabel),
						new Binding("IsPastOrder", converter: new InvertedBoolConverter(), source: this),
					},
				},
			};
			totalToPayErrorTrigger.Setters.Add(new Setter
			{
				Property = Label.TextColorProperty,
				Value = StyleBinding("TotalToPayErrorTextColor"),
			});
			TotalToPayLabel.Triggers.Add(totalToPayErrorTrigger);
			totalToPayContainer.Children.Add(TotalToPayLabel);
			rootStackLayout.Children.Add(totalToPayContainer);

			PaidWithSection.Spacing = 16d;
			var paidWithSeparator = new BoxView { HeightRequest = 1d };
			paidWithSeparator.SetBinding(BoxView.ColorProperty, StyleBinding("BorderColor"));
			PaidWithSection.Children.Add(paidWithSeparator);

			paidWithContainer.ColumnSpacing = 10d;
			paidWithContainer.ColumnDefinitions = StarAutoColumns();
			var paidWithTitleLabel = new Label();
			Grid.SetColumn(paidWithTitleLabel, 0);
			paidWithTitleLabel.SetBinding(VisualElement.StyleProperty, StyleBinding("PaidWithTextStyle"));
			paidWithTitleLabel.VerticalOptions = LayoutOptions.Center;
			paidWithTitleLabel.SetBinding(Label.TextColorProperty, StyleBinding("PaidWithTextColor"));
			paidWithTitleLabel.Text = TextResources.OrderDetailsComponentPaidWithText;
			paidWithContainer.Children.Add(paidWithTitleLabel);

			Grid.SetColumn(paidWithValueStackLayout, 1);
			paidWithValueStackLayout.Spacing = 13d;
			paidWithValueStackLayout.HorizontalOptions = LayoutOptions.End;
			paidWithValueStackLayout.Orientation = StackOrientation.Horizontal;
			PaidWithImage.WidthRequest = 30d;
			PaidWithImage.HeightRequest = 25d;
			paidWithValueStackLayout.Children.Add(PaidWithImage);
			PaidWithLabel.SetBinding(VisualElement.StyleProperty, StyleBinding("PaidWithTextStyle"));
			PaidWithLabel.VerticalOptions = LayoutOptions.Center;
			PaidWithLabel.VerticalTextAlignment = TextAlignment.Center;
			PaidWithLabel.SetBinding(Label.TextColorProperty, StyleBinding("PaidWithTextColor"));
			paidWithValueStackLayout.Children.Add(PaidWithLabel);
			paidWithContainer.Children.Add(paidWithValueStackLayout);

			PaidWithSection.Children.Add(paidWithContainer);
			rootStackLayout.Children.Add(PaidWithSection);

			container.Content = rootStackLayout;
			Content = container;
		}
	}
}

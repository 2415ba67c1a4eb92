/*
 * Builds the product customisation view in code as a grid of rows for sizing options, sections,
 * extras, special instructions and dietary information, each bound to properties of this view. The
 * sizing layout's spacing follows whether extras show, and it is set on load and again when the
 * product's Extras property changes.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using BusinessLogic.Core.Models.Product;
using CommunityToolkit.Maui.Converters;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductCustomisationContainer
{
    public ProductCustomisationContainer()
    {
        InitializeComponent();
        // Subscribing after InitializeComponent matters, because InitializeComponent is what
        // assigns the host field.
        ProductCustomisationContainerHost.Loaded += OnLoaded;
    }
    
    #region Private Members

    /// <summary>
    /// This view itself, the layout around the sizing options (whose spacing and padding follow
    /// whether extras show) and the extras container; InitializeComponent assigns them.
    /// </summary>
    private ProductCustomisationContainer ProductCustomisationContainerHost;
    private VerticalStackLayout ProductSelectedSizingOption;
    private ProductExtrasExpanderContainer ProductExtras;

    /// <summary>
    /// Row 0 is a one-unit spacer, and the final star row lets the dietary block sit at the bottom.
    /// </summary>
    private void InitializeComponent()
    {
        ProductCustomisationContainerHost = this;

        var layoutGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(new GridLength(1)),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star)
            }
        };

        var sizingOptionsContainer = new ProductSizingOptionsContainer();
        ProductSelectedSizingOption = new VerticalStackLayout { Children = { sizingOptionsContainer } };
        Grid.SetRow(ProductSelectedSizingOption, 1);
        sizingOptionsContainer.SetBinding(ProductSizingOptionsContainer.SelectedSizingOptionProperty, new Binding("Product.SelectedSizingOption", source: this));
        sizingOptionsContainer.SetBinding(ProductSizingOptionsContainer.SizingOptionsProperty, new Binding("Product.SolbeLioSizingOptions", source: this));
        sizingOptionsContainer.SetBinding(ProductSizingOptionsContainer.CommandProperty, new Binding("SelectSizingCommand", source: this));
        sizingOptionsContainer.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
        {
            Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
            Bindings =
            {
                new Binding("Product.HasSizingOptions", source: this),
                new Binding("Product.SolbeLioSizingOptions", converter: new TaskIsListNotNullOrEmptyConverter(), source: this),
                new Binding("ShowSizingOptions", source: this)
            }
        });
        layoutGrid.Children.Add(ProductSelectedSizingOption);

        var sectionsLayout = new VerticalStackLayout();
        Grid.SetRow(sectionsLayout, 2);
        sectionsLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Product.Sections", converter: new TaskIsListNotNullOrEmptyConverter(), source: this));
        sectionsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Product.Sections", source: this));
        BindableLayout.SetItemTemplate(sectionsLayout, new DataTemplate(LoadDataTemplate));
        layoutGrid.Children.Add(sectionsLayout);

        var extrasContainer = new ProductExtrasExpanderContainer();
        ProductExtras = extrasContainer;
        Grid.SetRow(extrasContainer, 3);
        extrasContainer.SetBinding(VisualElement.IsVisibleProperty, new Binding("Product.Extras", converter: new IsNotNullConverter(), source: this));
        extrasContainer.SetBinding(ProductExtrasExpanderContainer.ExtrasProperty, new Binding("Product.Extras", source: this));
        extrasContainer.SetBinding(ProductExtrasExpanderContainer.ClearExtrasCommandProperty, new Binding("ClearExtrasCommand", source: this));
        extrasContainer.SetBinding(ProductExtrasExpanderContainer.DecreaseIngredientQuantityCommandProperty, new Binding("DecreaseIngredientQuantityCommand", source: this));
        extrasContainer.SetBinding(ProductExtrasExpanderContainer.IncreaseIngredientQuantityCommandProperty, new Binding("IncreaseIngredientQuantityCommand", source: this));
        layoutGrid.Children.Add(extrasContainer);

        var specialInstructions = new SpecialInstructionsComponent();
        Grid.SetRow(specialInstructions, 4);
        specialInstructions.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSpecialInstructionsVisible", source: this));
        specialInstructions.Margin = new Thickness(20, 0);
        specialInstructions.SetBinding(SpecialInstructionsComponent.SpecialInstructionsProperty, new Binding("Product.SpecialInstructions", source: this));
        specialInstructions.SetBinding(SpecialInstructionsComponent.AddSpecialInstructionsCommandProperty, new Binding("AddSpecialInstructionsCommand", source: this));
        layoutGrid.Children.Add(specialInstructions);

        var dietaryLayout = new VerticalStackLayout
        {
            Margin = new Thickness(20, 0, 20, 16),
            VerticalOptions = LayoutOptions.End
        };
        Grid.SetRow(dietaryLayout, 5);
        dietaryLayout.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
        {
            Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.Any },
            Bindings =
            {
                new Binding("ShouldShowAverageDailyIntake", source: this),
                new Binding("DietaryTags", converter: new TaskIsListNotNullOrEmptyConverter(), source: this)
            }
        });

        var dietaryTagsDescription = new Label();
        dietaryTagsDescription.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShouldShowAverageDailyIntake", source: this));
        dietaryTagsDescription.Style = Styles.TinyLabel;
        dietaryTagsDescription.Margin = new Thickness(0, 20, 0, 16);
        dietaryTagsDescription.TextColor = SolbeLio.Maui.CoreModule.Toolbox.Colors.TextMedium;
        dietaryTagsDescription.Text = TextResources.ProductPopupDietaryTagsDescriptionText;
        dietaryLayout.Children.Add(dietaryTagsDescription);

        var dietaryTagsList = new DietaryTagsListComponent();
        dietaryTagsList.SetBinding(VisualElement.IsVisibleProperty, new Binding("DietaryTags", converter: new TaskIsListNotNullOrEmptyConverter(), source: this));
        dietaryTagsList.Margin = new Thickness(0, 8, 0, 0);
        dietaryTagsList.VerticalOptions = LayoutOptions.End;
        dietaryTagsList.SetBinding(DietaryTagsListComponent.DietaryTagsProperty, new Binding("DietaryTags", source: this));
        dietaryLayout.Children.Add(dietaryTagsList);

        layoutGrid.Children.Add(dietaryLayout);

        Content = layoutGrid;
    }
    
    private void OnLoaded(object sender, EventArgs e)
    {
        // Extras visible gives spacing 0; hidden gives 20.
        ProductSelectedSizingOption.Spacing = ProductExtras.IsVisible ? 0 : 20;
        ProductSelectedSizingOption.Padding = new Thickness(20, 0, 20, 16);
    }

    private void OnProductChanged(SolbeLioProduct? oldProduct, SolbeLioProduct? newProduct)
    {
        // Detaching the old product stops its changes from resizing the layout once it is no
        // longer shown.
        if (oldProduct is not null)
            oldProduct.PropertyChanged -= OnProductPropertyChanged;

        if (newProduct is not null)
            newProduct.PropertyChanged += OnProductPropertyChanged;
    }

    private void OnProductPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only an Extras change affects this layout, so every other property is ignored.
        if (e.PropertyName != nameof(Product.Extras))
            return;

        ProductSelectedSizingOption.Spacing = ProductExtras.IsVisible ? 0 : 20;
        ProductSelectedSizingOption.Padding = new Thickness(20, 0, 20, 16);
    }

    #endregion
}

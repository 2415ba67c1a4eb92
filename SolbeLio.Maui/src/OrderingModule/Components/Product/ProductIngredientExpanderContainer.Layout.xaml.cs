/*
 * Builds the ingredient expander in code: six data templates go into Resources and a section
 * template selector, and a header with title, description and change, clear and counter actions
 * sits above a lazily templated expander body. Bindings use this view as their source, and tapping
 * the layout sends ProductSection to SectionTappedCommand.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;
using Syncfusion.Maui.Expander;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.OrderingModule.Selectors; 
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

/// <summary>
/// View containing expander with templates for ingredients selection
/// </summary>
public partial class ProductIngredientExpanderContainer : ContentView, IDisposable
{    
    #region Fields

    /// <summary>
    /// Input-transparent, so taps reach the section tap gesture.
    /// </summary>
    private LinkButton ChangeButton;
    private LinkButton ClearButton;
    /// <summary>
    /// Starts hidden at opacity zero and shows the selected and max counts as "selected/max".
    /// </summary>
    private StyledFormattableLabel CounterLabel;
    /// <summary>
    /// Visible only while its own Opacity is null or above zero.
    /// </summary>
    private Label DescriptionLabel;
    private SfExpander ExpanderView;
    /// <summary>
    /// Starts at opacity zero.
    /// </summary>
    private Grid ExpanderContent;
    private TemplatedControl ExpanderTemplatedControl;

    #endregion

    #region Private Methods

    /// <summary>
    /// Builds the container layout, its templates and the template selector
    /// </summary>
    [MemberNotNull(nameof(ChangeButton), nameof(ClearButton), nameof(CounterLabel), nameof(DescriptionLabel),
        nameof(ExpanderView), nameof(ExpanderContent), nameof(ExpanderTemplatedControl))]
    private void InitializeComponent()
    {
        var containerStyle = Styles.ProductIngredientExpanderContainer;

        Resources.Add(new ResourceDictionary { { "ZeroValue", 0 } });

        var narrowTilesWithPicMultipleRowsTemplate = new DataTemplate(LoadNarrowTilesWithPicMultipleRowsTemplate);
        Resources.Add("NarrowTilesWithPicMultipleRowsTemplate", narrowTilesWithPicMultipleRowsTemplate);
        var narrowTilesWithPicSingleRowTemplate = new DataTemplate(LoadNarrowTilesWithPicSingleRowTemplate);
        Resources.Add("NarrowTilesWithPicSingleRowTemplate", narrowTilesWithPicSingleRowTemplate);
        var tagsSingleRowTemplate = new DataTemplate(LoadTagsSingleRowTemplate);
        Resources.Add("TagsSingleRowTemplate", tagsSingleRowTemplate);
        var tagsMultipleRowsTemplate = new DataTemplate(LoadTagsMultipleRowsTemplate);
        Resources.Add("TagsMultipleRowsTemplate", tagsMultipleRowsTemplate);
        var selectableButtonsListTemplate = new DataTemplate(LoadSelectableButtonsListTemplate);
        Resources.Add("SelectableButtonsListTemplate", selectableButtonsListTemplate);
        var listNoPicTemplate = new DataTemplate(LoadListNoPicTemplate);
        Resources.Add("ListNoPicTemplate", listNoPicTemplate);

        var productSectionTemplateSelector = new ProductSectionTemplateSelector
        {
            ListNoPicTemplate = listNoPicTemplate,
            NarrowTilesWithPicMultipleRowsTemplate = narrowTilesWithPicMultipleRowsTemplate,
            NarrowTilesWithPicSingleRowTemplate = narrowTilesWithPicSingleRowTemplate,
            SelectableButtonsListTemplate = selectableButtonsListTemplate,
            TagsMultipleRowsTemplate = tagsMultipleRowsTemplate,
            TagsSingleRowTemplate = tagsSingleRowTemplate
        };
        Resources.Add("ProductSectionTemplateSelector", productSectionTemplateSelector);

        var rootLayout = new VerticalStackLayout
        {
            Padding = new Thickness(0, 24, 0, 0)
        };

        var sectionTapGesture = new TapGestureRecognizer();
        sectionTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(SectionTappedCommand), source: this));
        sectionTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(ProductSection), source: this));
        rootLayout.GestureRecognizers.Add(sectionTapGesture);

        var headerGrid = new Grid
        {
            ColumnSpacing = 8,
            Padding = new Thickness(20, 0),
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            },
            RowDefinitions =
            {
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Star)
            }
        };

        var actionsLayout = new HorizontalStackLayout();
        Grid.SetRow(actionsLayout, 0);
        Grid.SetColumn(actionsLayout, 1);

        ChangeButton = new LinkButton
        {
            Padding = new Thickness(5, 5),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
            InputTransparent = true,
            Text = TextResources.ProductIngredientExpanderContainerChangeLabelText
        };
        actionsLayout.Children.Add(ChangeButton);

        ClearButton = new LinkButton
        {
            IsVisible = false,
            Padding = new Thickness(5, 5),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
            Text = TextResources.ProductIngredientExpanderContainerClearLabelText
        };
        ClearButton.SetBinding(LinkButton.CommandProperty, new Binding(nameof(ClearSectionsCommand), source: this));
        ClearButton.SetBinding(LinkButton.CommandParameterProperty, new Binding(nameof(ProductSection), source: this));
        actionsLayout.Children.Add(ClearButton);

        CounterLabel = new StyledFormattableLabel
        {
            IsVisible = false,
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
            Opacity = 0
        };
        CounterLabel.SetBinding(VisualElement.StyleProperty, new Binding("CounterTextStyle", source: containerStyle));
        CounterLabel.SetBinding(Label.TextColorProperty, new Binding("CounterTextColor", source: containerStyle));

        var selectedCountSpan = new Span();
        selectedCountSpan.SetBinding(Span.TextProperty, new Binding(nameof(SelectedCount), source: this));
        var maxCountSpan = new Span();
        maxCountSpan.SetBinding(Span.TextProperty, new Binding(nameof(MaxCount), source: this));

        var counterText = new FormattedString();
        counterText.Spans.Add(selectedCountSpan);
        counterText.Spans.Add(new Span { Text = "/" });
        counterText.Spans.Add(maxCountSpan);
        CounterLabel.FormattedText = counterText;
        actionsLayout.Children.Add(CounterLabel);

        headerGrid.Children.Add(actionsLayout);

        var titleLabel = new Label
        {
            VerticalTextAlignment = TextAlignment.Center
        };
        Grid.SetRow(titleLabel, 0);
        Grid.SetColumn(titleLabel, 0);
        titleLabel.SetBinding(VisualElement.StyleProperty, new Binding("TitleTextStyle", source: containerStyle));
        titleLabel.SetBinding(Label.TextColorProperty, new Binding("TitleTextColor", source: containerStyle));
        titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        headerGrid.Children.Add(titleLabel);

        DescriptionLabel = new Label
        {
            Margin = new Thickness(0, 5, 0, 0),
            LineBreakMode = LineBreakMode.TailTruncation,
            MaxLines = 1
        };
        Grid.SetRow(DescriptionLabel, 1);
        Grid.SetColumn(DescriptionLabel, 0);
        Grid.SetColumnSpan(DescriptionLabel, 2);
        DescriptionLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(Opacity),
            converter: new IsNullOrGreaterThanConverter { CompareValue = 0 },
            source: RelativeBindingSource.Self));
        DescriptionLabel.SetBinding(VisualElement.StyleProperty, new Binding("DescriptionTextStyle", source: containerStyle));
        DescriptionLabel.SetBinding(Label.TextColorProperty, new Binding("DescriptionTextColor", source: containerStyle));
        headerGrid.Children.Add(DescriptionLabel);

        rootLayout.Children.Add(headerGrid);

        ExpanderTemplatedControl = new TemplatedControl
        {
            IsLazy = true
        };
        ExpanderTemplatedControl.SetBinding(TemplatedControl.ItemProperty, new Binding(nameof(ProductSection), source: this));
        ExpanderTemplatedControl.SetValue(TemplatedControl.ItemTemplateProperty, productSectionTemplateSelector);

        ExpanderContent = new Grid
        {
            Padding = new Thickness(0, 9, 0, 0),
            Opacity = 0
        };
        ExpanderContent.Children.Add(ExpanderTemplatedControl);

        ExpanderView = new SfExpander
        {
            Margin = new Thickness(0, 24, 0, 0),
            Content = ExpanderContent
        };
        rootLayout.Children.Add(ExpanderView);

        var separator = new BoxView
        {
            HeightRequest = 1,
            Margin = new Thickness(20, 0, 20, 0)
        };
        separator.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BorderColor", source: containerStyle));
        rootLayout.Children.Add(separator);

        Content = rootLayout;
    }

    #endregion
}

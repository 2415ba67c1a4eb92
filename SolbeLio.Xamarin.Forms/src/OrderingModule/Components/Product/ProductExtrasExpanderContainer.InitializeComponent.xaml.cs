/*
 * Builds this view's element tree in code unless a runtime XAML source is available.
 */
using System.Reflection;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product;

public partial class ProductExtrasExpanderContainer : global::Xamarin.Forms.ContentView
{
    /// <summary>
    /// Each template loader receives parentValues only after its DataTemplate exists.
    /// </summary>
    private void InitializeComponent()
    {
        if (global::Xamarin.Forms.Internals.ResourceLoader.IsEnabled &&
            global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery
            {
                AssemblyName = typeof(ProductExtrasExpanderContainer).GetTypeInfo().Assembly.GetName(),
                ResourcePath = "OrderingModule/Components/Product/ProductExtrasExpanderContainer.xaml",
                Instance = this
            }))
        {
            __InitComponentRuntime();
            return;
        }

        if (global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null &&
            global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(GetType()) != null)
        {
            __InitComponentRuntime();
            return;
        }

        var zeroValue = 0;
        var resources = new global::Xamarin.Forms.ResourceDictionary();
        resources.Add("ZeroValue", zeroValue);
        this.Resources.Add(resources);

        var narrowTilesWithPicMultipleRowsLoader = new NarrowTilesWithPicMultipleRowsTemplateLoader { root = this };
        var narrowTilesWithPicMultipleRowsTemplate = new global::Xamarin.Forms.DataTemplate(narrowTilesWithPicMultipleRowsLoader.LoadDataTemplate);
        narrowTilesWithPicMultipleRowsLoader.parentValues = new object[] { narrowTilesWithPicMultipleRowsTemplate, this };
        this.Resources.Add("NarrowTilesWithPicMultipleRowsTemplate", narrowTilesWithPicMultipleRowsTemplate);

        var narrowTilesWithPicSingleRowLoader = new NarrowTilesWithPicSingleRowTemplateLoader { root = this };
        var narrowTilesWithPicSingleRowTemplate = new global::Xamarin.Forms.DataTemplate(narrowTilesWithPicSingleRowLoader.LoadDataTemplate);
        narrowTilesWithPicSingleRowLoader.parentValues = new object[] { narrowTilesWithPicSingleRowTemplate, this };
        this.Resources.Add("NarrowTilesWithPicSingleRowTemplate", narrowTilesWithPicSingleRowTemplate);

        var tagsSingleRowLoader = new TagsSingleRowTemplateLoader { root = this };
        var tagsSingleRowTemplate = new global::Xamarin.Forms.DataTemplate(tagsSingleRowLoader.LoadDataTemplate);
        tagsSingleRowLoader.parentValues = new object[] { tagsSingleRowTemplate, this };
        this.Resources.Add("TagsSingleRowTemplate", tagsSingleRowTemplate);

        var tagsMultipleRowsLoader = new TagsMultipleRowsTemplateLoader { root = this };
        var tagsMultipleRowsTemplate = new global::Xamarin.Forms.DataTemplate(tagsMultipleRowsLoader.LoadDataTemplate);
        tagsMultipleRowsLoader.parentValues = new object[] { tagsMultipleRowsTemplate, this };
        this.Resources.Add("TagsMultipleRowsTemplate", tagsMultipleRowsTemplate);

        var selectableButtonsListLoader = new SelectableButtonsListTemplateLoader { root = this };
        var selectableButtonsListTemplate = new global::Xamarin.Forms.DataTemplate(selectableButtonsListLoader.LoadDataTemplate);
        selectableButtonsListLoader.parentValues = new object[] { selectableButtonsListTemplate, this };
        this.Resources.Add("SelectableButtonsListTemplate", selectableButtonsListTemplate);

        var listNoPicLoader = new ListNoPicTemplateLoader { root = this };
        var listNoPicTemplate = new global::Xamarin.Forms.DataTemplate(listNoPicLoader.LoadDataTemplate);
        listNoPicLoader.parentValues = new object[] { listNoPicTemplate, this };
        this.Resources.Add("ListNoPicTemplate", listNoPicTemplate);

        var productSectionTemplateSelector = new global::SolbeLio.Xamarin.Forms.OrderingModule.Selectors.ProductSectionTemplateSelector();
        productSectionTemplateSelector.ListNoPicTemplate = listNoPicTemplate;
        productSectionTemplateSelector.NarrowTilesWithPicMultipleRowsTemplate = narrowTilesWithPicMultipleRowsTemplate;
        productSectionTemplateSelector.NarrowTilesWithPicSingleRowTemplate = narrowTilesWithPicSingleRowTemplate;
        productSectionTemplateSelector.SelectableButtonsListTemplate = selectableButtonsListTemplate;
        productSectionTemplateSelector.TagsMultipleRowsTemplate = tagsMultipleRowsTemplate;
        productSectionTemplateSelector.TagsSingleRowTemplate = tagsSingleRowTemplate;
        this.Resources.Add("ProductSectionTemplateSelector", productSectionTemplateSelector);

        var stackLayout1 = new global::Xamarin.Forms.StackLayout();
        stackLayout1.SetValue(global::Xamarin.Forms.StackLayout.SpacingProperty, 18d);
        var grid2 = new global::Xamarin.Forms.Grid();
        grid2.SetValue(global::Xamarin.Forms.Grid.RowSpacingProperty, 5d);
        grid2.SetValue(global::Xamarin.Forms.Grid.ColumnSpacingProperty, 8d);
        grid2.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(20, 0));
        grid2.SetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty, new global::Xamarin.Forms.ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*, Auto"));
        grid2.SetValue(global::Xamarin.Forms.Grid.RowDefinitionsProperty, new global::Xamarin.Forms.RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("*, *"));
        var tapGestureRecognizer2 = new global::Xamarin.Forms.TapGestureRecognizer();
        grid2.GestureRecognizers.Add(tapGestureRecognizer2);
        var label5 = new global::Xamarin.Forms.Label();
        label5.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
        label5.SetValue(global::Xamarin.Forms.VisualElement.StyleProperty, global::SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles.SubHeading);
        label5.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0, 0, 0, 8));
        label5.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Colors.TextPrimary);
        label5.SetValue(global::Xamarin.Forms.Label.TextProperty, global::SolbeLio.CoreModule.Resources.TextResources.ProductIngredientExpanderContainerAdditionalSectionText);
        grid2.Children.Add(label5);
        var stackLayout2 = new global::Xamarin.Forms.StackLayout();
        stackLayout2.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
        stackLayout2.SetValue(global::Xamarin.Forms.StackLayout.SpacingProperty, 5d);
        stackLayout2.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
        stackLayout2.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
        var linkButton2 = new global::SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons.LinkButton();
        linkButton2.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(5d, 5d));
        linkButton2.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.End);
        linkButton2.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
        linkButton2.SetValue(global::Xamarin.Forms.VisualElement.InputTransparentProperty, true);
        linkButton2.SetValue(SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons.LinkButton.TextProperty, global::SolbeLio.CoreModule.Resources.TextResources.ProductIngredientExpanderContainerChangeLabelText);
        stackLayout2.Children.Add(linkButton2);
        var linkButton3 = new global::SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons.LinkButton();
        linkButton3.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("False"));
        linkButton3.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(5d, 5d));
        linkButton3.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.End);
        linkButton3.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
        linkButton3.SetBinding(SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons.LinkButton.CommandProperty, new global::Xamarin.Forms.Binding("ClearExtrasCommand", source: this));
        linkButton3.SetValue(SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons.LinkButton.TextProperty, global::SolbeLio.CoreModule.Resources.TextResources.ProductIngredientExpanderContainerClearLabelText);
        stackLayout2.Children.Add(linkButton3);
        var label6 = new global::Xamarin.Forms.Label();
        label6.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("False"));
        label6.SetValue(global::Xamarin.Forms.VisualElement.StyleProperty, global::SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles.TinyLabel);
        label6.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.End);
        label6.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
        label6.SetValue(global::Xamarin.Forms.VisualElement.OpacityProperty, 0d);
        label6.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Colors.TextPrimary);
        var formattedString1 = new global::Xamarin.Forms.FormattedString();
        var span1 = new global::Xamarin.Forms.Span();
        span1.SetBinding(global::Xamarin.Forms.Span.TextProperty, new global::Xamarin.Forms.Binding("Extras.SelectedIngredientsCount", source: this));
        formattedString1.Spans.Add(span1);
        var span2 = new global::Xamarin.Forms.Span();
        span2.SetValue(global::Xamarin.Forms.Span.TextProperty, "/");
        formattedString1.Spans.Add(span2);
        var span3 = new global::Xamarin.Forms.Span();
        span3.SetBinding(global::Xamarin.Forms.Span.TextProperty, new global::Xamarin.Forms.Binding("Extras.MaxCount", source: this));
        formattedString1.Spans.Add(span3);
        label6.SetValue(global::Xamarin.Forms.Label.FormattedTextProperty, formattedString1);
        stackLayout2.Children.Add(label6);
        grid2.Children.Add(stackLayout2);
        var label7 = new global::Xamarin.Forms.Label();
        label7.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
        label7.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
        label7.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
        label7.SetValue(global::Xamarin.Forms.VisualElement.StyleProperty, global::SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles.TinyLabel);
        label7.SetValue(global::Xamarin.Forms.Label.LineBreakModeProperty, global::Xamarin.Forms.LineBreakMode.TailTruncation);
        label7.SetValue(global::Xamarin.Forms.Label.MaxLinesProperty, 1);
        label7.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Colors.TextMedium);
        grid2.Children.Add(label7);
        stackLayout1.Children.Add(grid2);
        var expander1 = new global::Xamarin.CommunityToolkit.UI.Views.Expander();
        expander1.SetBinding(global::Xamarin.CommunityToolkit.UI.Views.Expander.IsExpandedProperty, new global::Xamarin.Forms.Binding("IsExpanded", source: this));
        var contentView1 = new global::Xamarin.Forms.ContentView();
        contentView1.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0, 9.0, 0, 0));
        contentView1.SetValue(global::Xamarin.Forms.VisualElement.OpacityProperty, 0d);
        var templatedControl1 = new global::SolbeLio.Xamarin.Forms.CoreModule.Components.TemplatedControl();
        templatedControl1.SetBinding(global::SolbeLio.Xamarin.Forms.CoreModule.Components.TemplatedControl.ItemProperty, new global::Xamarin.Forms.Binding("Extras", source: this));
        templatedControl1.ItemTemplate = productSectionTemplateSelector;
        contentView1.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, templatedControl1);
        expander1.SetValue(global::Xamarin.CommunityToolkit.UI.Views.Expander.ContentProperty, contentView1);
        stackLayout1.Children.Add(expander1);
        var boxView1 = new global::Xamarin.Forms.BoxView();
        boxView1.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 1d);
        boxView1.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Colors.BorderXLight);
        stackLayout1.Children.Add(boxView1);

        var nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new global::Xamarin.Forms.Internals.NameScope();
        global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
        nameScope.RegisterName("ProductExtrasExpanderContainerHost", this);
        nameScope.RegisterName("ExpanderHeaderGestureRecognizer", tapGestureRecognizer2);
        nameScope.RegisterName("ChangeButton", linkButton2);
        nameScope.RegisterName("ClearButton", linkButton3);
        nameScope.RegisterName("CounterLabel", label6);
        nameScope.RegisterName("DescriptionLabel", label7);
        nameScope.RegisterName("ExpanderView", expander1);
        nameScope.RegisterName("ExpanderContent", contentView1);

        ProductExtrasExpanderContainerHost = this;
        ExpanderHeaderGestureRecognizer = tapGestureRecognizer2;
        ChangeButton = linkButton2;
        ClearButton = linkButton3;
        CounterLabel = label6;
        DescriptionLabel = label7;
        ExpanderView = expander1;
        ExpanderContent = contentView1;

        this.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, stackLayout1);
    }
}

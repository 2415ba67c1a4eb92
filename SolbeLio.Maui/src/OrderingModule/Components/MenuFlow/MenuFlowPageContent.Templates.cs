using SolbeLio.Maui.CoreModule.Components;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

/// <summary>
/// The section templates InitializeComponent hands to MenuFlowPageTemplateSelector, each made of
/// the layout and item builders of this view's pieces.
/// </summary>
public partial class MenuFlowPageContent
{
    private MenuFlowPageContent MenuFlowPageContentHost;

    private TemplatedControl ExpanderTemplatedControl;

    private object LoadNarrowTilesWithPicSingleRowTemplate() => CreateAvailableProductsView();

    private object LoadNarrowTilesWithPicMultipleRowsTemplate() =>
        CreateAvailableProductsTemplate(CreateProductTileTemplate()).CreateContent();

    /// <summary>
    /// The single row of tags: the pills of CreateProductPillButton side by side in a row that
    /// scrolls sideways, shaped as the single-row ingredient strip of SolbeLio.Xamarin.Forms'
    /// ProductIngredientExpanderContainer (8 between items, 20 side padding, a horizontal
    /// ScrollView around the row).
    /// </summary>
    private object LoadTagsSingleRowTemplate()
    {
        var pillsLayout = new HorizontalStackLayout
        {
            Spacing = 8,
            Padding = new Thickness(20, 0)
        };

        // Bound to this view, as the other section layouts, so the row follows PageModel.
        pillsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("PageModel.AvailableProducts", source: this));
        BindableLayout.SetItemTemplate(pillsLayout, new DataTemplate(CreateProductPillButton));

        return new ScrollView
        {
            Orientation = ScrollOrientation.Horizontal,
            Content = pillsLayout
        };
    }

    private object LoadTagsMultipleRowsTemplate() => CreateAvailableProductsLayout(new DataTemplate(CreateProductPillButton));

    private object LoadListNoPicTemplate() => CreateAvailableProductsLayout();

    private object LoadSelectableButtonsListTemplate() => CreateAvailableProductsTemplate().CreateContent();
}

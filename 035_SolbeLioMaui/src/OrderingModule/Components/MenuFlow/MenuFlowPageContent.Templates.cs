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

    private object LoadTagsMultipleRowsTemplate() => CreateAvailableProductsLayout(new DataTemplate(CreateProductPillButton));

    private object LoadListNoPicTemplate() => CreateAvailableProductsLayout();

    private object LoadSelectableButtonsListTemplate() => CreateAvailableProductsTemplate().CreateContent();
}

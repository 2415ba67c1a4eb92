using SolbeLio.Maui.OrderingModule.Selectors;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

/// <summary>
/// The section templates the view's ProductSectionTemplateSelector hands out, made of the builders of
/// this view's pieces: the wrapping layout of CreateExtraSectionIngredientsLayout filled with the
/// ingredient tiles of CreateExtraIngredientTemplate for the styles with pictures and tags, the list
/// of CreateExtraSectionTemplate made of the selectable rows of CreateIngredientItemTemplate for the
/// list styles.
/// </summary>
public partial class ProductExtrasExpanderContainer
{
    private void SetSectionTemplates()
    {
        var selector = (ProductSectionTemplateSelector)Resources["ProductSectionTemplateSelector"];
        var tilesTemplate = new DataTemplate(CreateExtraSectionIngredientsLayout);
        var listTemplate = CreateExtraSectionTemplate();

        selector.NarrowTilesWithPicMultipleRowsTemplate = tilesTemplate;
        selector.NarrowTilesWithPicSingleRowTemplate = tilesTemplate;
        selector.TagsSingleRowTemplate = tilesTemplate;
        selector.TagsMultipleRowsTemplate = tilesTemplate;
        selector.SelectableButtonsListTemplate = listTemplate;
        selector.ListNoPicTemplate = listTemplate;
    }
}

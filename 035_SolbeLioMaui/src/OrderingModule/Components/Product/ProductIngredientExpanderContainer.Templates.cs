namespace SolbeLio.Maui.OrderingModule.Components.Product;

/// <summary>
/// The section templates InitializeComponent hands to ProductSectionTemplateSelector, each made of
/// the layout builders of this view's pieces.
/// </summary>
public partial class ProductIngredientExpanderContainer
{
    private object LoadNarrowTilesWithPicSingleRowTemplate() => LoadIngredientsListView();

    private object LoadNarrowTilesWithPicMultipleRowsTemplate() => CreateIngredientsLayout();

    private object LoadTagsSingleRowTemplate() => CreateSectionIngredientsView();

    private object LoadListNoPicTemplate() => LoadIngredientsLayout();
}

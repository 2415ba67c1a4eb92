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

    /// <summary>
    /// The wrapping layout of .9 filled with the ingredient pills of .10 (the tags).
    /// </summary>
    private object LoadTagsMultipleRowsTemplate() => CreateIngredientsLayout(CreateIngredientPillTemplate());

    /// <summary>
    /// The vertical list (brought over from 037) of the radio rows of .12.
    /// </summary>
    private object LoadSelectableButtonsListTemplate() => CreateSectionIngredientsTemplate().CreateContent();

    private object LoadListNoPicTemplate() => LoadIngredientsLayout();
}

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
    /// The wrapping layout of CreateIngredientsLayout filled with the ingredient pills of
    /// CreateIngredientPillTemplate (the tags).
    /// </summary>
    private object LoadTagsMultipleRowsTemplate() => CreateIngredientsLayout(CreateIngredientPillTemplate());

    /// <summary>
    /// The vertical list of CreateSectionIngredientsTemplate, made of the radio rows of
    /// CreateIngredientItemView.
    /// </summary>
    private object LoadSelectableButtonsListTemplate() => CreateSectionIngredientsTemplate().CreateContent();

    private object LoadListNoPicTemplate() => LoadIngredientsLayout();
}

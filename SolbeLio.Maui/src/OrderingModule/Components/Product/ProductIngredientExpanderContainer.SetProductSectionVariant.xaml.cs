using SolbeLio.OrderingModule.Models.Product;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

// Moved out of ProductIngredientExpanderContainer.Layout.xaml.cs and left out of the compile (see
// SolbeLio.Maui.csproj): a foreign variant nothing calls, reading section members no model has
// (CurrentSelectedCount, MaxItemsCount, Name, IsSaucesSection, IsEnabled, MinItemsCount, IsActive),
// constants SectionTitleSuffix / SectionTitle and a style method GetSectionBackgroundColor that exist
// nowhere.
public partial class ProductIngredientExpanderContainer
{
    /// <summary>
    /// Set product section
    /// </summary>
    /// <param name="productSection"></param>
    /// <param name="containerStyle"></param>
    internal void SetProductSection(SolbeLioProductSection productSection, Styles.ProductIngredientExpanderContainerStyle containerStyle)
    {
        // A null section leaves the counter, title, colours and link visibility as they were.
        if (productSection is null)
        {
            return;
        }

        SelectedCount = productSection.CurrentSelectedCount;
        // Raises the maximum to the selected count so the counter never reads more selected than
        // allowed, e.g. 5 selected with a maximum of 3 shows "5/5".
        MaxCount = productSection.MaxItemsCount < SelectedCount ? SelectedCount : productSection.MaxItemsCount;
        Title = productSection.IsSaucesSection ? $"{productSection.Name}{SectionTitleSuffix}" : productSection.Name;

        // The highlighted background applies only to an enabled section whose final title,
        // including any sauces suffix, equals SectionTitle.
        BackgroundColor = containerStyle.GetSectionBackgroundColor(productSection.IsEnabled && Title == SectionTitle);
        // Change is shown whenever anything is selected; it is input-transparent, so taps fall
        // through to the section tap gesture.
        ChangeButton.IsVisible = SelectedCount > 0;
        // Clear is offered only when something is selected and the count differs from the section
        // minimum, so a section sitting at its required minimum shows no clear link.
        ClearButton.IsVisible = productSection.CurrentSelectedCount > 0 && productSection.CurrentSelectedCount != productSection.MinItemsCount;
        ExpanderView.IsEnabled = productSection.IsActive;
        DescriptionLabel.IsEnabled = productSection.IsActive;
    }

}

/*
 * Nests three positional records inside the partial Styles record, each bundling the text styles
 * and colors one container or tile needs.
 */
namespace SolbeLio.Maui.CoreModule.Toolbox;
public abstract partial record Styles
{
    public record ProductIngredientExpanderContainerStyle(
        Style TitleTextStyle,
        Color TitleTextColor,
        Style DescriptionTextStyle,
        Color DescriptionTextColor,
        Style CounterTextStyle,
        Color CounterTextColor,
        Color BorderColor);

    public record ProductSizingOptionsContainerStyle(
        Style TitleTextStyle,
        Color TitleTextColor,
        Style DescriptionTextStyle,
        Color DescriptionTextColor,
        Color BorderColor);

    /// <summary>
    /// Only the selected state has a background color and only the unselected state a dashed border
    /// color, while each state has its own text style and color.
    /// </summary>
    public record ArrivalAreaTileStyle(
        Color SelectedBackgroundColor,
        Color UnselectedDashedBorderColor,

        Color UnselectedTextColor,
        Style UnselectedTextStyle,

        Color SelectedTextColor,
        Style SelectedTextStyle);
}

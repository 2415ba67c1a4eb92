namespace SolbeLio.Maui.CoreModule.Toolbox;
public abstract partial record Styles
{
    public partial record ProductExtrasExpanderContainerStyle
    {
        /// <summary>
        /// This is init-only, so it can be set only in an initializer or a with expression.
        /// </summary>
        public Style CounterTextStyle
        {
            get => mfj;
            init => mfj = value;
        }

        public Color CounterTextColor
        {
            get => mfk;
            init => mfk = value;
        }

        public Color BorderColor
        {
            get => mfl;
            init => mfl = value;
        }

        /// <summary>
        /// The out parameters follow the positional order of
        /// ProductIngredientExpanderContainerStyle, so both types deconstruct alike. Reordering
        /// them would silently swap values for every caller that deconstructs positionally.
        /// </summary>
        public void Deconstruct(
            out Style TitleTextStyle,
            out Color TitleTextColor,
            out Style DescriptionTextStyle,
            out Color DescriptionTextColor,
            out Style CounterTextStyle,
            out Color CounterTextColor,
            out Color BorderColor)
        {
            TitleTextStyle = this.TitleTextStyle;
            TitleTextColor = this.TitleTextColor;
            DescriptionTextStyle = this.DescriptionTextStyle;
            DescriptionTextColor = this.DescriptionTextColor;
            CounterTextStyle = this.CounterTextStyle;
            CounterTextColor = this.CounterTextColor;
            BorderColor = this.BorderColor;
        }
    }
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
    /// Here each colour comes before its style, the reverse of the records above, so positional
    /// callers must keep this order.
    /// </summary>
    public record ArrivalAreaTileStyle(
        Color SelectedBackgroundColor,
        Color UnselectedDashedBorderColor,

        Color UnselectedTextColor,
        Style UnselectedTextStyle,

        Color SelectedTextColor,
        Style SelectedTextStyle);
}

/*
 * Groups styling values for several UI tiles and components as records nested in Styles, each
 * carrying colors, Xamarin.Forms Style objects and often a PancakeView DropShadow. Each record is
 * filled through its constructor, which copies every argument into an init-only property, and
 * afterwards can only be varied by a with-expression that yields a new instance. Three of the four
 * records also offer a Deconstruct whose out parameters follow the constructor order, so a style
 * is built and taken apart with the same positional layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// Holds the look of a points tile: background and shadow for the tile, then Style and
        /// Color values per text role. Two instances compare equal only when all eleven properties
        /// compare equal through their own Equals, and a with-expression copies references to the
        /// same Style and DropShadow objects rather than cloning them.
        /// </summary>
        public record MemberPointsTileStyle
        {
            /// <summary>
            /// Parameter names match the property names exactly so that named arguments read the
            /// same as the initializer form. Every value is required here, but nothing rejects null
            /// Style or DropShadow arguments.
            /// </summary>
            public MemberPointsTileStyle(Color BackgroundColor, DropShadow Shadow,
                Style TitleTextStyle, Color TitleTextColor, Style BalanceTextStyle,
                Color BalanceTextColor, Style PointsTextStyle, Color PointsTextColor,
                Style DiscountDollarsBalanceDecimalsStyle, Style RedemptionRateDescriptionStyle,
                Color RedemptionRateDescriptionColor
                )
            {
                // The this. prefix is required because each parameter shadows the property of the
                // same name; without it the parameter would be assigned to itself.
                this.BackgroundColor = BackgroundColor;
                this.Shadow = Shadow;
                this.TitleTextStyle = TitleTextStyle;
                this.TitleTextColor = TitleTextColor;
                this.BalanceTextStyle = BalanceTextStyle;
                this.BalanceTextColor = BalanceTextColor;
                this.PointsTextStyle = PointsTextStyle;
                this.PointsTextColor = PointsTextColor;
                this.DiscountDollarsBalanceDecimalsStyle = DiscountDollarsBalanceDecimalsStyle;
                this.RedemptionRateDescriptionStyle = RedemptionRateDescriptionStyle;
                this.RedemptionRateDescriptionColor = RedemptionRateDescriptionColor;
            }
            public Color BackgroundColor { get; init; }
            public DropShadow Shadow { get; init; }
            public Style TitleTextStyle { get; init; }
            public Color TitleTextColor { get; init; }
            public Style BalanceTextStyle { get; init; }
            public Color BalanceTextColor { get; init; }
            public Style PointsTextStyle { get; init; }
            public Color PointsTextColor { get; init; }
            public Style DiscountDollarsBalanceDecimalsStyle { get; init; }
            public Style RedemptionRateDescriptionStyle { get; init; }
            public Color RedemptionRateDescriptionColor { get; init; }

            /// <summary>
            /// Out parameters mirror the constructor order, so a deconstruction such as var (bg,
            /// shadow, ...) = style binds each name to the slot it was built from; the body fills
            /// them in two tuple assignments, six then five, covering all eleven properties.
            /// </summary>
            public void Deconstruct(out Color BackgroundColor, out DropShadow Shadow,
                out Style TitleTextStyle, out Color TitleTextColor, out Style BalanceTextStyle,
                out Color BalanceTextColor, out Style PointsTextStyle, out Color PointsTextColor,
                out Style DiscountDollarsBalanceDecimalsStyle, out Style RedemptionRateDescriptionStyle,
                out Color RedemptionRateDescriptionColor)
            {
                (BackgroundColor, Shadow, TitleTextStyle, TitleTextColor, BalanceTextStyle, BalanceTextColor) =
                    (this.BackgroundColor, this.Shadow, this.TitleTextStyle, this.TitleTextColor, this.BalanceTextStyle, this.BalanceTextColor);
                (PointsTextStyle, PointsTextColor, DiscountDollarsBalanceDecimalsStyle, RedemptionRateDescriptionStyle, RedemptionRateDescriptionColor) =
                    (this.PointsTextStyle, this.PointsTextColor, this.DiscountDollarsBalanceDecimalsStyle, this.RedemptionRateDescriptionStyle, this.RedemptionRateDescriptionColor);
            }
        }

        /// <summary>
        /// Carries a single color, so a with-expression such as style with {
        /// SelectedBackgroundColor = Color.Red } is the only way to get a variant.
        /// </summary>
        public record LocationTileStyle
        {
            public LocationTileStyle(Color SelectedBackgroundColor)
            {
                this.SelectedBackgroundColor = SelectedBackgroundColor;
            }
            public Color SelectedBackgroundColor { get; init; }

            /// <summary>
            /// A one-parameter Deconstruct cannot be reached by tuple syntax like var (c) = style;
            /// it is usable through a positional pattern such as style is LocationTileStyle(var c)
            /// or a direct call with an out argument.
            /// </summary>
            public void Deconstruct(out Color SelectedBackgroundColor)
            {
                SelectedBackgroundColor = this.SelectedBackgroundColor;
            }
        }

        /// <summary>
        /// Styles a pending-validation component: a background and shadow, then four text roles
        /// each given as a Style plus Color pair, twelve values in all.
        /// </summary>
        public record ValidationPendingComponentStyle
        {
            /// <summary>
            /// All twelve arguments are stored as given, with no defaults and no null checks, so
            /// passing null for a Style or DropShadow leaves that property null.
            /// </summary>
            public ValidationPendingComponentStyle(Color BackgroundColor, DropShadow Shadow,
                Style TitleTextStyle, Color TitleTextColor, Style DescriptionTextStyle, Color DescriptionTextColor,
                Style FirstPartTextStyle, Color FirstPartTextColor, Style MiddlePartTextStyle, Color MiddlePartTextColor,
                Style SupportTextStyle, Color SupportTextColor)
            {
                this.BackgroundColor = BackgroundColor;
                this.Shadow = Shadow;
                this.TitleTextStyle = TitleTextStyle;
                this.TitleTextColor = TitleTextColor;
                this.DescriptionTextStyle = DescriptionTextStyle;
                this.DescriptionTextColor = DescriptionTextColor;
                this.FirstPartTextStyle = FirstPartTextStyle;
                this.FirstPartTextColor = FirstPartTextColor;
                this.MiddlePartTextStyle = MiddlePartTextStyle;
                this.MiddlePartTextColor = MiddlePartTextColor;
                this.SupportTextStyle = SupportTextStyle;
                this.SupportTextColor = SupportTextColor;
            }
            public Color BackgroundColor { get; init; }
            public DropShadow Shadow { get; init; }
            public Style TitleTextStyle { get; init; }
            public Color TitleTextColor { get; init; }
            public Style DescriptionTextStyle { get; init; }
            public Color DescriptionTextColor { get; init; }
            public Style FirstPartTextStyle { get; init; }
            public Color FirstPartTextColor { get; init; }
            public Style MiddlePartTextStyle { get; init; }
            public Color MiddlePartTextColor { get; init; }
            public Style SupportTextStyle { get; init; }
            public Color SupportTextColor { get; init; }

            /// <summary>
            /// Two six-element tuple assignments copy the twelve properties out in constructor
            /// order, so positional names line up with the constructor arguments.
            /// </summary>
            public void Deconstruct(out Color BackgroundColor, out DropShadow Shadow,
                out Style TitleTextStyle, out Color TitleTextColor, out Style DescriptionTextStyle, out Color DescriptionTextColor,
                out Style FirstPartTextStyle, out Color FirstPartTextColor, out Style MiddlePartTextStyle, out Color MiddlePartTextColor,
                out Style SupportTextStyle, out Color SupportTextColor)
            {
                (BackgroundColor, Shadow, TitleTextStyle, TitleTextColor, DescriptionTextStyle, DescriptionTextColor) =
                    (this.BackgroundColor, this.Shadow, this.TitleTextStyle, this.TitleTextColor, this.DescriptionTextStyle, this.DescriptionTextColor);
                (FirstPartTextStyle, FirstPartTextColor, MiddlePartTextStyle, MiddlePartTextColor, SupportTextStyle, SupportTextColor) =
                    (this.FirstPartTextStyle, this.FirstPartTextColor, this.MiddlePartTextStyle, this.MiddlePartTextColor, this.SupportTextStyle, this.SupportTextColor);
            }
        }

        /// <summary>
        /// Holds background, shadow and the add-payment text Style and Color; with no Deconstruct
        /// declared, its values are read by property name rather than positionally.
        /// </summary>
        public record CheckoutPaymentsComponentStyle
        {
            public CheckoutPaymentsComponentStyle(Color BackgroundColor,
                DropShadow Shadow, Style AddPaymentTextStyle,
                Color AddPaymentTextColor)
            {
                // Stores the four arguments unchanged; since the properties are init-only, later
                // changes need a with-expression that produces a copy.
                this.BackgroundColor = BackgroundColor;
                this.Shadow = Shadow;
                this.AddPaymentTextStyle = AddPaymentTextStyle;
                this.AddPaymentTextColor = AddPaymentTextColor;
            }
            public Color BackgroundColor { get; init; }
            public DropShadow Shadow { get; init; }
            public Style AddPaymentTextStyle { get; init; }
            public Color AddPaymentTextColor { get; init; }
        }
    }
}

/*
 * Declares immutable style bundles nested in the partial Styles record, each grouping the colors,
 * text styles and spacing that one cart, profile or sign-in component reads. Each record's
 * constructor takes every value as a required positional argument and copies it into an init-only
 * property, so a bundle is complete when built. After that, values change only through a
 * with-expression, which yields a new record. Records compare by value, so two bundles with equal
 * property values count as equal.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// Holds the discount, reward, subtotal-and-tax, total and surcharge colors and text styles
        /// for the cart's price details, splitting discounts into a plain color and an applied
        /// color.
        /// </summary>
        public record OrderSummaryCartPriceDetailsComponentStyle
        {
            public Color DiscountRewardBackgroundColor { get; init; }
            public Color DiscountRewardTextColor { get; init; }
            public Style DiscountRewardTextStyle { get; init; }
            public Color DiscountRewardAppliedTextColor { get; init; }
            public Style DiscountRewardAppliedTextStyle { get; init; }
            public Color DiscountInfoOutlineButtonBorderColor { get; init; }
            public Color DiscountTextColor { get; init; }
            public Color AppliedDiscountTextColor { get; init; }
            public Style DiscountTextStyle { get; init; }
            public Color SubtotalTaxTextColor { get; init; }
            public Style SubtotalTaxTextStyle { get; init; }
            public Color TotalTextColor { get; init; }
            public Style TotalTextStyle { get; init; }
            public Style SurchargeTextStyle { get; init; }
            public Color SurchargeTextColor { get; init; }
        
            /// <summary>
            /// Parameter order follows the property list above, not strict color-then-style pairs:
            /// SurchargeTextStyle comes before SurchargeTextColor. Positional callers must pass
            /// them in that order, because both the Color and Style parameters are adjacent and
            /// swapping same-type neighbours would still compile.
            /// </summary>
            public OrderSummaryCartPriceDetailsComponentStyle(Color DiscountRewardBackgroundColor, Color DiscountRewardTextColor, Style DiscountRewardTextStyle, Color DiscountRewardAppliedTextColor, Style DiscountRewardAppliedTextStyle, Color DiscountInfoOutlineButtonBorderColor, Color DiscountTextColor, Color AppliedDiscountTextColor, Style DiscountTextStyle, Color SubtotalTaxTextColor, Style SubtotalTaxTextStyle, Color TotalTextColor, Style TotalTextStyle, Style SurchargeTextStyle, Color SurchargeTextColor){
                this.DiscountRewardBackgroundColor = DiscountRewardBackgroundColor; ;
                this.DiscountRewardTextColor = DiscountRewardTextColor; ;
                this.DiscountRewardTextStyle = DiscountRewardTextStyle; ;
                this.DiscountRewardAppliedTextColor = DiscountRewardAppliedTextColor; ;
                this.DiscountRewardAppliedTextStyle = DiscountRewardAppliedTextStyle; ;
                this.DiscountInfoOutlineButtonBorderColor = DiscountInfoOutlineButtonBorderColor; ;
                this.DiscountTextColor = DiscountTextColor; ;
                this.AppliedDiscountTextColor = AppliedDiscountTextColor; ;
                this.DiscountTextStyle = DiscountTextStyle; ;
                this.SubtotalTaxTextColor = SubtotalTaxTextColor; ;
                this.SubtotalTaxTextStyle = SubtotalTaxTextStyle; ;
                this.TotalTextColor = TotalTextColor; ;
                this.TotalTextStyle = TotalTextStyle; ;
                this.SurchargeTextStyle = SurchargeTextStyle; ;
                this.SurchargeTextColor = SurchargeTextColor; 
            }
        }
        
        /// <summary>
        /// Carries just the text color and style for one list entry on a profile tab.
        /// </summary>
        public record ProfileTabListElementComponentStyle
        {
            public Color TextColor { get; init; }
            public Style TextStyle { get; init; }
        
            /// <summary>
            /// Both values are required here, and the record keeps no default for either.
            /// </summary>
            public ProfileTabListElementComponentStyle(Color TextColor, Style TextStyle) {
                this.TextColor = TextColor; ;
                this.TextStyle = TextStyle; 
            }
        }
        
        /// <summary>
        /// Styles the view shown when the cart has nothing in it: a padded area with a title and a
        /// description.
        /// </summary>
        public record OrderSummaryCartEmptyViewStyle
        {
            /// <summary>
            /// A Thickness with a single value, for example 16, pads all four sides by 16.
            /// </summary>
            public Thickness ViewPadding { get; init; }
            public Color TitleTextColor { get; init; }
            public Style TitleTextStyle { get; init; }
            public Color DescriptionTextColor { get; init; }
            public Style DescriptionTextStyle { get; init; }
        
            /// <summary>
            /// Takes the padding first, then title and description color and style pairs in that
            /// order.
            /// </summary>
            public OrderSummaryCartEmptyViewStyle(Thickness ViewPadding, Color TitleTextColor, Style TitleTextStyle, Color DescriptionTextColor, Style DescriptionTextStyle){
                this.ViewPadding = ViewPadding; ;
                this.TitleTextColor = TitleTextColor; ;
                this.TitleTextStyle = TitleTextStyle; ;
                this.DescriptionTextColor = DescriptionTextColor; ;
                this.DescriptionTextStyle = DescriptionTextStyle; 
            }
        }
        
        public partial record SignInSignUpTypeComponentStyle
        {
            public Color BackgroundColor { get; init; }
            public Color BorderColor { get; init; }
            public Style TextStyle { get; init; }
            public Color TextColor { get; init; }
            /// <summary>
            /// A Thickness, so it holds separate left, top, right and bottom amounts, not a size.
            /// </summary>
            public Thickness Bounds { get; init; }
        
            /// <summary>
            /// Colors for background and border come first, then text style, text color and bounds,
            /// matching the property order.
            /// </summary>
            public SignInSignUpTypeComponentStyle(Color BackgroundColor, Color BorderColor, Style TextStyle, Color TextColor, Thickness Bounds) {
                this.BackgroundColor = BackgroundColor; ;
                this.BorderColor = BorderColor; ;
                this.TextStyle = TextStyle; ;
                this.TextColor = TextColor; ;
                this.Bounds = Bounds; 
            }
        }
    }
}

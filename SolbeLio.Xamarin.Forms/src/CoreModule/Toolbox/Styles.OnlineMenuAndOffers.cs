/*
 * Defines fixed bundles of colours, text styles and shadows for a menu item, a menu category tile,
 * an offer tile, a tab bar badge and a past order view, all nested in the Styles record. Each
 * bundle is a record that takes its values through an explicit constructor and exposes them as
 * init-only properties. Most of them also have a hand-written Deconstruct whose out parameters
 * follow the constructor's order. Since nothing can be changed after construction, a variant is
 * made with a `with` expression, which copies every value except the ones overridden.
 */
using Xamarin.Forms;

using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    /// <summary>
    /// Style variable that won't be changing through out the lifetime of the app
    /// </summary>
    public abstract partial record Styles
    {
        /// <summary>
        /// Groups the visuals of one menu item: image backdrop and shadow, price text, name text,
        /// and a sold-out label that has its own background colour.
        /// </summary>
        public record OnlineMenuItemComponentStyle
        {
            /// <summary>
            /// The global:: prefix is needed because this file sits inside the
            /// SolbeLio.Xamarin.Forms namespace. There, a bare Xamarin.Forms would resolve to
            /// SolbeLio.Xamarin.Forms rather than the library. Parameters are grouped as
            /// image/shadow, price, name and sold-out, and Deconstruct must keep this same order.
            /// </summary>
            public OnlineMenuItemComponentStyle(
                global::Xamarin.Forms.Color ImageBackgroundColor,
                global::Xamarin.Forms.PancakeView.DropShadow Shadow,

                global::Xamarin.Forms.Style PriceTextStyle,
                global::Xamarin.Forms.Color PriceTextColor,

                global::Xamarin.Forms.Style NameTextStyle,
                global::Xamarin.Forms.Color NameTextColor,

                global::Xamarin.Forms.Style SoldOutTextStyle,
                global::Xamarin.Forms.Color SoldOutTextColor,
                global::Xamarin.Forms.Color SoldOutBackgroundColor)
            {
                // Each parameter has the same name as its property, so `this.` is what sends the
                // value to the property; a bare `ImageBackgroundColor = ImageBackgroundColor`
                // would assign the parameter to itself and leave the property at its default.
                this.ImageBackgroundColor = ImageBackgroundColor;
                this.Shadow = Shadow;

                this.PriceTextStyle = PriceTextStyle;
                this.PriceTextColor = PriceTextColor;

                this.NameTextStyle = NameTextStyle;
                this.NameTextColor = NameTextColor;

                this.SoldOutTextStyle = SoldOutTextStyle;
                this.SoldOutTextColor = SoldOutTextColor;
                this.SoldOutBackgroundColor = SoldOutBackgroundColor;
            }

            /// <summary>
            /// Init-only, so these can be set here, in an object initializer or in a `with`
            /// expression, but not after the instance exists.
            /// </summary>
            public Color ImageBackgroundColor { get; init; }
            public DropShadow Shadow { get; init; }

            public global::Xamarin.Forms.Style PriceTextStyle { get; init; }
            public global::Xamarin.Forms.Color PriceTextColor { get; init; }

            public global::Xamarin.Forms.Style NameTextStyle { get; init; }
            public global::Xamarin.Forms.Color NameTextColor { get; init; }

            public global::Xamarin.Forms.Style SoldOutTextStyle { get; init; }
            public global::Xamarin.Forms.Color SoldOutTextColor { get; init; }
            public global::Xamarin.Forms.Color SoldOutBackgroundColor { get; init; }

            /// <summary>
            /// Lets a caller write `var (bg, shadow, priceStyle, priceColor, nameStyle, nameColor,
            /// soldStyle, soldColor, soldBg) = style;`. Slots match by position, not by name, and
            /// five of them are Color, so swapping two Color outs here still compiles and swaps
            /// those colours at every call site.
            /// </summary>
            public void Deconstruct(
                out global::Xamarin.Forms.Color ImageBackgroundColor,
                out global::Xamarin.Forms.PancakeView.DropShadow Shadow,

                out global::Xamarin.Forms.Style PriceTextStyle,
                out global::Xamarin.Forms.Color PriceTextColor,

                out global::Xamarin.Forms.Style NameTextStyle,
                out global::Xamarin.Forms.Color NameTextColor,

                out global::Xamarin.Forms.Style SoldOutTextStyle,
                out global::Xamarin.Forms.Color SoldOutTextColor,
                out global::Xamarin.Forms.Color SoldOutBackgroundColor)
            {
                // Reads the current property values, so an instance made with `with {
                // NameTextColor = Color.Red }` deconstructs with Color.Red in the sixth slot.
                ImageBackgroundColor = this.ImageBackgroundColor;
                Shadow = this.Shadow;

                PriceTextStyle = this.PriceTextStyle;
                PriceTextColor = this.PriceTextColor;

                NameTextStyle = this.NameTextStyle;
                NameTextColor = this.NameTextColor;

                SoldOutTextStyle = this.SoldOutTextStyle;
                SoldOutTextColor = this.SoldOutTextColor;
                SoldOutBackgroundColor = this.SoldOutBackgroundColor;
            }
        }
        /// <summary>
        /// Style of a category tile on the master page: tile background, shadow, label colour and
        /// label style.
        /// </summary>
        public record MasterPageOnlineMenuCategoryTileStyle
        {
            /// <summary>
            /// The order is background, shadow, text colour, text style, and Deconstruct below
            /// repeats it. Swapping the two Color arguments still compiles and only shows up as a
            /// tile drawn in the wrong colours.
            /// </summary>
            public MasterPageOnlineMenuCategoryTileStyle(global::Xamarin.Forms.Color BackgroundColor,
                global::Xamarin.Forms.PancakeView.DropShadow Shadow, global::Xamarin.Forms.Color TextColor,
                global::Xamarin.Forms.Style TextStyle)
            {
                this.BackgroundColor = BackgroundColor;
                this.Shadow = Shadow;
                this.TextColor = TextColor;
                this.TextStyle = TextStyle;
            }

            /// <summary>
            /// A highlighted tile can be derived with `with { BackgroundColor = ... }`; the shadow,
            /// text colour and text style are copied unchanged.
            /// </summary>
            public global::Xamarin.Forms.Color BackgroundColor { get; init; }
            public global::Xamarin.Forms.PancakeView.DropShadow Shadow { get; init; }
            public global::Xamarin.Forms.Color TextColor { get; init; }
            public global::Xamarin.Forms.Style TextStyle { get; init; }

            /// <summary>
            /// Unpacks in constructor order, e.g. `var (bg, shadow, color, style) = tileStyle;`.
            /// </summary>
            public void Deconstruct(out global::Xamarin.Forms.Color BackgroundColor,
                out global::Xamarin.Forms.PancakeView.DropShadow Shadow, out global::Xamarin.Forms.Color TextColor,
                out global::Xamarin.Forms.Style TextStyle)
            {
                BackgroundColor = this.BackgroundColor;
                Shadow = this.Shadow;
                TextColor = this.TextColor;
                TextStyle = this.TextStyle;
            }
        }
        /// <summary>
        /// Style of an offer tile: image backdrop and shadow, a surface colour, title and
        /// description text, and a band with its own fill, text colour and text style.
        /// </summary>
        public record OfferTileStyle
        {
            /// <summary>
            /// Unlike the menu item, each text pair here comes as colour then style, not style then
            /// colour. Putting a Style where a Color is expected fails to compile, so only swaps
            /// between same-typed arguments can slip through.
            /// </summary>
            public OfferTileStyle(global::Xamarin.Forms.Color ImageBackgroundColor,
                global::Xamarin.Forms.PancakeView.DropShadow Shadow,

                global::Xamarin.Forms.Color SurfaceColor,

                global::Xamarin.Forms.Color TitleTextColor,
                global::Xamarin.Forms.Style TitleTextStyle,

                global::Xamarin.Forms.Color DescriptionTextColor,
                global::Xamarin.Forms.Style DescriptionTextStyle,

                global::Xamarin.Forms.Color BandColor,
                global::Xamarin.Forms.Color BandTextColor,
                global::Xamarin.Forms.Style BandTextStyle)
            {
                this.ImageBackgroundColor = ImageBackgroundColor;
                this.Shadow = Shadow;

                this.SurfaceColor = SurfaceColor;

                this.TitleTextColor = TitleTextColor;
                this.TitleTextStyle = TitleTextStyle;

                this.DescriptionTextColor = DescriptionTextColor;
                this.DescriptionTextStyle = DescriptionTextStyle;

                // BandColor and BandTextColor are adjacent Color parameters, so passing them in
                // the wrong order compiles and shows up only as a band with fill and text colours
                // reversed.
                this.BandColor = BandColor;
                this.BandTextColor = BandTextColor;
                this.BandTextStyle = BandTextStyle;
            }

            public global::Xamarin.Forms.Color ImageBackgroundColor { get; init; }
            public global::Xamarin.Forms.PancakeView.DropShadow Shadow { get; init; }

            /// <summary>
            /// A single colour with no text style; the tile surface sits apart from the image
            /// backdrop above it.
            /// </summary>
            public global::Xamarin.Forms.Color SurfaceColor { get; init; }

            public global::Xamarin.Forms.Color TitleTextColor { get; init; }
            public global::Xamarin.Forms.Style TitleTextStyle { get; init; }

            public global::Xamarin.Forms.Color DescriptionTextColor { get; init; }
            public global::Xamarin.Forms.Style DescriptionTextStyle { get; init; }


            public global::Xamarin.Forms.Color BandColor { get; init; }
            public global::Xamarin.Forms.Color BandTextColor { get; init; }
            public global::Xamarin.Forms.Style BandTextStyle { get; init; }

            /// <summary>
            /// The ten outs must stay in the constructor's order, so a positional deconstruction
            /// gives back the same values that were passed in.
            /// </summary>
            public void Deconstruct(out global::Xamarin.Forms.Color ImageBackgroundColor,
                out global::Xamarin.Forms.PancakeView.DropShadow Shadow,

                out global::Xamarin.Forms.Color SurfaceColor,

                out global::Xamarin.Forms.Color TitleTextColor,
                out global::Xamarin.Forms.Style TitleTextStyle,

                out global::Xamarin.Forms.Color DescriptionTextColor,
                out global::Xamarin.Forms.Style DescriptionTextStyle,

                out global::Xamarin.Forms.Color BandColor,
                out global::Xamarin.Forms.Color BandTextColor,
                out global::Xamarin.Forms.Style BandTextStyle)
            {
                // Copies the properties one for one; a `with` override of any of them shows up in
                // the matching slot.
                ImageBackgroundColor = this.ImageBackgroundColor;
                Shadow = this.Shadow;

                SurfaceColor = this.SurfaceColor;

                TitleTextColor = this.TitleTextColor;
                TitleTextStyle = this.TitleTextStyle;

                DescriptionTextColor = this.DescriptionTextColor;
                DescriptionTextStyle = this.DescriptionTextStyle;

                BandColor = this.BandColor;
                BandTextColor = this.BandTextColor;
                BandTextStyle = this.BandTextStyle;
            }
        }
        public partial record TabBarBadgeStyle : TextStyle
        {
            /// <summary>
            /// Unpacks the badge's font and colour values as `var (size, family, color, bg, caps) =
            /// badge;`. The double and bool slots can't be mixed up with the others, but FontColor
            /// and BackgroundColor are both Color and depend only on order.
            /// </summary>
            public void Deconstruct(out double FontSize, out string FontFamily,
                out global::Xamarin.Forms.Color FontColor, out global::Xamarin.Forms.Color BackgroundColor,
                out bool IsAllCaps)
            {
                FontSize = this.FontSize;
                FontFamily = this.FontFamily;
                FontColor = this.FontColor;
                BackgroundColor = this.BackgroundColor;
                IsAllCaps = this.IsAllCaps;
            }
        }
        public partial record PastOrderComponentStyle
        {
            /// <summary>
            /// Twelve parameters: outer location name and description text, the tile surface, the
            /// order number, the inner location name, the order description text, and a divider
            /// colour. Each text element takes its colour first and then its style.
            /// </summary>
            public PastOrderComponentStyle(global::Xamarin.Forms.Color LocationNameTextColor, global::Xamarin.Forms.Style LocationNameTextStyle, global::Xamarin.Forms.Color DescriptionTextColor, global::Xamarin.Forms.Style DescriptionTextStyle, global::Xamarin.Forms.Color TileSurfaceColor, global::Xamarin.Forms.Color OrderNumberTextColor, global::Xamarin.Forms.Style OrderNumberTextStyle, global::Xamarin.Forms.Color InnerLocationNameTextColor, global::Xamarin.Forms.Style InnerLocationNameTextStyle, global::Xamarin.Forms.Color OrderDescriptionTextColor, global::Xamarin.Forms.Style OrderDescriptionTextStyle, global::Xamarin.Forms.Color DividerColor)
            {
                // `this.` is required for the same reason as in the other records: the parameters
                // hide the properties they share a name with.
                this.LocationNameTextColor = LocationNameTextColor;
                this.LocationNameTextStyle = LocationNameTextStyle;

                this.DescriptionTextColor = DescriptionTextColor;
                this.DescriptionTextStyle = DescriptionTextStyle;

                // TileSurfaceColor and DividerColor are the only colours passed without a matching
                // style; every other colour is followed by the Style for the same text.
                this.TileSurfaceColor = TileSurfaceColor;

                this.OrderNumberTextColor = OrderNumberTextColor;
                this.OrderNumberTextStyle = OrderNumberTextStyle;

                this.InnerLocationNameTextColor = InnerLocationNameTextColor;
                this.InnerLocationNameTextStyle = InnerLocationNameTextStyle;

                this.OrderDescriptionTextColor = OrderDescriptionTextColor;
                this.OrderDescriptionTextStyle = OrderDescriptionTextStyle;

                this.DividerColor = DividerColor;
            }

            /// <summary>
            /// Init-only like the rest, so a past order tile with other text colours is made with a
            /// `with` expression rather than by setting properties later.
            /// </summary>
            public global::Xamarin.Forms.Color LocationNameTextColor { get; init; }
            public global::Xamarin.Forms.Style LocationNameTextStyle { get; init; }

            public global::Xamarin.Forms.Color DescriptionTextColor { get; init; }
            public global::Xamarin.Forms.Style DescriptionTextStyle { get; init; }


            public global::Xamarin.Forms.Color TileSurfaceColor { get; init; }

            public global::Xamarin.Forms.Color OrderNumberTextColor { get; init; }
            public global::Xamarin.Forms.Style OrderNumberTextStyle { get; init; }

            /// <summary>
            /// The inner location name has its own colour and style, apart from the outer
            /// LocationName pair, so the two can look different on the same tile.
            /// </summary>
            public global::Xamarin.Forms.Color InnerLocationNameTextColor { get; init; }
            public global::Xamarin.Forms.Style InnerLocationNameTextStyle { get; init; }

            public global::Xamarin.Forms.Color OrderDescriptionTextColor { get; init; }
        }
    }
}

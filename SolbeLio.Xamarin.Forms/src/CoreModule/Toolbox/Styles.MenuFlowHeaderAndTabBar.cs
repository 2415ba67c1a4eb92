/*
 * Nested positional records in the partial Styles record hold immutable style values for a product
 * menu header and tab bar badges, compared by value.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        public record ProductMenuFlowHeaderComponentStyle(Style TitleTextStyle, Color TitleTextColor,
                Style DescriptionTextStyle, Color DescriptionTextColor,
                Style KilojoulesTextStyle, Color KilojoulesTextColor, Color BorderColor);

        /// <summary>
        /// Base of TabBarBadgeStyle, which forwards its shared text values to this constructor and
        /// adds only a background color.
        /// </summary>
        public record TextStyle(double FontSize, string FontFamily, Color FontColor, bool IsAllCaps);

        public partial record TabBarBadgeStyle(double FontSize, string FontFamily, Color FontColor, Color BackgroundColor, bool IsAllCaps)
            : TextStyle(FontSize, FontFamily, FontColor, IsAllCaps);
    }
}

/*
 * Groups font styles and colors for placeholder text, its completed state, entered input and
 * disabled text into one immutable value.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// A with expression can make a variant that changes chosen members without repeating every
        /// argument.
        /// </summary>
        public record PlaceholderEntryStyle(
            Style PlaceholderFontStyle,
            Style CompletedPlaceholderFontStyle,
            Color PlaceholderFontColor,
            Style InputFontStyle,
            Color InputFontColor,
            Color DisabledTextColor);
    }
}

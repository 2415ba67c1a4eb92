/*
 * Bundles paired unselected and selected colors and text styles with a button height into one
 * immutable value.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// As a positional record it compares by value; ButtonHeight is unsigned, so it can never
        /// be negative.
        /// </summary>
        public record FilterButtonStyle(
            Color UnselectedBackgroundColor,
            Color SelectedBackgroundColor,
            Color UnselectedTextColor,
            Color SelectedTextColor,
            Style UnselectedTextStyle,
            Style SelectedTextStyle,
            uint ButtonHeight);
    }
}

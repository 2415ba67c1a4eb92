/*
 * Holds a background color and a PancakeView drop shadow for a circular icon button as one
 * immutable value.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// DropShadow comes from the Xamarin.Forms.PancakeView namespace imported above.
        /// </summary>
        public record CircleIconButtonStyle(
            Color BackgroundColor,
            DropShadow ShadowStyle);
    }
}

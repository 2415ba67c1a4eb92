/*
 * Declares positional record types that group the colors, text styles, corner radius and shadow
 * used by a splash screen page, a profile component shown when the user is not logged in, and a
 * progress card for a currently placed order. Being records, they compare by value.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// Each constructor parameter becomes an init-only property, and all eight must be supplied
        /// when an instance is created.
        /// </summary>
        public record SplashScreenPageStyle(Color InitialViewBackgroundColor,
            Color ContentBackgroundColor,
            Style ContentHeaderTextStyle,
            Color ContentHeaderTextColor,
            Style ContentDescriptionTextStyle,
            Color ContentDescriptionTextColor,
            Color IndicatorUnselectedColor,
            Color IndicatorSelectedColor);

        public record ProfileNotLoggedInComponentStyle(CornerRadius ImageRadius, 
            Style TextStyle, 
            Color TextColor);

        public partial record CurrentlyPlacedOrderStepProgressCardStyle(Color BackgroundColor,
            DropShadow Shadow,
            Style HeaderTextStyle,
            Color HeaderTextColor,
            Style OrderNumberTextStyle,
            Color OrderNumberTextColor);
    }
}

/*
 * Collects unfocused, focused and error underline colors with an error text color and style into
 * one immutable value.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// Two instances with equal members compare equal, because records use value equality.
        /// </summary>
        public record PasswordEntryStyle(
            Color UnfocusedUnderlineColor,
            Color FocusedUnderlineColor,
            Color ErrorUnderlineColor,
            Color ErrorTextColor,
            Style ErrorTextStyle);
    }
}

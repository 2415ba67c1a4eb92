/*
 * Collects underline colors for the unfocused, focused, error and success states, plus prefix,
 * button, hint and error text appearance, into one immutable value.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// There are eleven positional members, so constructor arguments must follow this exact
        /// order.
        /// </summary>
        public record MainEntryStyle(
            Color UnfocusedUnderlineColor,
            Color FocusedUnderlineColor,
            Color ErrorUnderlineColor,
            Color SuccessUnderlineColor,
            Color PrefixTextColor,
            Style PrefixTextStyle,
            Color ButtonBackgroundColor,
            Color HintTextColor,
            Style HintTextStyle,
            Color ErrorTextColor,
            Style ErrorTextStyle);
    }
}

/*
 * Holds the unchecked, checked and error colors for a radio button as one immutable value.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        public record RadioButtonStyle(
            Color UncheckedColor,
            Color CheckedColor,
            Color ErrorColor);
    }
}

/*
 * Holds only the unfocused and focused underline colors for an entry as one immutable value.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        public record SimpleEntryStyle(
            Color UnfocusedUnderlineColor,
            Color FocusedUnderlineColor);
    }
}

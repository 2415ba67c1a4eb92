/*
 * Bundles the colors and text Style objects for picker, editor and profile member header controls
 * into immutable positional records nested in Styles. Nullable reference types are on, so every
 * Style parameter is declared non-null.
 */
#nullable enable
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// Xamarin.Forms.Color is written with global:: because, inside this namespace, a bare
        /// Xamarin would resolve to SolbeLio.Xamarin first. Positional records take constructor
        /// arguments in exactly this order and compare by value. The two stroke colors separate the
        /// focused and unfocused states.
        /// </summary>
        public record SolbeLioPickerStyle(global::Xamarin.Forms.Color PlaceholderTextColor,
                                                Style PlaceholderTextStyle,
                                                global::Xamarin.Forms.Color PickerTextColor,
                                                global::Xamarin.Forms.Color PickerTitleColor,
                                                Style PickerTextStyle,
                                                global::Xamarin.Forms.Color UnfocusedStrokeColor,
                                                global::Xamarin.Forms.Color FocusedStrokeColor);

        public partial record SolbeLioDatePickerStyle;

        /// <summary>
        /// Unlike the picker, this record has two placeholder text styles, one for when the editor
        /// is empty and one for when it holds content.
        /// </summary>
        public record SolbeLioSimpleEditorStyle(global::Xamarin.Forms.Color PlaceholderTextColor,
                                                        Style EmptyPlaceHolderTextStyle,
                                                        Style FilledPlaceholderTextStyle,
                                                        Style ContentTextStyle,
                                                        global::Xamarin.Forms.Color ContentTextColor,
                                                        global::Xamarin.Forms.Color UnfocusedStrokeColor,
                                                        global::Xamarin.Forms.Color FocusedStrokeColor);

        /// <summary>
        /// Pairs each header text style with its own color: one pair for the member name, one for
        /// the card number.
        /// </summary>
        public record ProfilePageMemberHeaderComponentStyle(global::Xamarin.Forms.Color BackgroundColor,
                                                            Style MemberNameTextStyle,
                                                            global::Xamarin.Forms.Color MemberNameTextColor,
                                                            Style CardNumberTextStyle,
                                                            global::Xamarin.Forms.Color CardNumberTextColor);
    }
}

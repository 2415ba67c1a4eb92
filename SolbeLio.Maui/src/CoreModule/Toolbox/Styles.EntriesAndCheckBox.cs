using Color = Microsoft.Maui.Graphics.Color;

#nullable enable
namespace SolbeLio.Maui.CoreModule.Toolbox;
/// <summary>
/// Container for reset styles
/// </summary>
public abstract partial record Styles
{
    /// <summary>
    /// Represents the visual style settings for a password entry control, including colors and text styles.
    /// </summary>
    /// <remarks>Use this style to customize the appearance of password entry fields, such as underline
    /// colors and error message formatting.</remarks>
    public record PasswordEntryStyle(
        Color? UnfocusedUnderlineColor,
        Color? FocusedUnderlineColor,
        Color? ErrorUnderlineColor,
        Color? ErrorTextColor,
        Style? ErrorTextStyle)
    {
        /// <summary>
        /// Gets or initializes the color used for the entry underline when the field is unfocused.
        /// </summary>
        public Color? UnfocusedUnderlineColor { get; init; } = UnfocusedUnderlineColor;

        /// <summary>
        /// Gets or initializes the color used for the underline when the entry field is focused.
        /// </summary>
        public Color? FocusedUnderlineColor { get; init; } = FocusedUnderlineColor;

        /// <summary>
        /// Gets or initializes the color used for the underline when the entry field is in an error state.
        /// </summary>
        public Color? ErrorUnderlineColor { get; init; } = ErrorUnderlineColor;

        /// <summary>
        /// Gets or initializes the color used to display error messages.
        /// </summary>
        public Color? ErrorTextColor { get; init; } = ErrorTextColor;

        /// <summary>
        /// Gets or initializes the style to apply to error text.
        /// </summary>
        public Style? ErrorTextStyle { get; init; } = ErrorTextStyle;
    }

    /// <summary>
    /// Represents the visual style settings for a main entry UI component, including colors and text styles for various
    /// states.
    /// </summary>
    /// <remarks>Use this style to customize the appearance of entry fields and related UI elements based on
    /// their state, such as focused, error, or success. This style can be applied to controls that require
    /// consistent theming for input fields and feedback messages.</remarks>
    public record MainEntryStyle(
        Color UnfocusedUnderlineColor,
        Color FocusedUnderlineColor,
        Color ErrorUnderlineColor,
        Color SuccessUnderlineColor,
        Color ButtonBackgroundColor,
        Color HintTextColor,
        Style HintTextStyle,
        Color ErrorTextColor,
        Style ErrorTextStyle)
    {
        /// <summary>
        /// Gets or initializes the color used for the entry underline when the field is unfocused.
        /// </summary>
        public Color UnfocusedUnderlineColor  { get; init; } = UnfocusedUnderlineColor;

        /// <summary>
        /// Gets or initializes the color used for the entry underline when the field is focused and editable.
        /// </summary>
        public Color FocusedUnderlineColor { get; init; } = FocusedUnderlineColor;

        /// <summary>
        /// Gets or initializes the color used for the field underline when the entry is in an error state.
        /// </summary>
        public Color ErrorUnderlineColor  { get; init; } = ErrorUnderlineColor;

        /// <summary>
        /// Gets or initializes the color used for the underline when a successful condition is met.
        /// </summary>
        public Color SuccessUnderlineColor { get; init; } = SuccessUnderlineColor;

        /// <summary>
        /// Gets or initializes the color used for the button background.
        /// </summary>
        public Color ButtonBackgroundColor { get; init; } = ButtonBackgroundColor;

        /// <summary>
        /// Gets or initializes the color used for hint text.
        /// </summary>
        public Color HintTextColor { get; init; } = HintTextColor;

        /// <summary>
        /// Gets or initializes the style to apply to hint text.
        /// </summary>
        public Style HintTextStyle { get; init; } = HintTextStyle;

        /// <summary>
        /// Gets or initializes the color used to display error messages.
        /// </summary>
        public Color ErrorTextColor { get; init; } = ErrorTextColor;

        /// <summary>
        /// Gets or initializes the style to apply to error text.
        /// </summary>
        public Style ErrorTextStyle { get; init; } = ErrorTextStyle;
    }

    /// <summary>
    /// Represents the visual style settings for a checkbox control, including colors, text styles, and layout options.
    /// </summary>
    /// <remarks>Use this style to customize the appearance of a checkbox, such as text colors and margins.
    /// All properties are initialized in the constructor and are read-only after creation.</remarks>
    /// <param name="HeaderTextColor">The color of the header text.</param>
    /// <param name="HeaderTextStyle">The style to apply to the header text.</param>
    /// <param name="DescriptionTextColor">The color of the description text.</param>
    /// <param name="DescriptionTextStyle">The style to apply to the description text.</param>
    /// <param name="ErrorTextColor">The color of the error text.</param>
    /// <param name="ErrorTextStyle">The style to apply to the error text.</param>
    /// <param name="RadioButtonMargin">The margin to apply to the radio button element.</param>
    public record CheckBoxStyle(
        Color HeaderTextColor,
        Style HeaderTextStyle,
        Color DescriptionTextColor,
        Style DescriptionTextStyle,
        Color ErrorTextColor,
        Style ErrorTextStyle,
        Thickness RadioButtonMargin)
    {
        /// <summary>
        /// Gets or initializes the color used for the header text.
        /// </summary>
        public Color HeaderTextColor { get; init; } = HeaderTextColor;

        /// <summary>
        /// Gets or initializes the style to apply to header text.
        /// </summary>
        public Style HeaderTextStyle { get; init; } = HeaderTextStyle;

        /// <summary>
        /// Gets or initializes the color used for the description text.
        /// </summary>
        public Color DescriptionTextColor { get; init; } = DescriptionTextColor;

        /// <summary>
        /// Gets or initializes the style to apply to description text.
        /// </summary>
        public Style DescriptionTextStyle { get; init; } = DescriptionTextStyle;

        /// <summary>
        /// Gets or initializes the color used to display error messages.
        /// </summary>
        public Color ErrorTextColor { get; init; } = ErrorTextColor;

        /// <summary>
        /// Gets or initializes the style to apply to error text.
        /// </summary>
        public Style ErrorTextStyle { get; init; } = ErrorTextStyle;

        /// <summary>
        /// Gets or initializes the margin between the radio button and its label.
        /// </summary>
        public Thickness RadioButtonMargin { get; init; } = RadioButtonMargin;
    }

    /// <summary>
    /// Represents the visual style settings for a mobile number entry control, including colors, text styles, and
    /// picker appearance.
    /// </summary>
    /// <remarks>Use this style to customize the appearance of mobile number entry fields in your application,
    /// including the color and typography of country code text, placeholders, and interactive picker elements. This
    /// style can be applied to controls that support phone number input, such as country code pickers and text entry
    /// fields.</remarks>
    public record MobileNumberEntryStyle(
        Color CountryCodeTextColor,
        Color PlaceholderTextColor,
        Style PlaceholderTextStyle,
        Style PlaceholderSmallTextStyle,
        Color LockedCountryCodeTextColor,
        Color LockedDownArrowTintColor,
        Style CountryCodesPickerStyle,
        GridLength CountryCodesPickerWidth,
        Color HintTextColor,
        Style HintTextStyle,
        Color ErrorTextColor,
        Style ErrorTextStyle,
        Color InputTextColor,
        Color DisabledInputTextColor,
        Style InputTextStyle,
        Color ButtonBackgroundColor)
    {
        /// <summary>
        /// Gets or initializes the color used for the country code text.
        /// </summary>
        public Color CountryCodeTextColor { get; init; } = CountryCodeTextColor;

        /// <summary>
        /// Gets or initializes the color used to display the placeholder text that appears before a country code is
        /// selected.
        /// </summary>
        public Color PlaceholderTextColor { get; init; } = PlaceholderTextColor;

        /// <summary>
        /// Gets or initializes the style applied to the placeholder text that appears before a country code is selected.
        /// </summary>
        public Style PlaceholderTextStyle { get; init; } = PlaceholderTextStyle;

        /// <summary>
        /// Gets or initializes the style applied to the placeholder text that appears before a country code is selected.
        /// </summary>
        public Style PlaceholderSmallTextStyle { get; init; } = PlaceholderSmallTextStyle;

        /// <summary>
        /// Gets or initializes the color used for display of the country code when the associated field is locked or
        /// not editable.
        /// </summary>
        public Color LockedCountryCodeTextColor { get; init; } = LockedCountryCodeTextColor;

        /// <summary>
        /// Gets or initializes the color used to tint the downward-pointing arrow displayed on the locked country code
        /// drop-down control.
        /// </summary>
        public Color LockedDownArrowTintColor { get; init; } = LockedDownArrowTintColor;

        /// <summary>
        /// Gets or initializes the style applied to the country codes picker control.
        /// </summary>
        /// <remarks>Use this style to customize the appearance of the country codes picker, such as setting
        /// background color, border thickness, or font properties.</remarks>
        public Style CountryCodesPickerStyle { get; init; } = CountryCodesPickerStyle;

        /// <summary>
        /// Gets or initializes the width of the country codes picker control.
        /// </summary>
        public GridLength CountryCodesPickerWidth { get; init; } = CountryCodesPickerWidth;

        /// <summary>
        /// Gets or initializes the color used for hint text.
        /// </summary>
        public Color HintTextColor { get; init; } = HintTextColor;

        /// <summary>
        /// Gets or initializes the style to apply to hint text.
        /// </summary>
        public Style HintTextStyle { get; init; } = HintTextStyle;

        /// <summary>
        /// Gets or initializes the color used to display error messages.
        /// </summary>
        public Color ErrorTextColor { get; init; } = ErrorTextColor;

        /// <summary>
        /// Gets or initializes the style to apply to error text.
        /// </summary>
        public Style ErrorTextStyle { get; init; } = ErrorTextStyle;

        /// <summary>
        /// Gets or initializes the color used for input text within the control.
        /// </summary>
        public Color InputTextColor { get; init; } = InputTextColor;

        /// <summary>
        /// Gets or initializes the color used for input text when the control is disabled.
        /// </summary>
        public Color DisabledInputTextColor { get; init; } = DisabledInputTextColor;

        /// <summary>
        /// Gets or initializes the style applied to input text in the user interface.
        /// </summary>
        /// <remarks>Set this property to customize the appearance of input text, such as font, color, or
        /// size, using a predefined style object. This can be useful for maintaining a consistent look and feel across
        /// the application or for accessibility purposes.</remarks>
        public Style InputTextStyle { get; init; } = InputTextStyle;

        /// <summary>
        /// Gets or initializes the color used for the button background.
        /// </summary>
        public Color ButtonBackgroundColor { get; init; } = ButtonBackgroundColor;
    }
}

using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

/// <summary>
/// Defines a styles resource
/// </summary>
public abstract partial record Styles {
    /// <summary>
    /// Defines set of styles for <see cref="SolbeLioCheckBox"/> components
    /// </summary>
    public record CheckBoxStyle(
        Color HeaderTextColor,
        Style HeaderTextStyle,
        Color DescriptionTextColor,
        Style DescriptionTextStyle,
        Color ErrorTextColor,
        Style ErrorTextStyle
    );

    /// <summary>
    /// Defines set of styles for <see cref="SolbeLioMobileNumberEntry"/> components
    /// </summary>
    public record MobileNumberEntryStyle(
        Color CountryCodeTextColor,
        Color LockedCountryCodeTextColor,
        Color LockedDownArrowTintColor,
        Style CountryCodesPickerStyle,
        GridLength CountryCodesPickerWidth,
        Color HintColor,
        Style HintTextStyle
    );

    /// <summary>
    /// Defines set of styles for <see cref="SolbeLioDatePicker"/> components
    /// </summary>
    public partial record SolbeLioDatePickerStyle(
        string Format,
        Color PlaceholderTextColor,
        Color DateTextColor,
        Color DisabledDateTextColor,
        Color ClearButtonTextColor,
        Color UnfocusedStrokeColor,
        Color FocusedStrokeColor,
        Color ErrorStrokeColor,
        Color SuccessStrokeColor,
        Color HintTextColor,
        Style DateTextStyle,
        Style EmptyPlaceholderTextStyle,
        Style FilledPlaceholderTextStyle,
        Style ClearButtonTextStyle,
        Style HintTextStyle,
        Color ErrorTextColor,
        Style ErrorTextStyle
    );
}

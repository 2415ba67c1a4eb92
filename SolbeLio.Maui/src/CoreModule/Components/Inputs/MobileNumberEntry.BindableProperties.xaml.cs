/*
 * Declares the bindable properties through which a mobile number entry exchanges its country list,
 * selected country, validation state, hint, error text, optional button and lock state with
 * bindings. Each property is built by a generic helper from a lambda naming the CLR property.
 * Where changes matter to the control, a callback forwards them to an instance handler on the
 * control, whose reference arrives as the callback tuple's first element.
 */
using ApiService.DTO.LoyaltyApp;
using NORRATEC.Mvvm.Maui.Extensions;
using System.Windows.Input;
using SolbeLio.CoreModule.Enums;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using MITAREL.Core.Collections.Concurrent;

namespace SolbeLio.Maui.CoreModule.Components.Inputs;

public partial class MobileNumberEntry : EntryBase
{
    #region CountryAssignments
    /// <summary>
    /// Both callbacks call the same handler, so either callback the helper fires for this list
    /// makes the control re-run one refresh. The default is null, so the handler can run before any
    /// list is bound.
    /// </summary>
    public static readonly BindableProperty CountryAssignmentsProperty =
        BindablePropertyExtensions.CreateCollectionBindableProperty<MobileNumberEntry, ConcurrentObservableList<LoyaltyAppCountryAssignmentModel>>(
            nameof(CountryAssignments),
            null,
            BindingMode.TwoWay,
            null,
            tuple => tuple.Item1.OnCountryAssignmentsChanged(),
            tuple => tuple.Item1.OnCountryAssignmentsChanged());
    #endregion
    #region SelectedCountryAssignment
    /// <summary>
    /// Built by the one-way-to-source helper with no change callback, so the control is the side
    /// that sets this value for the binding source to read.
    /// </summary>
    public static readonly BindableProperty SelectedCountryAssignmentProperty =
        BindablePropertyExtensions.CreateOneWayToSourceBindableProperty<MobileNumberEntry, LoyaltyAppCountryAssignmentModel>(
            view => view.SelectedCountryAssignment);
    #endregion
    #region ValidationState
    /// <summary>
    /// TwoWay binding with a default of the enum's zero value; the handler receives both the second
    /// and third tuple elements, so it can compare two states rather than only the latest.
    /// </summary>
    public static readonly BindableProperty ValidationStateProperty =
        BindablePropertyExtensions.CreateBindableProperty<MobileNumberEntry, ValidationState>(
            propertyExpression: view => view.ValidationState,
            defaultValue: default,
            defaultBindingMode: BindingMode.TwoWay,
            validateValue: null,
            propertyChanged: tuple => tuple.Item1.OnValidationStateChanged(tuple.Item2, tuple.Item3));
    #endregion
    #region Hint
    /// <summary>
    /// Defaults to an empty string rather than null, unlike ErrorText and ButtonText below.
    /// </summary>
    public static readonly BindableProperty HintProperty =
        BindablePropertyExtensions.CreateBindableProperty<MobileNumberEntry, string>(
            propertyExpression: view => view.Hint,
            defaultValue: string.Empty);
    #endregion
    #region ErrorText
    public static readonly BindableProperty ErrorTextProperty =
        BindablePropertyExtensions.CreateBindableProperty<MobileNumberEntry, string>(
            propertyExpression: view => view.ErrorText,
            defaultValue: default);
    #endregion
    #region HasButton
    /// <summary>
    /// The handler gets only the third tuple element, not the control's old setting.
    /// </summary>
    public static readonly BindableProperty HasButtonProperty =
        BindablePropertyExtensions.CreateBindableProperty<MobileNumberEntry, bool>(
            propertyExpression: view => view.HasButton,
            defaultValue: default,
            propertyChanged: tuple => tuple.Item1.OnHasButtonChanged(tuple.Item3));
    #endregion
    #region ButtonText
    public static readonly BindableProperty ButtonTextProperty =
        BindablePropertyExtensions.CreateBindableProperty<MobileNumberEntry, string>(
            propertyExpression: view => view.ButtonText,
            defaultValue: default);
    #endregion
    #region ButtonCommand
    /// <summary>
    /// Defaults to null, so a button shown without a bound command has nothing to execute.
    /// </summary>
    public static readonly BindableProperty ButtonCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<MobileNumberEntry, ICommand>(
            propertyExpression: view => view.ButtonCommand,
            defaultValue: default);
    #endregion
    #region IsButtonLoading
    public static readonly BindableProperty IsButtonLoadingProperty =
        BindablePropertyExtensions.CreateBindableProperty<MobileNumberEntry, bool>(
            propertyExpression: view => view.IsButtonLoading,
            defaultValue: default);
    #endregion
    #region IsLocked
    /// <summary>
    /// The handler takes no arguments and must read the current IsLocked value from the control
    /// itself.
    /// </summary>
    public static readonly BindableProperty IsLockedProperty =
        BindablePropertyExtensions.CreateBindableProperty<MobileNumberEntry, bool>(
            propertyExpression: view => view.IsLocked,
            defaultValue: default,
            propertyChanged: tuple => tuple.Item1.OnIsLockedChanged());
    #endregion
    #region DefaultCountryAssignment
    /// <summary>
    /// Changes are passed to the handler as the third tuple element; the default is null.
    /// </summary>
    public static readonly BindableProperty DefaultCountryAssignmentProperty =
        BindablePropertyExtensions.CreateBindableProperty<MobileNumberEntry, LoyaltyAppCountryAssignmentModel>(
            propertyExpression: view => view.DefaultCountryAssignment,
            defaultValue: default,
            propertyChanged: tuple => tuple.Item1.OnDefaultCountryAssignmentChange(tuple.Item3));
    #endregion
}

/*
 * Keeps the country picker and the selected country in step by position. The picker's items are
 * rebuilt from CountryAssignments, and a picker index is read back as the assignment at that same
 * index, so both must come from lists in the same order. The picker and size handlers are hooked
 * in OnParentSet. Changes to ValidationState, HasButton and IsLocked drive timed fades.
 */
using System.Reactive.Disposables;
using System.Windows.Input;
using ApiService.DTO.LoyaltyApp;
using MITAREL.Core.Collections.Concurrent;
using SolbeLio.CoreModule.Enums;

namespace SolbeLio.Maui.CoreModule.Components.Inputs;

/// <summary>
/// The CLR side of the entry's bindable properties and what their changes do: the country
/// picker lists the country codes of CountryAssignments and reports the chosen one through
/// SelectedCountryAssignment; a state change fades the old state's parts out and the new one's in;
/// the action button shows while HasButton, the padlock while IsLocked.
/// </summary>
public partial class MobileNumberEntry
{
    /// <summary>
    /// Duration in milliseconds of every fade here; the validation animation splits it into two
    /// halves of 125 ms.
    /// </summary>
    private const uint StateAnimationLength = 250;

    private readonly CompositeDisposable _disposable = new();
    private bool _isDisposed;

    public ConcurrentObservableList<LoyaltyAppCountryAssignmentModel>? CountryAssignments
    {
        get => (ConcurrentObservableList<LoyaltyAppCountryAssignmentModel>?)GetValue(CountryAssignmentsProperty);
        set => SetValue(CountryAssignmentsProperty, value);
    }

    public LoyaltyAppCountryAssignmentModel? SelectedCountryAssignment
    {
        get => (LoyaltyAppCountryAssignmentModel?)GetValue(SelectedCountryAssignmentProperty);
        set => SetValue(SelectedCountryAssignmentProperty, value);
    }

    public LoyaltyAppCountryAssignmentModel? DefaultCountryAssignment
    {
        get => (LoyaltyAppCountryAssignmentModel?)GetValue(DefaultCountryAssignmentProperty);
        set => SetValue(DefaultCountryAssignmentProperty, value);
    }

    public string Hint
    {
        get => (string)GetValue(HintProperty);
        set => SetValue(HintProperty, value);
    }

    public string? ErrorText
    {
        get => (string?)GetValue(ErrorTextProperty);
        set => SetValue(ErrorTextProperty, value);
    }

    public bool HasButton
    {
        get => (bool)GetValue(HasButtonProperty);
        set => SetValue(HasButtonProperty, value);
    }

    public string? ButtonText
    {
        get => (string?)GetValue(ButtonTextProperty);
        set => SetValue(ButtonTextProperty, value);
    }

    public ICommand? ButtonCommand
    {
        get => (ICommand?)GetValue(ButtonCommandProperty);
        set => SetValue(ButtonCommandProperty, value);
    }

    public bool IsButtonLoading
    {
        get => (bool)GetValue(IsButtonLoadingProperty);
        set => SetValue(IsButtonLoadingProperty, value);
    }

    public bool IsLocked
    {
        get => (bool)GetValue(IsLockedProperty);
        set => SetValue(IsLockedProperty, value);
    }

    public override void FocusEntry() => ContentMainEntry.Focus();

    public override void UnfocusEntry() => ContentMainEntry.Unfocus();

    protected override void OnParentSet()
    {
        // The phone number entry carries keyboard, return type, max length and Completed.
        _contentEntry = ContentMainEntry;

        if (Parent is not null && !_isDisposed)
        {
            // Removing before adding leaves a single subscription when OnParentSet runs again, for
            // example after the control moves to a new parent.
            ContentMainEntry.SizeChanged -= OnContentMainEntrySizeChanged;
            ContentMainEntry.SizeChanged += OnContentMainEntrySizeChanged;
            CountryCodesPicker.SelectedIndexChanged -= OnCountryCodesPickerSelectedIndexChanged;
            CountryCodesPicker.SelectedIndexChanged += OnCountryCodesPickerSelectedIndexChanged;
            // ??= keeps any command already set; tapping the country section passes focus to the
            // picker.
            CountrySectionGestureRecognizer.Command ??= new Command(() => CountryCodesPicker.Focus());
        }

        base.OnParentSet();
    }

    /// <summary>
    /// The country section is kept as tall as the entry, so both underlines sit on one line.
    /// </summary>
    private void OnContentMainEntrySizeChanged(object? sender, EventArgs e)
    {
        // Height is -1 before the first layout, and skipping non-positive values keeps the section
        // from taking an unmeasured height.
        if (ContentMainEntry.Height > 0)
        {
            CountryPickerSection.HeightRequest = ContentMainEntry.Height;
        }
    }

    private void OnValidationStateChanged(ValidationState oldState, ValidationState newState)
    {
        if (oldState == newState)
        {
            return;
        }

        // Stops the running state animation by name, so a second change within 250 ms starts fresh
        // instead of overlapping it.
        this.AbortAnimation(nameof(OnValidationStateChanged));

        var animation = new Animation();
        // The first half (0 to 125 ms) runs the animation built for leaving oldState, and the
        // second half the one for entering newState, so the two never run together.
        animation.Add(0, 0.5, GetFadeOutOldControlsAnimation(oldState, newState));
        animation.Add(0.5, 1, GetFadeInNewControlsAnimation(oldState, newState));
        animation.Commit(this, nameof(OnValidationStateChanged), 16, StateAnimationLength);
    }

    private void OnHasButtonChanged(bool hasButton)
    {
        // IsEnabled changes at once while the fade is not awaited, so a button that is fading out
        // no longer takes taps.
        ContentButton.IsEnabled = hasButton;
        ContentButton.FadeTo(hasButton ? 1 : 0, StateAnimationLength);
    }

    private async void OnIsLockedChanged()
    {
        if (IsLocked)
        {
            PadlockImage.IsVisible = true;
            await PadlockImage.FadeTo(1, StateAnimationLength);
            return;
        }

        // IsLocked is read again after the fade: if it turned true meanwhile, the newer call has
        // already made the padlock visible, and this keeps it shown.
        await PadlockImage.FadeTo(0, StateAnimationLength);
        PadlockImage.IsVisible = IsLocked;
    }

    /// <summary>
    /// The picker lists "+prefix" for every country; the one chosen before stays chosen when it is
    /// still listed, else the default country (the one marked default when none is set) is chosen.
    /// </summary>
    private void OnCountryAssignmentsChanged()
    {
        // The indexes below refer to this copy, so later changes to the list cannot shift them; a
        // null list acts as empty.
        var assignments = CountryAssignments?.ToList() ?? [];
        var selected = SelectedCountryAssignment;

        CountryCodesPicker.ItemsSource = assignments.Select(FormatPhonePrefix).ToList();

        // Matched by CountryId, in order: the previous choice, DefaultCountryAssignment, an item
        // with IsDefault, then the first item. Example: previous CountryId 7 is gone and the
        // default CountryId 3 is listed, so the item with CountryId 3 is chosen.
        var toSelect = assignments.FirstOrDefault(assignment => assignment.CountryId == selected?.CountryId)
                       ?? assignments.FirstOrDefault(assignment => assignment.CountryId == DefaultCountryAssignment?.CountryId)
                       ?? assignments.FirstOrDefault(assignment => assignment.IsDefault)
                       ?? assignments.FirstOrDefault();
        // -1 clears the picker for an empty list; a changed index raises SelectedIndexChanged,
        // which updates SelectedCountryAssignment once OnParentSet has hooked it.
        CountryCodesPicker.SelectedIndex = toSelect is null ? -1 : assignments.IndexOf(toSelect);
    }

    private void OnDefaultCountryAssignmentChange(LoyaltyAppCountryAssignmentModel? defaultCountryAssignment)
    {
        var assignments = CountryAssignments?.ToList() ?? [];
        // A default that is null or not in the list leaves the current choice;
        // OnCountryAssignmentsChanged applies it when the list changes.
        var index = assignments.FindIndex(assignment => assignment.CountryId == defaultCountryAssignment?.CountryId);
        if (index >= 0)
        {
            CountryCodesPicker.SelectedIndex = index;
        }
    }

    private void OnCountryCodesPickerSelectedIndexChanged(object? sender, EventArgs e)
    {
        var assignments = CountryAssignments?.ToList() ?? [];
        var index = CountryCodesPicker.SelectedIndex;
        // An index outside the copy, such as -1 after clearing, reports null.
        SelectedCountryAssignment = index >= 0 && index < assignments.Count ? assignments[index] : null;
    }

    /// <summary>
    /// PhonePrefix 44 gives "+44".
    /// </summary>
    private static string FormatPhonePrefix(LoyaltyAppCountryAssignmentModel assignment) => $"+{assignment.PhonePrefix}";
}

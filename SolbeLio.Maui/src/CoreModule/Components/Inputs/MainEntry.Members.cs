using System.ComponentModel;
using System.Windows.Input;
using SolbeLio.CoreModule.Enums;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Components.Buttons;

namespace SolbeLio.Maui.CoreModule.Components.Inputs;

/// <summary>
/// The named parts InitializeComponent builds, the validate command, and what each state change
/// shows: a tick for Success, the alert icon and error text for Error, the loader while
/// Validating; a locked entry shows the padlock, a button entry its button (or its loader while
/// the button is loading).
/// </summary>
public partial class MainEntry
{
    private const uint FadeLength = 250;

    private MainEntry MainEntryHost;
    private PlaceholderEntry ContentPlaceholderEntry;
    private Image GreenTickImage;
    private Image AlertIndicatorImage;
    private Grid ContentButtonContainer;
    private SmallPillButton ContentButton;
    private ContentView ContentButtonLoaderContainer;
    private Image PadlockImage;
    private ContentView LoaderContainer;
    private EntryUnderline EntryUnderline;
    private Label HintLabel;
    private Label ErrorLabel;

    /// <summary>
    /// Runs with the new text on every change of Text.
    /// </summary>
    public static readonly BindableProperty ValidateCommandProperty =
        BindableProperty.Create(nameof(ValidateCommand), typeof(ICommand), typeof(MainEntry));

    public ICommand? ValidateCommand
    {
        get => (ICommand?)GetValue(ValidateCommandProperty);
        set => SetValue(ValidateCommandProperty, value);
    }

    /// <summary>
    /// Whether the inner entry has the focus; its changes are raised as this entry's own.
    /// </summary>
    public bool IsEntryFocused => ContentPlaceholderEntry.IsEntryFocused;

    public override void FocusEntry() => ContentPlaceholderEntry.FocusEntry();

    public override void UnfocusEntry() => ContentPlaceholderEntry.UnfocusEntry();

    protected override void OnTextChanged(string newValue)
    {
        base.OnTextChanged(newValue);

        if (ValidateCommand?.CanExecute(newValue) is true)
        {
            ValidateCommand.Execute(newValue);
        }
    }

    protected override void OnParentSet()
    {
        // The inner entry carries keyboard, return type, max length and the Completed event.
        _contentEntry = ContentPlaceholderEntry;
        base.OnParentSet();
    }

    /// <summary>
    /// The underline follows the inner entry's focus (bound in InitializeComponent); whether it is
    /// drawn at all is IsUnderlineVisible, applied whenever the focus changes, which is also raised
    /// as IsEntryFocused.
    /// </summary>
    private void OnContentPlaceholderEntryPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(PlaceholderEntry.IsEntryFocused))
        {
            EntryUnderline.IsVisible = IsUnderlineVisible;
            OnPropertyChanged(nameof(IsEntryFocused));
        }
    }

    private void OnIsLockedChanged(bool isLocked)
    {
        Fade(PadlockImage, isLocked);
    }

    private void OnHasButtonChanged(bool hasButton)
    {
        Fade(ContentButtonContainer, hasButton);
    }

    private void OnIsButtonLoadingChanged(bool isButtonLoading)
    {
        Fade(ContentButton, !isButtonLoading);
        Fade(ContentButtonLoaderContainer, isButtonLoading);
    }

    private void OnValidationStateChanged(ValidationState oldState, ValidationState newState)
    {
        if (oldState == newState)
        {
            return;
        }

        Fade(LoaderContainer, newState == ValidationState.Validating);
        Fade(GreenTickImage, newState == ValidationState.Success);
        Fade(AlertIndicatorImage, newState == ValidationState.Error);
        // The hint and the error text share one row: one of them shows at a time.
        Fade(ErrorLabel, newState == ValidationState.Error);
        Fade(HintLabel, newState != ValidationState.Error);
    }

    /// <summary>
    /// Fades a part in (made visible first) or out (hidden once transparent).
    /// </summary>
    private void Fade(VisualElement element, bool show)
    {
        element.AbortAnimation(nameof(Fade));

        if (show)
        {
            element.IsVisible = true;
        }

        new Animation(v => element.Opacity = v, element.Opacity, show ? 1 : 0)
            .Commit(element, nameof(Fade), 16, FadeLength, Easing.Linear, (_, cancelled) =>
            {
                if (!show && !cancelled)
                {
                    element.IsVisible = false;
                }
            });
    }
}

/*
 * Declares the bindable properties of MainEntry and their plain C# wrappers, each of which only
 * reads or writes its backing store through GetValue and SetValue. Each BindableProperty is built
 * by a shared helper from a lambda that selects the matching wrapper, optionally with a default
 * and a change callback. The callbacks receive a tuple holding the control and the new value (and
 * the old value for ValidationState), and hand it to instance methods such as OnIsLockedChanged,
 * OnHasButtonChanged and OnIsButtonLoadingChanged. Properties without a callback are only stored
 * here and take effect through whatever reads or binds them.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using System.Windows.Input;
using SolbeLio.CoreModule.Enums;

namespace SolbeLio.Maui.CoreModule.Components.Inputs
{
    public partial class MainEntry
    {
        /// <summary>
        /// Setting a wrapper from code goes through SetValue, so it reaches the same store as a
        /// binding or style and fires the same change callback.
        /// </summary>
        public string Hint
        {
            get => (string)GetValue(HintProperty);
            set => SetValue(HintProperty, value);
        }

        public bool IsLocked
        {
            get => (bool)GetValue(IsLockedProperty);
            set => SetValue(IsLockedProperty, value);
        }

        public ValidationState ValidationState
        {
            get => (ValidationState)GetValue(ValidationStateProperty);
            set => SetValue(ValidationStateProperty, value);
        }

        public string ErrorText
        {
            get => (string)GetValue(ErrorTextProperty);
            set => SetValue(ErrorTextProperty, value);
        }

        public bool HasButton
        {
            get => (bool)GetValue(HasButtonProperty);
            set => SetValue(HasButtonProperty, value);
        }

        public string Prefix
        {
            get => (string)GetValue(PrefixProperty);
            set => SetValue(PrefixProperty, value);
        }

        public string ButtonText
        {
            get => (string)GetValue(ButtonTextProperty);
            set => SetValue(ButtonTextProperty, value);
        }

        public bool IsButtonLoading
        {
            get => (bool)GetValue(IsButtonLoadingProperty);
            set => SetValue(IsButtonLoadingProperty, value);
        }

        public ICommand ButtonCommand
        {
            get => (ICommand)GetValue(ButtonCommandProperty);
            set => SetValue(ButtonCommandProperty, value);
        }

        public object ButtonCommandParameter
        {
            get => (object)GetValue(ButtonCommandParameterProperty);
            set => SetValue(ButtonCommandParameterProperty, value);
        }

        public bool IsUnderlineVisible
        {
            get => (bool)GetValue(IsUnderlineVisibleProperty);
            set => SetValue(IsUnderlineVisibleProperty, value);
        }

        public double PlaceholderHeight
        {
            get => (double)GetValue(PlaceholderHeightProperty);
            set => SetValue(PlaceholderHeightProperty, value);
        }

        public string Mask
        {
            get => (string)GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        /// <summary>
        /// The getter casts the stored object straight to char, so the stored value must be a char.
        /// </summary>
        public char UnMaskedCharacter
        {
            get => (char)GetValue(UnMaskedCharacterProperty);
            set => SetValue(UnMaskedCharacterProperty, value);
        }

        public bool IsNumericOnly
        {
            get => (bool)GetValue(IsNumericOnlyProperty);
            set => SetValue(IsNumericOnlyProperty, value);
        }

        public double EntryHeight
        {
            get => (double)GetValue(EntryHeightProperty);
            set => SetValue(EntryHeightProperty, value);
        }

        /// <summary>
        /// Defaults to an empty string rather than null, so text bound to Hint starts out empty.
        /// </summary>
        public static readonly BindableProperty HintProperty = BindablePropertyExtensions
            .CreateBindableProperty<MainEntry, string>(
                view => view.Hint,
                defaultValue: string.Empty);

        /// <summary>
        /// The callback passes only the new value, so OnIsLockedChanged cannot tell which state it
        /// left. It runs on every change, whether from code or from a binding.
        /// </summary>
        public static readonly BindableProperty IsLockedProperty = BindablePropertyExtensions
            .CreateBindableProperty<MainEntry, bool>(
                view => view.IsLocked,
                defaultValue: false,
                propertyChanged: (tuple) =>
                {
                    tuple.View.OnIsLockedChanged(tuple.NewValue);
                });

        /// <summary>
        /// The callback gets both the old and new state, so a transition such as leaving an error
        /// state can be told apart from entering one. The default is NotValidated, so no validation
        /// styling applies until a state is set.
        /// </summary>
        public static readonly BindableProperty ValidationStateProperty = BindablePropertyExtensions
            .CreateBindableProperty<MainEntry, ValidationState>(
                view => view.ValidationState,
                defaultValue: ValidationState.NotValidated,
                propertyChanged: tuple =>
                {
                    tuple.View.OnValidationStateChanged(
                        oldState: tuple.OldValue,
                        newState: tuple.NewValue);
                });

        /// <summary>
        /// ErrorText has no callback. Changing it alone calls no method in this class, so it only
        /// shows up where it is bound or read.
        /// </summary>
        public static readonly BindableProperty ErrorTextProperty = BindablePropertyExtensions
            .CreateBindableProperty<MainEntry, string>(
                view => view.ErrorText,
                defaultValue: string.Empty);


        /// <summary>
        /// Toggling HasButton runs OnHasButtonChanged with the new flag, for example true when a
        /// binding turns the button on.
        /// </summary>
        public static readonly BindableProperty HasButtonProperty = BindablePropertyExtensions
            .CreateBindableProperty<MainEntry, bool>(
                view => view.HasButton,
                defaultValue: false,
                propertyChanged: (tuple) =>
                {
                    tuple.View.OnHasButtonChanged(tuple.NewValue);
                });


        /// <summary>
        /// No default is passed for Prefix, ButtonText, ButtonCommand, ButtonCommandParameter,
        /// Mask, UnMaskedCharacter or IsNumericOnly, so their starting values come from the
        /// helper's own default.
        /// </summary>
        public static readonly BindableProperty PrefixProperty = BindablePropertyExtensions
            .CreateBindableProperty<MainEntry, string>(
                view => view.Prefix);

        public static readonly BindableProperty ButtonTextProperty = BindablePropertyExtensions
            .CreateBindableProperty<MainEntry, string>(
                view => view.ButtonText);


        /// <summary>
        /// Each change of the loading flag is forwarded to OnIsButtonLoadingChanged with only the
        /// new value.
        /// </summary>
        public static readonly BindableProperty IsButtonLoadingProperty = BindablePropertyExtensions
            .CreateBindableProperty<MainEntry, bool>(
                view => view.IsButtonLoading,
                defaultValue: false,
                propertyChanged: (tuple) =>
                {
                    tuple.View.OnIsButtonLoadingChanged(tuple.NewValue);
                });


        /// <summary>
        /// The command and its parameter are only stored. Nothing in this class invokes the
        /// command.
        /// </summary>
        public static readonly BindableProperty ButtonCommandProperty = BindablePropertyExtensions
          .CreateBindableProperty<MainEntry, ICommand>(
              view => view.ButtonCommand);



        public static readonly BindableProperty ButtonCommandParameterProperty = BindablePropertyExtensions
         .CreateBindableProperty<MainEntry, object>(
             view => view.ButtonCommandParameter);


        /// <summary>
        /// Defaults to true, so the underline shows unless a caller turns it off.
        /// </summary>
        public static readonly BindableProperty IsUnderlineVisibleProperty = BindablePropertyExtensions
            .CreateBindableProperty<MainEntry, bool>(
                view => view.IsUnderlineVisible,
                defaultValue: true);


        /// <summary>
        /// Built with the one-way-to-source factory, unlike the other properties. A binding on
        /// PlaceholderHeight carries the height the control sets out to the bound source, and a
        /// value pushed in from the source is not meant to drive the control.
        /// </summary>
        public static readonly BindableProperty PlaceholderHeightProperty = BindablePropertyExtensions
            .CreateOneWayToSourceBindableProperty<MainEntry, double>(
                view => view.PlaceholderHeight);

        /// <summary>
        /// Mask has no callback, so changing it here calls no method of this class.
        /// </summary>
        public static readonly BindableProperty MaskProperty = BindablePropertyExtensions
            .CreateBindableProperty<MainEntry, string>(
                view => view.Mask);

        public static readonly BindableProperty UnMaskedCharacterProperty = BindablePropertyExtensions
            .CreateBindableProperty<MainEntry, char>(
                view => view.UnMaskedCharacter);

        public static readonly BindableProperty IsNumericOnlyProperty = BindablePropertyExtensions
            .CreateBindableProperty<MainEntry, bool>(
                view => view.IsNumericOnly);

        /// <summary>
        /// Like PlaceholderHeight, this is one-way-to-source, so EntryHeight reports the control's
        /// height outward to a bound view model.
        /// </summary>
        public static readonly BindableProperty EntryHeightProperty = BindablePropertyExtensions
           .CreateOneWayToSourceBindableProperty<MainEntry, double>(
               view => view.EntryHeight);
    }
}

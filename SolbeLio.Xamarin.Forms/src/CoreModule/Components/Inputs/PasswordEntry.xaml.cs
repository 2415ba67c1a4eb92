/*
 * A password input built on EntryBase that animates its underline stroke on focus changes, toggles
 * text masking with a cross-fade between show and hide icons, and fades an error label in or out
 * as the validation state changes. Focus changes reach the control through an Rx subscription on
 * the inner entry's IsEntryFocused property. That subscription is set up in the constructor and
 * held in a CompositeDisposable that a behavior disposes on unload. The error label counts as
 * visible only while ErrorText is non-empty and ValidationState is Error.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using SolbeLio.Xamarin.Forms.CoreModule.Components.BaseComponents;
using SolbeLio.Xamarin.Forms.CoreModule.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using NORRATEC.Extensions;
using NORRATEC.Mvvm.Xamarin.Behaviors;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Toolbox;
using NORRATEC.Mvvm.Xamarin.Extensions;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Inputs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordEntry : EntryBase
    {
        /// <summary>
        /// Holds the focus subscription; DisposeOnUnloadBehavior disposes it when the control
        /// unloads.
        /// </summary>
        private readonly CompositeDisposable _disposable;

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

        public bool IsErrorLabelVisible
            => !string.IsNullOrEmpty(ErrorText) && ValidationState == ValidationState.Error;

        public PasswordEntry()
        {
            InitializeComponent();

            // InitializeComponent creates the named XAML elements, so this assignment must come
            // after it.
            _contentEntry = ContentPlaceholderEntry;

            // Created before SubscribeToObservables, which adds its subscription to this
            // container.
            _disposable = new CompositeDisposable();

            SubscribeToObservables();
            Behaviors.Add(new DisposeOnUnloadBehavior(_disposable));

            PasswordIconTapGestureRecognizer.Command = new Command(OnPasswordIconTappedCommand);
        }

        /// <summary>
        /// Defaults to ValidationState.Default; each change runs the error label fade.
        /// </summary>
        public static readonly BindableProperty ValidationStateProperty
            = BindablePropertyExtensions.CreateBindableProperty<PasswordEntry, ValidationState>(nameof(ValidationState), ValidationState.Default,
                propertyChanged: tuple => tuple.self.OnValidationStateChanged(tuple.oldValue, tuple.newValue));

        /// <summary>
        /// Each ErrorText change recomputes IsErrorLabelVisible and writes the result straight to
        /// the label.
        /// </summary>
        public static readonly BindableProperty ErrorTextProperty
            = BindablePropertyExtensions.CreateTwoWayBindableProperty<PasswordEntry, string>(nameof(ErrorText),
                propertyChanged: tuple => tuple.self.ErrorLabel.IsVisible = tuple.self.IsErrorLabelVisible);

        public void FocusEntry()
        {
            ContentPlaceholderEntry.FocusEntry();
        }

        private void SubscribeToObservables()
        {
            ContentPlaceholderEntry
                .GetPropertyChangedObservable(nameof(ContentPlaceholderEntry.IsEntryFocused))
                .ObserveOn(Scheduler.Default)
                .Select(_ => ContentPlaceholderEntry.IsEntryFocused)
                .Subscribe(OnEntryFocusChanged)
                .DisposeWith(_disposable);
        }

        private void OnEntryFocusChanged(bool isEntryFocused)
        {
            // While in Error, focus changes leave the stroke untouched.
            if (ValidationState == ValidationState.Error)
            {
                return;
            }

            if (isEntryFocused)
            {
                var animation = new Animation(Stroke.ColorToCallback(Styles.PasswordEntry.FocusedUnderlineColor), 0, 1);

                // Committing under the same name "StrokeAnimation" replaces any stroke animation
                // still running, so quick focus toggles don't stack.
                animation.Commit(this, "StrokeAnimation", length: 300);
                return;
            }

            var animation1 = new Animation(Stroke.ColorToCallback(Styles.PasswordEntry.UnfocusedUnderlineColor), 0, 1);

            animation1.Commit(this, "StrokeAnimation", length: 300);
        }

        private void OnPasswordIconTappedCommand()
        {
            // When masked, the first half fades the show icon from its current opacity to 0 and
            // unmasks the text once that half ends. The second half fades the hide icon in. Each
            // half takes about 125 of the 250 ms.
            if (ContentPlaceholderEntry.IsPassword)
            {
                var animation = new Animation();

                animation.Add(0, 0.5, new Animation(v => ShowPasswordIcon.Opacity = v,
                    ShowPasswordIcon.Opacity, 0, finished: () => ContentPlaceholderEntry.IsPassword = false));

                animation.Add(0.5, 1, new Animation(v => HidePasswordIcon.Opacity = v,
                    HidePasswordIcon.Opacity, 1));

                animation.Commit(this, "PasswordIconAnimation", length: 250);
                return;
            }

            // Mirror case: the hide icon fades out, masking is restored, then the show icon fades
            // in.
            var animation1 = new Animation();

            animation1.Add(0, 0.5, new Animation(v => HidePasswordIcon.Opacity = v,
                HidePasswordIcon.Opacity, 0, finished: () => ContentPlaceholderEntry.IsPassword = true));

            animation1.Add(0.5, 1, new Animation(v => ShowPasswordIcon.Opacity = v,
                ShowPasswordIcon.Opacity, 1));

            animation1.Commit(this, "PasswordIconAnimation", length: 250);
        }

        private void OnValidationStateChanged(ValidationState oldValue, ValidationState newValue)
        {
            // Leaving Error fades the label from its current opacity to 0 over 200 ms, then hides
            // it, whatever the new state is.
            if (oldValue == ValidationState.Error)
            {
                var animation1 = new Animation(v => ErrorLabel.Opacity = v, ErrorLabel.Opacity, 0,
                    finished: () => ErrorLabel.IsVisible = false);

                animation1.Commit(this, "ChangedValidationStateAnimation", length: 200);

                return;
            }

            if (newValue == ValidationState.Error)
            {
                // Notifies listeners of IsErrorLabelVisible before the fade-in. The fade runs from
                // the label's current opacity, so it continues smoothly if a fade-out was
                // interrupted.
                OnPropertyChanged(nameof(IsErrorLabelVisible));

                var animation = new Animation(v => ErrorLabel.Opacity = v, ErrorLabel.Opacity, 1);

                animation.Commit(this, "ChangedValidationStateAnimation", length: 200);
            }
        }
    }
}

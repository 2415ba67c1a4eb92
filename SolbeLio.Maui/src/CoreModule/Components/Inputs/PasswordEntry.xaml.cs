/*
 * A password input that wraps an inner entry, animates its underline on focus changes, swaps show
 * and hide icons while toggling masking, and fades an error area in and out with the validation
 * state. The constructor builds the visual tree, hands the inner entry to the base class and
 * subscribes to the inner entry's focus property. The focus subscription and each animation are
 * added to one composite disposable, which Dispose releases. Focus animations are skipped while
 * the state is Error.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using SolbeLio.CoreModule.Enums;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Extensions;
using SolbeLio.Maui.CoreModule.Helpers;
using SolbeLio.Maui.CoreModule.Toolbox;
using NORRATEC.Mvvm.Maui.Extensions;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.CoreModule.Components.Inputs;

/// <summary>
/// Класс, представляющий собой компонент ввода пароля, наследуемый от EntryBase и совмещающий в себе поле для ввода пароля с иконками для показа/скрытия пароля.
/// </summary>
public partial class PasswordEntry : EntryBase
{
    /// <summary>
    /// Holds the focus subscription and every animation the control creates. It is released in
    /// Dispose(bool).
    /// </summary>
    private readonly CompositeDisposable _disposable;

    /// <summary>
    /// Guards Dispose so that the composite is released only on the first call.
    /// </summary>
    private bool _isDisposed;


    #region Dependency Properties

    /// <summary>
    /// Dependency свойство ValidationState.
    /// </summary>
    public static readonly BindableProperty ValidationStateProperty = BindablePropertyExtensions.CreateBindableProperty<PasswordEntry, ValidationState>(nameof(ValidationState),
                                                                                                                                                           ValidationState.NotValidated,
                                                                                                                                                           BindingMode.OneWay,
                                                                                                                                                           propertyChanged: tuple => tuple.View.OnValidationStateChanged(tuple.OldValue,
                                                                                                                                                                                                              tuple.NewValue));

    #endregion


    #region Properties

    /// <summary>
    /// Получение и задание состояния валидации компонента.
    /// </summary>
    public ValidationState ValidationState
    {
        // Changes reach OnValidationStateChanged with both the old and the new value. The default
        // is NotValidated.
        get => (ValidationState)GetValue(ValidationStateProperty);
        set => SetValue(ValidationStateProperty, value);
    }

    /// <summary>
    /// Dependency свойство ErrorText.
    /// </summary>
    public static readonly BindableProperty ErrorTextProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<PasswordEntry, string?>(nameof(ErrorText),
                                                                                                                                               propertyChanged: tuple => tuple.View.ErrorContent.IsVisible =
                                                                                                                                                                     tuple.View.IsErrorLabelVisible);

    /// <summary>
    /// Текст ошибки валидации.
    /// </summary>
    public string? ErrorText
    {
        // Each change re-evaluates the error area's visibility. It shows only when the text is
        // non-empty and the state is Error, so setting an empty string while in Error hides it at
        // once.
        get => (string?)GetValue(ErrorTextProperty);
        set => SetValue(ErrorTextProperty, value);
    }

    /// <summary>
    /// Получение флага, отвечающего за видимость error label.
    /// </summary>
    public bool IsErrorLabelVisible => !string.IsNullOrEmpty(ErrorText) && ValidationState == ValidationState.Error;

    #endregion


    /// <summary>
    /// Конструктор. Инициализирует все компоненты на странице.
    /// </summary>
    public PasswordEntry()
    {
        // Must run first, because it creates ContentPlaceholderEntry, the icons, ErrorContent and
        // the tap recognizer that the following lines use.
        InitializeComponent();

        _contentEntry = ContentPlaceholderEntry;

        // Created before subscribing, because SubscribeToObservables adds its subscription to this
        // collection.
        _disposable = new CompositeDisposable();

        SubscribeToObservables();

        // Tapping the icon area runs the masking toggle animation.
        PasswordIconTapGestureRecognizer.Command = new Command(OnPasswordIconTappedCommand);
    }


    public override void FocusEntry()
    {
        // Focus requests go to the inner entry rather than to this wrapper.
        ContentPlaceholderEntry.FocusEntry();
    }


    public override void UnfocusEntry()
    {
        ContentPlaceholderEntry.UnfocusEntry();
    }


    private void SubscribeToObservables()
    {
        // Fires on every IsEntryFocused change of the inner entry and reads its current value. The
        // immediate scheduler runs the handler synchronously on the thread that raised the change.
        ContentPlaceholderEntry.GetPropertyChangedObservable(nameof(ContentPlaceholderEntry.IsEntryFocused))
                               .ObserveOn(Scheduler.Immediate)
                               .Select(_ => ContentPlaceholderEntry.IsEntryFocused)
                               .Subscribe(OnEntryFocusChanged)
                               .DisposeWith(_disposable);
    }


    private void OnEntryFocusChanged(bool isEntryFocused)
    {
        // While the state is Error, focus changes leave the underline untouched.
        if (ValidationState is ValidationState.Error)
        {
            return;
        }

        if (isEntryFocused)
        {
            // Animates Stroke toward the focused color over 300 ms in 16 ms frames. Both branches
            // use the animation name "StrokeAnimation" on this control.
            new Animation(Stroke.ColorToCallback(Styles.PasswordEntry.FocusedUnderlineColor)).DisposeWith(_disposable).Commit(this, "StrokeAnimation", 16u, 300u);
        }
        else
        {
            new Animation(Stroke.ColorToCallback(Styles.PasswordEntry.UnfocusedUnderlineColor)).DisposeWith(_disposable).Commit(this, "StrokeAnimation", 16u, 300u);
        }
    }


    private void OnPasswordIconTappedCommand()
    {
        // When the text is masked, the show icon fades out over the first 125 ms of the 250 ms.
        // The text is unmasked when that half ends, and then the hide icon fades in over the last
        // 125 ms. The else branch mirrors this.
        if (ContentPlaceholderEntry.IsPassword)
        {
            var animation = new Animation();

            // Starts from the current opacity, so a tap during a running animation continues from
            // the icon's present opacity.
            animation.Add(0, 0.5, new Animation(v => ShowPasswordIcon.Opacity = v, ShowPasswordIcon.Opacity, 0, finished: () => ContentPlaceholderEntry.IsPassword = false));
            animation.Add(0.5, 1, new Animation(v => HidePasswordIcon.Opacity = v, HidePasswordIcon.Opacity, 1));
            animation.DisposeWith(_disposable).Commit(this, "PasswordIconAnimation", 16u, 250u);
        }
        else
        {
            var animation = new Animation();

            // Masking is restored only after the hide icon has faded out.
            animation.Add(0, 0.5, new Animation(v => HidePasswordIcon.Opacity = v, HidePasswordIcon.Opacity, 0, finished: () => ContentPlaceholderEntry.IsPassword = true));
            animation.Add(0.5, 1, new Animation(v => ShowPasswordIcon.Opacity = v, ShowPasswordIcon.Opacity, 1));
            animation.DisposeWith(_disposable).Commit(this, "PasswordIconAnimation", 16u, 250u);
        }
    }


    private void OnValidationStateChanged(ValidationState oldValue, ValidationState newValue)
    {
        // Leaving Error fades ErrorContent to 0 over 200 ms and then hides it. The method returns
        // without looking at the new value.
        if (oldValue is ValidationState.Error)
        {
            new Animation(errorContentCallback, ErrorContent.Opacity, 0, finished: errorContentAfterHideCloseAction).DisposeWith(_disposable)
                                                                                                                      .Commit(this,
                                                                                                                              "ChangedValidationStateAnimation",
                                                                                                                              16,
                                                                                                                              200);

            return;
        }

        // A change between two non-error states does nothing here.
        if (newValue is not ValidationState.Error)
        {
            return;
        }

        // ErrorContent is shown first, before its opacity rises to 1. It is set as the ErrorText
        // change and the fade-out set it: once set from code, its binding no longer updates it.
        ErrorContent.IsVisible = IsErrorLabelVisible;
        // Raises opacity from its current value to 1. If ErrorText is empty, the area stays hidden
        // even though its opacity rises.
        new Animation(hideErrorContentCallback, ErrorContent.Opacity, 1).DisposeWith(_disposable).Commit(this, "ChangedValidationStateAnimation", 16, 200);
    }


    protected override void Dispose(bool disposing)
    {
        // A repeated call skips releasing the composite but still reaches base.Dispose.
        if (!_isDisposed)
        {
            _isDisposed = true;

            if (disposing)
            {
                // Releases the focus subscription and every animation added so far.
                _disposable.Dispose();
            }
        }

        base.Dispose(disposing);
    }


    void errorContentCallback(double v)
    {
        // Sets the opacity on each frame of the fade-out that starts when leaving Error.
        ErrorContent.Opacity = v;
    }

    void errorContentAfterHideCloseAction()
    {
        // Runs when the fade-out finishes, so the area is hidden only after it has become fully
        // transparent.
        ErrorContent.IsVisible = false;
    }

    void hideErrorContentCallback(double v)
    {
        // Sets the opacity on each frame of the fade-in that starts on entering Error.
        ErrorContent.Opacity = v;
    }

}

/*
 * Shows a text caption and swaps it for a Lottie loader while IsLoading is true. The bindable
 * properties hold the caption, the command and its parameter, the side padding and the loading
 * flag; changes to SidePadding and IsLoading are forwarded to private handlers. Setting IsLoading
 * true fades the caption out and the loader in. Setting it false lets the loader finish its
 * current pass, and OnLoaderFinishedAnimation then fades back. Each fade animation is added to a
 * CompositeDisposable, which Dispose releases once.
 */
using System;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls;
using System.Reactive.Disposables;
using System.Windows.Input;
using SolbeLio.Maui.CoreModule.Behaviors;
using SolbeLio.Maui.CoreModule.Toolbox;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

public sealed partial class OutlinedPillButton : ContentView, IDisposable
{
    /// <summary>
    /// Both fades are committed under this one name on this owner, so a new commit replaces a fade
    /// still running under it rather than letting the two fight over the opacities.
    /// </summary>
    private const string LoadingStateChangedAnimationName = "LoadingStateChangedAnimation";
    /// <summary>
    /// Total length in milliseconds passed to Commit, so each half of a two-step fade lasts 100 ms.
    /// </summary>
    private const uint LoadingStateChangedAnimationDuration = 200u;

    /// <summary>
    /// Collects every fade animation this button creates so that they are all released together in
    /// Dispose.
    /// </summary>
    private readonly CompositeDisposable _disposable;

    private bool _isDisposed;

    public static readonly BindableProperty TextProperty = BindablePropertyExtensions.CreateBindableProperty<OutlinedPillButton, string>(
        nameof(Text), 
        string.Empty
    );

    public static readonly BindableProperty SidePaddingProperty = BindablePropertyExtensions.CreateBindableProperty<OutlinedPillButton, double>(
        nameof(SidePadding), 
        defaultValue: 0d,
        propertyChanged: tuple => 
        {
            // Only the new value is used; the previous padding value in the tuple is ignored.
            tuple.Item1.OnSidePaddingChanged(tuple.Item3);
        }
    );

    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<OutlinedPillButton, ICommand>(
        nameof(Command), 
        (ICommand?)null
    );

    public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<OutlinedPillButton, object>(
        nameof(CommandParameter), 
        (object?)null
    );

    public static readonly BindableProperty IsLoadingProperty = BindablePropertyExtensions.CreateBindableProperty<OutlinedPillButton, bool>(
        nameof(IsLoading), 
        defaultValue: false,
        propertyChanged: tuple => 
        {
            tuple.Item1.OnIsLoadingChanged(tuple.Item3);
        }
    );

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public double SidePadding
    {
        get => (double)GetValue(SidePaddingProperty);
        set => SetValue(SidePaddingProperty, value);
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object? CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    public OutlinedPillButton() : base()
    {
        InitializeComponent();

        _disposable = new CompositeDisposable();
    }

    private void OnSidePaddingChanged(double newValue)
    {
        // Only the left and right insets change and the top and bottom are kept, so padding (4, 8,
        // 4, 8) with SidePadding 16 becomes (16, 8, 16, 8).
        ContentBorderView.Padding = new Thickness(newValue, ContentBorderView.Padding.Top, newValue, ContentBorderView.Padding.Bottom);
    }

    private void OnIsLoadingChanged(bool isLoading)
    {
        if (isLoading)
        {
            // Restart mode makes each repeat begin again from the first frame, and Start begins
            // playback before the loader has faded in.
            Loader.RepeatMode = SkiaSharp.Extended.UI.Controls.SKLottieRepeatMode.Restart;
            Loader.Start();

            // Within the 200 ms, the first half takes the caption from its current opacity to 0
            // and the second half takes the loader to 1, so the two never show at once.
            var animation = new Animation();

            animation.Add(0d, 0.5d, 
                new Animation(
                    v => TextLabel.Opacity = v, 
                    TextLabel.Opacity, 
                    0d
                )
            );

            animation.Add(0.5d, 1d, 
                new Animation(
                    v => Loader.Opacity = v, 
                    Loader.Opacity, 
                    1d
                )
            );

            // The animation is added to _disposable first, then started with the shared name and
            // duration.
            animation
                    .DisposeWith(_disposable)
                    .Commit(
                        owner: this,
                        name: LoadingStateChangedAnimationName,
                        length: LoadingStateChangedAnimationDuration
                    );
        }

        // Runs for both states: while loading the spinner loops; when loading ends it finishes its
        // current pass, and the Loader's AnimationCompleted handler then plays the fade back to the
        // caption.
        Loader.RepeatCount = isLoading ? -1 : 0;
    }

    /// <summary>
    /// This is the reverse of the loading fade. It starts from the current opacities, so it also
    /// works if the earlier fade was cut short.
    /// </summary>
    void OnLoaderFinishedAnimation(object sender, EventArgs e)
    {
        var animation = new Animation();

        animation.Add(0d, 0.5d, 
            new Animation(
                v => Loader.Opacity = v, 
                Loader.Opacity, 
                0d
            )
        );

        animation.Add(0.5d, 1d, 
            new Animation(
                v => TextLabel.Opacity = v, 
                TextLabel.Opacity, 
                1d
            )
        );

        animation
                .DisposeWith(_disposable)
                .Commit(
                    owner: this,
                    name: LoadingStateChangedAnimationName,
                    length: LoadingStateChangedAnimationDuration
                );
    }

    /// <summary>
    /// _isDisposed makes repeated calls do nothing, and the composite is disposed only when
    /// disposing is true.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    /// <summary>
    /// Releases the tracked animations; the button is sealed, so no subclass cleanup has to run.
    /// </summary>
    public void Dispose()
    {
        Dispose(disposing: true);
    }
}

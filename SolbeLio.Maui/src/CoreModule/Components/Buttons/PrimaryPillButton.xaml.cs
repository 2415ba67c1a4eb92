/*
 * Implements a pill-shaped button whose bindable properties drive its XAML parts: Text and the
 * command properties are exposed for binding, SidePadding rewrites the horizontal padding of
 * TextLabel, and IsLoading cross-fades between TextLabel and the Lottie Loader. Each IsLoading
 * change builds a two-phase opacity animation, passes it to a CompositeDisposable through
 * DisposeWith and commits it under one shared name. Disposing the control disposes that composite
 * once, and later Dispose calls do nothing.
 */
using System.Reactive.Disposables;
using System.Windows.Input;
using SolbeLio.CoreModule.Toolbox;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

public sealed partial class PrimaryPillButton : ContentView, IDisposable
{
    public static readonly BindableProperty TextProperty
        = BindablePropertyExtensions.CreateBindableProperty<PrimaryPillButton, string>(
            nameof(Text), string.Empty);

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// The propertyChanged callback passes the third tuple item to OnSidePaddingChanged on the
    /// control held in the first item.
    /// </summary>
    public static readonly BindableProperty SidePaddingProperty
        = BindablePropertyExtensions.CreateBindableProperty<PrimaryPillButton, double>(
            nameof(SidePadding),
            defaultValue: 0d,
            propertyChanged: static tuple => tuple.Item1.OnSidePaddingChanged(tuple.Item3));

    public double SidePadding
    {
        get => (double)GetValue(SidePaddingProperty);
        set => SetValue(SidePaddingProperty, value);
    }

    public static readonly BindableProperty CommandProperty
        = BindablePropertyExtensions.CreateBindableProperty<PrimaryPillButton, ICommand>(
            nameof(Command), null);

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public static readonly BindableProperty CommandParameterProperty
        = BindablePropertyExtensions.CreateBindableProperty<PrimaryPillButton, object>(
            nameof(CommandParameter), null);

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public static readonly BindableProperty IsLoadingProperty
        = BindablePropertyExtensions.CreateBindableProperty<PrimaryPillButton, bool>(
            nameof(IsLoading),
            defaultValue: false,
            propertyChanged: static tuple => tuple.Item1.OnIsLoadingChanged(tuple.Item3));

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    public PrimaryPillButton()
    {
        InitializeComponent();
        _disposable = new CompositeDisposable();
    }

    /// <summary>
    /// Only the left and right sides change, while top and bottom are copied from the current
    /// padding, so a SidePadding of 12 on padding (0,4,0,4) gives (12,4,12,4).
    /// </summary>
    private void OnSidePaddingChanged(double newValue)
    {
        TextLabel.Padding = new Thickness(newValue, TextLabel.Padding.Top, newValue, TextLabel.Padding.Bottom);
    }

    private const string LoadingStateChangedAnimationName = "LoadingStateChangedAnimation";
    /// <summary>
    /// Length in milliseconds of the whole cross-fade, so each 0.5 half gets about 100 ms.
    /// </summary>
    private const uint LoadingStateChangedAnimationDuration = 200;

    /// <summary>
    /// Both branches start each fade from the current opacity rather than a fixed value, so
    /// toggling IsLoading mid-transition continues from where the views are instead of jumping.
    /// </summary>
    private void OnIsLoadingChanged(bool isLoading)
    {
        if (isLoading)
        {
            // Restart repeat mode keeps the Lottie animation looping for as long as loading lasts.
            Loader.RepeatMode = SkiaSharp.Extended.UI.Controls.SKLottieRepeatMode.Restart;

            Loader.Start();

            var animation = new Animation();
            // The first half hides the label and the second half shows the loader, so the two are
            // never faded in at the same time.
            animation.Add(0.0, 0.5, new Animation(v => TextLabel.Opacity = v, TextLabel.Opacity, 0));
            animation.Add(0.5, 1.0, new Animation(v => Loader.Opacity = v, Loader.Opacity, 1));

            animation.DisposeWith(_disposable)
                     .Commit(this, LoadingStateChangedAnimationName,
                     length: LoadingStateChangedAnimationDuration);
        }
        else
        {
            // The loader stops at once, before its fade-out begins.
            Loader.Stop();

            var animation = new Animation();
            animation.Add(0.0, 0.5, new Animation(v => Loader.Opacity = v, Loader.Opacity, 0));
            animation.Add(0.5, 1.0, new Animation(v => TextLabel.Opacity = v, TextLabel.Opacity, 1));

            animation.DisposeWith(_disposable)
                     .Commit(this, LoadingStateChangedAnimationName,
                     length: LoadingStateChangedAnimationDuration);
        }
    }

    /// <summary>
    /// Collects the animations passed to DisposeWith and is disposed in Dispose(bool).
    /// </summary>
    private readonly CompositeDisposable _disposable;

    private bool _isDisposed;

    /// <summary>
    /// The _isDisposed guard turns repeated calls into no-ops, and the flag is set even when
    /// disposing is false.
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

    public void Dispose()
    {
        Dispose(true);
    }
}

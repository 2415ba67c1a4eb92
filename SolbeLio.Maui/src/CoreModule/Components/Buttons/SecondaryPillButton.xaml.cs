/*
 * Shows a pill-shaped button whose text label is swapped for a looping Lottie loader while
 * IsLoading is true. Bindable properties drive it through change callbacks: SidePadding rewrites
 * the horizontal padding of the border, and IsLoading starts the loader and cross-fades the label
 * out. Turning loading off only stops the loop; the fade back to the label runs from
 * OnLoaderFinishedAnimation once the loader completes. Every committed animation is collected in a
 * composite disposable released by Dispose.
 */
using System.Reactive.Disposables;
using System.Windows.Input;

using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

public sealed partial class SecondaryPillButton : IDisposable
{
    /// <summary>
    /// Both cross-fades share this handle name, so committing one replaces any fade still running
    /// on this control.
    /// </summary>
    private const string LoadingStateChangedAnimationName = "LoadingStateChangedAnimation";
    /// <summary>
    /// Total fade length in milliseconds; each half of a cross-fade gets 100 ms.
    /// </summary>
    private const uint LoadingStateChangedAnimationDuration = 200;
    private bool _isDisposed;

    /// <summary>
    /// Grows by one animation per loading start and loader finish until Dispose.
    /// </summary>
    private readonly CompositeDisposable _disposable = new();

    public SecondaryPillButton()
    {
        InitializeComponent();
    }

    public static readonly BindableProperty TextProperty = BindablePropertyExtensions.CreateBindableProperty<SecondaryPillButton, string>(
        propertyName: nameof(Text),
        defaultValue: string.Empty);

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// Changing it rewrites only the left and right padding; top and bottom keep their current
    /// values.
    /// </summary>
    public static readonly BindableProperty SidePaddingProperty = BindablePropertyExtensions.CreateBindableProperty<SecondaryPillButton, double>(
        propertyName: nameof(SidePadding),
        defaultValue: 0,
        propertyChanged: (tuple) => tuple.View.OnSidePaddingChanged(tuple.NewValue));

    public double SidePadding
    {
        get => (double)GetValue(SidePaddingProperty);
        set => SetValue(SidePaddingProperty, value);
    }

    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<SecondaryPillButton, ICommand>(
        propertyName: nameof(Command));

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<SecondaryPillButton, object?>(
        propertyName: nameof(CommandParameter));

    public object? CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    /// <summary>
    /// Only a change to true starts the loader and fade; false just ends the loop.
    /// </summary>
    public static readonly BindableProperty IsLoadingProperty = BindablePropertyExtensions.CreateBindableProperty<SecondaryPillButton, bool>(
        propertyName: nameof(IsLoading), 
        defaultValue: false, 
        propertyChanged: tuple => tuple.View.OnIsLoadingChanged(tuple.NewValue));

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    private void OnSidePaddingChanged(double newValue)
    {
        // For example, SidePadding 12 on padding (4,8,4,8) gives (12,8,12,8).
        ContentBorderView.Padding = new Thickness(
            left: newValue,
            top: ContentBorderView.Padding.Top,
            right: newValue,
            bottom: ContentBorderView.Padding.Bottom);
    }

    private void OnIsLoadingChanged(bool isLoading)
    {
        // A change to false only ends the loop after the current pass. The label comes back only
        // when the loader raises AnimationCompleted.
        Loader.RepeatCount = isLoading ? -1 : 0;

        if(isLoading)
        {
            Loader.RepeatMode = SkiaSharp.Extended.UI.Controls.SKLottieRepeatMode.Restart;
            Loader.Start();

            // Children start from the current opacities, so a half-finished fade continues without
            // a jump.
            var animation = new Animation();

            // The label fades out over the first 100 ms, then the loader fades in over the next
            // 100 ms.
            animation.Add(0, 0.5, new Animation(v => TextLabel.Opacity = v, TextLabel.Opacity, 0));
            animation.Add(0.5, 1, new Animation(v => Loader.Opacity = v, Loader.Opacity, 1));

            animation.DisposeWith(_disposable).Commit(this, LoadingStateChangedAnimationName, 16, LoadingStateChangedAnimationDuration, null, null, null);
        }        
    }

    /// <summary>
    /// Mirrors the loading fade: the loader fades out first, then the label returns.
    /// </summary>
    private void OnLoaderFinishedAnimation(object sender, EventArgs e)
    {
        var animation = new Animation();

        animation.Add(0, 0.5, new Animation(v => Loader.Opacity = v, Loader.Opacity, 0));
        animation.Add(0.5, 1, new Animation(v => TextLabel.Opacity = v, TextLabel.Opacity, 1));

        animation.DisposeWith(_disposable).Commit(this, LoadingStateChangedAnimationName, 16, LoadingStateChangedAnimationDuration, null, null, null);
    }

    private void Dispose(bool disposing)
    {
        // Repeated calls return here, so the collection is disposed at most once.
        if(_isDisposed)
            return;

        if(disposing)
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

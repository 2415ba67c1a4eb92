/*
 * Shows either a static image or a looping Lottie animation, chosen by the Type of the bound
 * ImageLottieSource. Each Source change rebuilds Content. A Lottie view is also kept in a field,
 * so later IsAnimating changes can start or stop it on the main thread. The IsAnimating value
 * already set is copied in when the view is built.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.Maui.CoreModule.Components.BaseComponents;

public class ImageLottieComponent : ContentView
{
    public static readonly BindableProperty SourceProperty = BindablePropertyExtensions.CreateBindableProperty<ImageLottieComponent, ImageLottieSource>(
        nameof(Source),
        default,
        propertyChanged: (tuple) => tuple.Item1.OnSourceChanged(tuple.Item3)
    );

    public static readonly BindableProperty IsAnimatingProperty = BindablePropertyExtensions.CreateBindableProperty<ImageLottieComponent, bool>(nameof(IsAnimating), false,
        propertyChanged: (tuple) => tuple.Item1.OnIsAnimatingChanged(tuple.Item3));

    /// <summary>
    /// Holds the most recently built Lottie view. It is not cleared when Source switches to an
    /// image.
    /// </summary>
    private SolbeLioLottieView _animationView;

    public bool IsAnimating
    {
        get => (bool)GetValue(IsAnimatingProperty);
        set => SetValue(IsAnimatingProperty, value);
    }

    public ImageLottieSource Source
    {
        get => (ImageLottieSource)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    private void OnSourceChanged(ImageLottieSource source)
    {
        // Content is replaced outright on every change. A Lottie source gets a new view that loops
        // forever (RepeatCount -1, restarting each cycle). Any other Type leaves the component
        // empty.
        Content = source.Type switch
        {
            ImageLottieSourceType.Image => new Image
            {
                Source = source.Path
            },
            ImageLottieSourceType.Lottie => _animationView = new SolbeLioLottieView
            {
                Source = new SkiaSharp.Extended.UI.Controls.SKFileLottieImageSource
                {
                    File = source.Path
                },
                IsAnimationEnabled = IsAnimating,
                RepeatCount = -1,
                RepeatMode = SkiaSharp.Extended.UI.Controls.SKLottieRepeatMode.Restart
            },
            _ => null
        };
    }

    private void OnIsAnimatingChanged(bool isAnimating)
    {
        // IsAnimating set before any Lottie source exists is applied when the view is created.
        if (_animationView is null)
            return;

        // The view update is posted to the main thread. The lambda captures the new value, so each
        // queued call applies the value from its own change.
        MITAREL.Core.Abstractions.MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(() =>
        {
            if (isAnimating)
                _animationView.IsAnimationEnabled = true;
            else
                _animationView.IsAnimationEnabled = false;
        });
    }
}

using SkiaSharp.Extended.UI.Controls;

namespace SolbeLio.Maui.CoreModule.Components.BaseComponents;

/// <summary>
/// The app's Lottie view: an SKLottieView that can be told to play its animation from the start.
/// </summary>
public class SolbeLioLottieView : SKLottieView
{
    /// <summary>
    /// Rewinds to the first frame and plays.
    /// </summary>
    public void Start()
    {
        Progress = TimeSpan.Zero;
        IsAnimationEnabled = true;
    }
}

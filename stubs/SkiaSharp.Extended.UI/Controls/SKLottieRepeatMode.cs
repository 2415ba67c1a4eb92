// Stand-in for SkiaSharp.Extended.UI: what a Lottie animation does when it reaches its end and repeats.
namespace SkiaSharp.Extended.UI.Controls;

public enum SKLottieRepeatMode
{
    /// <summary>
    /// Starts again from the beginning.
    /// </summary>
    Restart,

    /// <summary>
    /// Plays back to the beginning, then forward again, and so on.
    /// </summary>
    Reverse
}

// Stand-in for SkiaSharp.Extended.UI: where a Lottie view gets its animation from.
namespace SkiaSharp.Extended.UI.Controls;

public abstract class SKLottieImageSource
{
    /// <summary>
    /// Reads the animation and returns its length.
    /// </summary>
    internal abstract Task<TimeSpan> LoadDurationAsync();
}

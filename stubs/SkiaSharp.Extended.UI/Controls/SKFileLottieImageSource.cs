// Stand-in for SkiaSharp.Extended.UI: a Lottie animation file packaged with the app.
using System.Text.Json;

namespace SkiaSharp.Extended.UI.Controls;

/// <summary>
/// File names a Lottie JSON file among the app's packaged files. Its length is (op - ip) / fr
/// seconds, read from the file's out point, in point and frame rate.
/// </summary>
public class SKFileLottieImageSource : SKLottieImageSource
{
    public string? File { get; set; }

    internal override async Task<TimeSpan> LoadDurationAsync()
    {
        if (string.IsNullOrEmpty(File))
        {
            throw new InvalidOperationException("No Lottie file is named.");
        }

        await using var stream = await FileSystem.Current.OpenAppPackageFileAsync(File);
        using var document = await JsonDocument.ParseAsync(stream);

        var root = document.RootElement;
        var frameRate = root.GetProperty("fr").GetDouble();
        var frames = root.GetProperty("op").GetDouble() - root.GetProperty("ip").GetDouble();

        return TimeSpan.FromSeconds(frames / frameRate);
    }
}

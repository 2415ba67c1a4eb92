/*
 * An immutable pairing of a path with an ImageLottieSourceType; the constructor takes the path
 * first and the type second.
 */
using SolbeLio.CoreModule.Enums;

namespace SolbeLio.CoreModule.Models;

public readonly struct ImageLottieSource
{
    public ImageLottieSourceType Type { get; }
    public string Path { get; }

    public ImageLottieSource(string path, ImageLottieSourceType type)
    {
        Path = path;
        Type = type;
    }
}

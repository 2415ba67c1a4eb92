using System.Text;
using MITAREL.Agnostics;

namespace SolbeLio.CoreModule.Toolbox;
/// <summary>
/// INTERNAL datatype. DO NOT USE 
/// Represents a path to an audio file.
/// </summary>
public abstract record AudioPaths
{
    /// <summary>
    /// Set only by its initializer, so SplashScreenAudioPath is empty unless the set held in
    /// Current overrides SplashScreenAudioPathInner.
    /// </summary>
    private readonly string _splashScreenAudioPath = String.Empty;

    /// <summary>
    /// DO NOT USE. Will be removed in future 
    /// Represents a current audios collection
    /// </summary>
    public static AudioPaths Current { get; set; } = new AppSounds();

    /// <summary>
    /// Represents an sound of a loader
    /// </summary>
    public static string SplashScreenAudioPath => Current.SplashScreenAudioPathInner;

    /// <summary>
    /// DO NOT USE. Will be removed in future. 
    /// Represents an individual audio
    /// </summary>
    protected virtual string SplashScreenAudioPathInner => _splashScreenAudioPath;
    /// <summary>
    /// DO NOT USE. Will be removed in future. 
    /// Overrides the ToString() method
    /// </summary>
    public override string ToString()
    {
        var stringBuilder = new StringBuilder();
        stringBuilder.Append(nameof(AudioPaths));
        stringBuilder.Append(" { ");
        // The space follows only when PrintMembers wrote a member, so with none the result is
        // "AudioPaths { }".
        if (PrintMembers(stringBuilder))
            stringBuilder.Append(' ');
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }
}

namespace SolbeLio.CoreModule.Toolbox;

/// <summary>
/// The audio set in use until the brand assigns its own to <see cref="AudioPaths.Current"/>: no
/// sounds.
/// </summary>
public sealed record AppSounds : AudioPaths;

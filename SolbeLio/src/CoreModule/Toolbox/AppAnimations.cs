namespace SolbeLio.CoreModule.Toolbox;

/// <summary>
/// The animation set in use until the brand assigns its own to <see cref="AnimationPaths.Current"/>:
/// the loaders under the file names every brand ships, and no step animation.
/// </summary>
public sealed record AppAnimations : AnimationPaths
{
    protected override string WhiteSpinnerLoaderInner => "WhiteSpinnerLoader.json";
    protected override string ColouredSpinnerLoaderInner => "ColouredSpinnerLoader.json";
    protected override string SplashScreenLoaderInner => "SplashScreenLoader.json";
    protected override string CurrentStepProgressBarStepInner => string.Empty;
}

/*
 * Gives the shared AnimationPaths record this brand's animation file names by overriding its
 * protected name properties.
 */
using SolbeLio.CoreModule.Toolbox;

namespace SelmeTra.Maui.BrandSpecificObjects;

public sealed record BrandAnimationPaths : AnimationPaths
{
    protected override string WhiteSpinnerLoaderInner { get; } = "WhiteSpinnerLoader.json";
    protected override string ColouredSpinnerLoaderInner { get; } = "ColouredSpinnerLoader.json";
    protected override string SplashScreenLoaderInner { get; } = "SplashScreenLoader.json";
    /// <summary>
    /// With no initializer this name stays null for the life of the record.
    /// </summary>
    protected override string CurrentStepProgressBarStepInner { get; }
    /// <summary>
    /// Reuses the coloured spinner file rather than a separate animation.
    /// </summary>
    protected override string LoginSocialMemberLoaderInner { get; } = "ColouredSpinnerLoader.json";
    protected override string OrderConfigBagAnimationInner { get; } = "Bag.json";
    protected override string OrderScheduleClockAnimationInner { get; } = "Clock.json";
}

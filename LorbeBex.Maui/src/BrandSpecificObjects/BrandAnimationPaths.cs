using SolbeLio.CoreModule.Toolbox;

namespace LorbeBex.Maui.BrandSpecificObjects;

/// <inheritdoc />
public sealed record BrandAnimationPaths : AnimationPaths
{
    /// <inheritdoc />
    protected override string WhiteSpinnerLoaderInner { get; } = "WhiteSpinnerLoader.json";
	
    /// <inheritdoc />
    protected override string ColouredSpinnerLoaderInner { get; } = "ColouredSpinnerLoader.json";
	
    /// <inheritdoc />
    protected override string SplashScreenLoaderInner { get; } = "SplashScreenLoader.json";

    /// <inheritdoc />
    protected override string CurrentStepProgressBarStepInner { get; }

    /// <inheritdoc />
    protected override string LoginSocialMemberLoaderInner { get; } = "ColouredSpinnerLoader.json";
	
    /// <inheritdoc />
    protected override string SuccessAnimationInner { get; } = "Success.json";

    /// <inheritdoc />
    protected override string LocationAnimationInner { get; } = "Location.json";

    /// <inheritdoc />
    protected override string OrderConfigBagAnimationInner { get; } = "Bag.json";

    /// <inheritdoc />
    protected override string OrderScheduleClockAnimationInner { get; } = "Clock.json";
}

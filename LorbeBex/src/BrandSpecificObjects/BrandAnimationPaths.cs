/*
 * Gives the brand's spinner and splash animation JSON paths to the shared AnimationPaths base by
 * overriding its protected inner properties.
 */
using SolbeLio.CoreModule.Toolbox;

namespace LorbeBex.BrandSpecificObjects
{
    public sealed record BrandAnimationPaths : AnimationPaths
    {
        protected override string WhiteSpinnerLoaderInner { get; } = "Animations/WhiteSpinnerLoader.json";
        protected override string ColouredSpinnerLoaderInner { get; } = "Animations/ColouredSpinnerLoader.json";
        protected override string SplashScreenLoaderInner { get; } = "Animations/SplashScreenLoader.json";
        /// <summary>
        /// Uses the same file as the coloured spinner, so both loaders look alike.
        /// </summary>
        protected override string LoginSocialMemberLoaderInner { get; } = "Animations/ColouredSpinnerLoader.json";
    }
}

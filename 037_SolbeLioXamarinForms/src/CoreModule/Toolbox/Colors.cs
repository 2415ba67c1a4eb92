using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Colors
    {
        /// <summary>
        /// Must be set to a concrete theme before any static colour is read; each static getter
        /// reads through Current and throws NullReferenceException while it is null.
        /// </summary>
        public static Colors Current { get; set; }

        /// <summary>
        /// Each static colour forwards to the matching Inner member of Current, so swapping Current
        /// changes every colour read afterwards. Values already captured by bindings or styles do
        /// not update.
        /// </summary>
        public static Color BrandPrimary                   => Current.BrandPrimaryInner;
        public static Color BrandSecondary                 => Current.BrandSecondaryInner;
        public static Color BrandAlt                       => Current.BrandAltInner;
        public static Color BrandRewards                   => Current.BrandRewardsInner;

        public static Color SurfacePrimary                 => Current.SurfacePrimaryInner;
        public static Color SurfaceMinimal                 => Current.SurfaceMinimalInner;
        public static Color SurfaceSecondary               => Current.SurfaceSecondaryInner;
        public static Color SurfaceInvert                  => Current.SurfaceInvertInner;
        public static Color SurfaceBrandPrimary            => Current.SurfaceBrandPrimaryInner;
        public static Color SurfaceBrandPrimaryLight       => Current.SurfaceBrandPrimaryLightInner;
        public static Color SurfaceBrandSecondary          => Current.SurfaceBrandSecondaryInner;
        public static Color SurfaceBrandSecondaryLight     => Current.SurfaceBrandSecondaryLightInner;
        public static Color SurfaceBrandAlt                => Current.SurfaceBrandAltInner;
        public static Color SurfaceBrandRewards            => Current.SurfaceBrandRewardsInner;
        public static Color SurfaceSuccess                 => Current.SurfaceSuccessInner;
        public static Color SurfaceError                   => Current.SurfaceErrorInner;
        public static Color SurfaceWarning                 => Current.SurfaceWarningInner;
        public static Color SurfaceBackdrop                => Current.SurfaceBackdropInner;
        public static Color SurfaceBrandRewardsLight       => Current.SurfaceBrandRewardsLightInner;

        public static Color TextPrimary                    => Current.TextPrimaryInner;
        public static Color TextDark                       => Current.TextDarkInner;
        public static Color TextMedium                     => Current.TextMediumInner;
        public static Color TextLight                      => Current.TextLightInner;
        public static Color TextInvert                     => Current.TextInvertInner;
        public static Color TextBrandPrimary               => Current.TextBrandPrimaryInner;
        public static Color TextBrandSecondary             => Current.TextBrandSecondaryInner;
        public static Color TextBrandAlt                   => Current.TextBrandAltInner;
        public static Color TextBrandRewards               => Current.TextBrandRewardsInner;
        public static Color TextSuccess                    => Current.TextSuccessInner;
        public static Color TextError                      => Current.TextErrorInner;
        public static Color TextLink                       => Current.TextLinkInner;

        public static Color IconPrimary                    => Current.IconPrimaryInner;
        public static Color IconDark                       => Current.IconDarkInner;
        public static Color IconMedium                     => Current.IconMediumInner;
        public static Color IconDisabled                   => Current.IconDisabledInner;
        public static Color IconInvert                     => Current.IconInvertInner;
        public static Color IconBrandPrimary               => Current.IconBrandPrimaryInner;
        public static Color IconBrandSecondary             => Current.IconBrandSecondaryInner;
        public static Color IconBrandRewards               => Current.IconBrandRewardsInner;
        public static Color IconBrandAlt                   => Current.IconBrandAltInner;
        public static Color IconSuccess                    => Current.IconSuccessInner;
        public static Color IconError                      => Current.IconErrorInner;
        public static Color IconWarning                    => Current.IconWarningInner;

        public static Color BorderPrimary                  => Current.BorderPrimaryInner;
        public static Color BorderMedium                   => Current.BorderMediumInner;
        public static Color BorderLight                    => Current.BorderLightInner;
        public static Color BorderXLight                   => Current.BorderXLightInner;
        public static Color BorderInvert                   => Current.BorderInvertInner;
        public static Color BorderBrandPrimary             => Current.BorderBrandPrimaryInner;
        public static Color BorderBrandSecondary           => Current.BorderBrandSecondaryInner;
        public static Color BorderBrandAlt                 => Current.BorderBrandAltInner;
        public static Color BorderBrandRewards             => Current.BorderBrandRewardsInner;
        public static Color BorderSuccess                  => Current.BorderSuccessInner;
        public static Color BorderError                    => Current.BorderErrorInner;

        public static Color ComponentPrimaryBackground        => Current.ComponentPrimaryBackgroundInner;
        public static Color ComponentPrimaryBackgroundPressed => Current.ComponentPrimaryBackgroundPressedInner;

        public static Color ComponentSecondaryBackground       => Current.ComponentSecondaryBackgroundInner;
        public static Color ComponentSecondaryBackgroundPressed => Current.ComponentSecondaryBackgroundPressedInner;

        public static Color ComponentPrimaryText               => Current.ComponentPrimaryTextInner;
        public static Color ComponentSecondaryText             => Current.ComponentSecondaryTextInner;

        public static Color ComponentSurfacePrimary            => Current.ComponentSurfacePrimaryInner;

        public static Color ShimmerBackgroundGradientColor     => Current.ShimmerBackgroundGradientColorInner;
        public static Color ShimmerForegroundGradientColor     => Current.ShimmerForegroundGradientColorInner;

        /// <summary>
        /// Defaults a theme may override. The backdrop hex uses eight digits, with the first pair
        /// as alpha, giving a partly transparent dark overlay.
        /// </summary>
        protected virtual Color SurfaceBackdropInner               { get; } = Color.FromHex("#CC1E1E1E");
        protected virtual Color ShimmerBackgroundGradientColorInner { get; } = Color.FromHex("#F8F8F8");
        protected virtual Color ShimmerForegroundGradientColorInner { get; } = Color.FromHex("#F0F0F0");
    }
}

/*
 * Exposes a theme's palette as static Color properties. Each property reads the matching protected
 * member of whatever instance Current holds at the moment of the read. A theme is a concrete
 * record derived from this one: it must override every abstract member to compile, and it may
 * override the virtual defaults at the end. Nothing is cached, so reassigning Current changes what
 * every later read returns. No change notification is raised, though, and colors already handed
 * out stay as they were. Current must be assigned before the first color is read.
 */
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox
{
    public abstract partial record Colors
    {
        /// <summary>
        /// Starts out null, so reading any color property before a theme instance is assigned
        /// throws NullReferenceException. The setter is public and has no guard: the last
        /// assignment wins for all callers, and assigning null brings back the same failure.
        /// </summary>
        public static Colors Current { get; set; }

        /// <summary>
        /// Each accessor is an expression body, so it dereferences Current on every call. For
        /// example, BrandPrimary read before and after Current is switched to another theme returns
        /// each theme's own BrandPrimaryInner.
        /// </summary>
        public static Color BrandPrimary                   => Current.BrandPrimaryInner;
        public static Color BrandSecondary                 => Current.BrandSecondaryInner;
        public static Color BrandAlt                       => Current.BrandAltInner;
        public static Color BrandRewards                   => Current.BrandRewardsInner;

        /// <summary>
        /// Surface colors. Most map to abstract members, but SurfaceBackdrop and SurfaceErrorLight
        /// map to virtual members that have a fallback, so a theme may leave those two out.
        /// </summary>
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
        /// <summary>
        /// Reads a virtual member; if the active theme does not override it, the base default
        /// declared at the end of the record is returned.
        /// </summary>
        public static Color SurfaceBackdrop                => Current.SurfaceBackdropInner;
        public static Color SurfaceBrandRewardsLight       => Current.SurfaceBrandRewardsLightInner;
        /// <summary>
        /// The fallback calls SurfaceErrorInner virtually, so a theme that overrides only
        /// SurfaceErrorInner changes both this color and SurfaceError at once.
        /// </summary>
        public static Color SurfaceErrorLight              => Current.SurfaceErrorLightInner;

        /// <summary>
        /// Text colors. Each static name pairs one-to-one with a protected member carrying the
        /// Inner suffix. A new token needs all three pieces: the public accessor, the protected
        /// member and an override in each concrete theme.
        /// </summary>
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

        /// <summary>
        /// Icon tokens map one-to-one like the others. There is no fallback between groups, so
        /// IconError and TextError can differ even within one theme.
        /// </summary>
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

        /// <summary>
        /// Border colors. Every one maps to an abstract member, so each theme supplies all eleven.
        /// </summary>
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

        /// <summary>
        /// Component tokens come in normal and pressed pairs. The pressed value is a separate
        /// member, not derived from the normal one, so a theme has to set both.
        /// </summary>
        public static Color ComponentPrimaryBackground        => Current.ComponentPrimaryBackgroundInner;
        public static Color ComponentPrimaryBackgroundPressed => Current.ComponentPrimaryBackgroundPressedInner;

        public static Color ComponentSecondaryBackground       => Current.ComponentSecondaryBackgroundInner;
        public static Color ComponentSecondaryBackgroundPressed => Current.ComponentSecondaryBackgroundPressedInner;

        public static Color ComponentPrimaryText               => Current.ComponentPrimaryTextInner;
        public static Color ComponentSecondaryText             => Current.ComponentSecondaryTextInner;

        public static Color ComponentSurfacePrimary            => Current.ComponentSurfacePrimaryInner;

        /// <summary>
        /// Shimmer colors map to virtual members with fixed defaults, so only themes that want a
        /// different shimmer need to override them.
        /// </summary>
        public static Color ShimmerBackgroundGradientColor     => Current.ShimmerBackgroundGradientColorInner;
        public static Color ShimmerForegroundGradientColor     => Current.ShimmerForegroundGradientColorInner;

        /// <summary>
        /// What each brand theme sets (the brand records override every one).
        /// </summary>
        protected abstract Color BrandPrimaryInner { get; }
        protected abstract Color BrandSecondaryInner { get; }
        protected abstract Color BrandAltInner { get; }
        protected abstract Color BrandRewardsInner { get; }
        /// <summary>
        /// None of the abstract members has a body. A non-abstract derived record that leaves any
        /// of them out fails to compile, which is how a missing token is caught.
        /// </summary>
        protected abstract Color SurfacePrimaryInner { get; }
        protected abstract Color SurfaceMinimalInner { get; }
        protected abstract Color SurfaceSecondaryInner { get; }
        protected abstract Color SurfaceInvertInner { get; }
        protected abstract Color SurfaceBrandPrimaryInner { get; }
        protected abstract Color SurfaceBrandPrimaryLightInner { get; }
        protected abstract Color SurfaceBrandSecondaryInner { get; }
        protected abstract Color SurfaceBrandSecondaryLightInner { get; }
        protected abstract Color SurfaceBrandAltInner { get; }
        protected abstract Color SurfaceBrandRewardsInner { get; }
        protected abstract Color SurfaceSuccessInner { get; }
        protected abstract Color SurfaceErrorInner { get; }
        protected abstract Color SurfaceWarningInner { get; }
        /// <summary>
        /// SurfaceBrandRewardsLightInner is required, whereas its counterpart
        /// SurfaceErrorLightInner has a fallback.
        /// </summary>
        protected abstract Color SurfaceBrandRewardsLightInner { get; }
        protected abstract Color TextPrimaryInner { get; }
        protected abstract Color TextDarkInner { get; }
        protected abstract Color TextMediumInner { get; }
        protected abstract Color TextLightInner { get; }
        protected abstract Color TextInvertInner { get; }
        protected abstract Color TextBrandPrimaryInner { get; }
        protected abstract Color TextBrandSecondaryInner { get; }
        protected abstract Color TextBrandAltInner { get; }
        protected abstract Color TextBrandRewardsInner { get; }
        protected abstract Color TextSuccessInner { get; }
        protected abstract Color TextErrorInner { get; }
        protected abstract Color TextLinkInner { get; }
        protected abstract Color IconPrimaryInner { get; }
        protected abstract Color IconDarkInner { get; }
        protected abstract Color IconMediumInner { get; }
        protected abstract Color IconDisabledInner { get; }
        protected abstract Color IconInvertInner { get; }
        protected abstract Color IconBrandPrimaryInner { get; }
        protected abstract Color IconBrandSecondaryInner { get; }
        protected abstract Color IconBrandRewardsInner { get; }
        protected abstract Color IconBrandAltInner { get; }
        protected abstract Color IconSuccessInner { get; }
        protected abstract Color IconErrorInner { get; }
        protected abstract Color IconWarningInner { get; }
        protected abstract Color BorderPrimaryInner { get; }
        protected abstract Color BorderMediumInner { get; }
        protected abstract Color BorderLightInner { get; }
        protected abstract Color BorderXLightInner { get; }
        protected abstract Color BorderInvertInner { get; }
        protected abstract Color BorderBrandPrimaryInner { get; }
        protected abstract Color BorderBrandSecondaryInner { get; }
        protected abstract Color BorderBrandAltInner { get; }
        protected abstract Color BorderBrandRewardsInner { get; }
        protected abstract Color BorderSuccessInner { get; }
        protected abstract Color BorderErrorInner { get; }
        protected abstract Color ComponentPrimaryBackgroundInner { get; }
        protected abstract Color ComponentPrimaryBackgroundPressedInner { get; }
        protected abstract Color ComponentSecondaryBackgroundInner { get; }
        protected abstract Color ComponentSecondaryBackgroundPressedInner { get; }
        protected abstract Color ComponentPrimaryTextInner { get; }
        protected abstract Color ComponentSecondaryTextInner { get; }
        protected abstract Color ComponentSurfacePrimaryInner { get; }

        /// <summary>
        /// A light error surface for a theme that sets none: the error surface itself.
        /// </summary>
        protected virtual Color SurfaceErrorLightInner => SurfaceErrorInner;

        /// <summary>
        /// These are get-only auto-properties with initializers, so each theme instance gets the
        /// values at construction, and an override in a derived record replaces them for that
        /// theme. The backdrop string has eight hex digits and so carries an alpha channel; the
        /// shimmer strings have six.
        /// </summary>
        protected virtual Color SurfaceBackdropInner               { get; } = Color.FromArgb("#CC1E1E1E");
        protected virtual Color ShimmerBackgroundGradientColorInner { get; } = Color.FromArgb("#F8F8F8");
        protected virtual Color ShimmerForegroundGradientColorInner { get; } = Color.FromArgb("#F0F0F0");
    }
}

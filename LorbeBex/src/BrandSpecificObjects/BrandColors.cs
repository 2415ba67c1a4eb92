/*
 * Supplies one fixed brand palette by overriding every colour property it declares from the base
 * Colors record with a literal value. Each override is a get-only auto-property with an
 * initializer, so its value is set once when an instance is built and never changes afterwards.
 * The same literal often fills several roles, so changing a brand colour means editing each line
 * that repeats it.
 */
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;

namespace LorbeBex.BrandSpecificObjects
{
    /// <summary>
    /// Sealed, so this palette cannot be refined further by derivation. As a record it compares by
    /// value, so two instances hold and compare equal colours.
    /// </summary>
    public sealed record BrandColors : Colors
    {
        /// <summary>
        /// Color.FromHex with six hex digits gives an opaque colour; for example, #253747 yields
        /// red 0x25 = 37, green 0x37 = 55 and blue 0x47 = 71.
        /// </summary>
        protected override Color BrandPrimaryInner { get; } = Color.FromHex("#253747");
        protected override Color BrandSecondaryInner { get; } = Color.FromHex("#F1C400");
        protected override Color BrandAltInner { get; } = Color.FromHex("#9F0079");
        protected override Color BrandRewardsInner { get; } = Color.FromHex("#DBB202");
        
        /// <summary>
        /// Color.White and Color.Black are the library's predefined static colours, used here in
        /// place of hex literals for pure white and black.
        /// </summary>
        protected override Color SurfacePrimaryInner { get; } = Color.White;
        protected override Color SurfaceMinimalInner { get; } = Color.FromHex("#EBEBEB");
        protected override Color SurfaceSecondaryInner { get; } = Color.FromHex("#C2C2C2");
        protected override Color SurfaceInvertInner { get; } = Color.Black;
        
        /// <summary>
        /// This line repeats the BrandPrimaryInner literal as its own value rather than reading
        /// that property, so the two change independently.
        /// </summary>
        protected override Color SurfaceBrandPrimaryInner { get; } = Color.FromHex("#253747");
        protected override Color SurfaceBrandPrimaryLightInner { get; } = Color.FromHex("#E9EBED");
        protected override Color SurfaceBrandSecondaryInner { get; } = Color.FromHex("#F1C400");
        protected override Color SurfaceBrandSecondaryLightInner { get; } = Color.FromHex("#FFF79A");
        protected override Color SurfaceBrandAltInner { get; } = Color.FromHex("#9F0079");
        /// <summary>
        /// #F1C402 differs from the secondary #F1C400 in the last digit only, and it is a separate
        /// literal from BrandRewardsInner's #DBB202.
        /// </summary>
        protected override Color SurfaceBrandRewardsInner { get; } = Color.FromHex("#F1C402");
        protected override Color SurfaceBrandRewardsLightInner { get; } = Color.FromHex("#FEF9E6");
        
        protected override Color SurfaceSuccessInner { get; } = Color.FromHex("#747F21");
        protected override Color SurfaceErrorInner { get; } = Color.FromHex("#C05131");
        protected override Color SurfaceWarningInner { get; } = Color.FromHex("#F8D15B");

        /// <summary>
        /// Primary text takes the brand primary value, and TextLinkInner below repeats it too.
        /// </summary>
        protected override Color TextPrimaryInner { get; } = Color.FromHex("#253747");
        protected override Color TextDarkInner { get; } = Color.FromHex("#242424");
        protected override Color TextMediumInner { get; } = Color.FromHex("#5F5F5F");
        protected override Color TextLightInner { get; } = Color.FromHex("#C2C2C2");
        protected override Color TextInvertInner { get; } = Color.White;
        
        protected override Color TextBrandPrimaryInner { get; } = Color.FromHex("#253747");
        protected override Color TextBrandSecondaryInner { get; } = Color.FromHex("#F1C400");
        protected override Color TextBrandAltInner { get; } = Color.FromHex("#9F0079");
        protected override Color TextBrandRewardsInner { get; } = Color.FromHex("#DBB202");
        
        /// <summary>
        /// Success text is #5B631A, a different literal from the #747F21 used for success surface,
        /// icon and border.
        /// </summary>
        protected override Color TextSuccessInner { get; } = Color.FromHex("#5B631A");
        protected override Color TextErrorInner { get; } = Color.FromHex("#C05131");
        protected override Color TextLinkInner { get; } = Color.FromHex("#253747");

        /// <summary>
        /// Primary icons use black, while IconBrandPrimaryInner below uses the brand primary value.
        /// </summary>
        protected override Color IconPrimaryInner { get; } = Color.Black;
        protected override Color IconDarkInner { get; } = Color.FromHex("#242424");
        protected override Color IconMediumInner { get; } = Color.FromHex("#7C7C7C");
        protected override Color IconDisabledInner { get; } = Color.FromHex("#C2C2C2");
        protected override Color IconInvertInner { get; } = Color.White;

        protected override Color IconBrandPrimaryInner { get; } = Color.FromHex("#253747");
        protected override Color IconBrandSecondaryInner { get; } = Color.FromHex("#F1C400");
        /// <summary>
        /// This reuses the surface rewards value #F1C402, not the text rewards value #DBB202.
        /// </summary>
        protected override Color IconBrandRewardsInner { get; } = Color.FromHex("#F1C402");
        protected override Color IconBrandAltInner { get; } = Color.FromHex("#9F0079");

        protected override Color IconSuccessInner { get; } = Color.FromHex("#747F21");
        protected override Color IconErrorInner { get; } = Color.FromHex("#C05131");
        protected override Color IconWarningInner { get; } = Color.FromHex("#F8D15B");

        /// <summary>
        /// Border shades step from black through #AEAEAE and #C2C2C2 to #EBEBEB, the values shared
        /// with surface and text greys.
        /// </summary>
        protected override Color BorderPrimaryInner { get; } = Color.Black;
        protected override Color BorderMediumInner { get; } = Color.FromHex("#AEAEAE");
        protected override Color BorderLightInner { get; } = Color.FromHex("#C2C2C2");
        protected override Color BorderXLightInner { get; } = Color.FromHex("#EBEBEB");
        protected override Color BorderInvertInner { get; } = Color.White;
        
        protected override Color BorderBrandPrimaryInner { get; } = Color.FromHex("#253747");
        protected override Color BorderBrandSecondaryInner { get; } = Color.FromHex("#F1C400");
        protected override Color BorderBrandAltInner { get; } = Color.FromHex("#9F0079");
        protected override Color BorderBrandRewardsInner { get; } = Color.FromHex("#F1C402");

        protected override Color BorderSuccessInner { get; } = Color.FromHex("#747F21");
        protected override Color BorderErrorInner { get; } = Color.FromHex("#C05131");

        protected override Color ComponentPrimaryBackgroundInner { get; } = Color.FromHex("#253747");
        /// <summary>
        /// The pressed primary background #515F6C is lighter than the resting #253747: green 0x5F =
        /// 95 against 0x37 = 55.
        /// </summary>
        protected override Color ComponentPrimaryBackgroundPressedInner { get; } = Color.FromHex("#515F6C");
        protected override Color ComponentSecondaryBackgroundInner { get; } = Color.FromHex("#F1C400");
        /// <summary>
        /// The pressed secondary background reuses the rewards brand value #DBB202.
        /// </summary>
        protected override Color ComponentSecondaryBackgroundPressedInner { get; } = Color.FromHex("#DBB202");
        protected override Color ComponentPrimaryTextInner { get; } = Color.White;
        protected override Color ComponentSecondaryTextInner { get; } = Color.FromHex("#1A2732");
        /// <summary>
        /// The component surface is white, the same value as SurfacePrimaryInner.
        /// </summary>
        protected override Color ComponentSurfacePrimaryInner { get; } = Color.White;
    }
}

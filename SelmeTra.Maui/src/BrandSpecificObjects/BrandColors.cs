/*
 * Supplies one brand's fixed colour palette to the shared SolbeLio colour base type. Each colour
 * is either parsed from a hex string or taken from a MAUI named colour, then stored in a private
 * readonly field when the instance is built. A matching protected override of an Inner property
 * hands that field back unchanged. Nothing changes after construction, so the properties can be
 * read in any order and any number of times.
 */
using Microsoft.Maui.Graphics;

namespace SelmeTra.Maui.BrandSpecificObjects;

/// <summary>
/// As a sealed record, its compiler-generated equality compares every private field below. Adding,
/// removing or renaming a colour field therefore changes what two palette instances compare on.
/// </summary>
public sealed record BrandColors : SolbeLio.Maui.CoreModule.Toolbox.Colors
{
    #region Colors
    /// <summary>
    /// Color.FromArgb reads a six-digit hex string as red, green and blue at full opacity; an
    /// eight-digit string would put alpha first. Here e8, 5d and b2 give red 232, green 93 and blue
    /// 178.
    /// </summary>
    private readonly Color brandPrimary=Color.FromArgb( "#e85db2" );
    private readonly Color brandSecondary=Color.FromArgb( "#60D8FF" );
    private readonly Color brandAlt=Color.FromArgb( "#009ED9" );
    /// <summary>
    /// Hex parsing ignores letter case, so #60d8ff here and #60D8FF in brandSecondary give the same
    /// colour. Several other slots below reuse values in the same mixed casing.
    /// </summary>
    private readonly Color brandRewards=Color.FromArgb( "#60d8ff" );
    /// <summary>
    /// Full qualification picks White from the MAUI Colors class, because the base type of this
    /// record is also named Colors.
    /// </summary>
    private readonly Color surfacePrimary=Microsoft.Maui.Graphics.Colors.White;
    private readonly Color surfaceMinimal=Color.FromArgb( "#EBEBEB" );
    private readonly Color surfaceSecondary=Color.FromArgb( "#C2C2C2" );
    private readonly Color surfaceInvert=Color.FromArgb( "#131313" );
    /// <summary>
    /// The surface brand fields repeat the brand values above as separate fields. Each slot can
    /// therefore be retuned on its own without affecting the brand or icon colours.
    /// </summary>
    private readonly Color surfaceBrandPrimary=Color.FromArgb( "#e85db2" );
    private readonly Color surfaceBrandPrimaryLight=Color.FromArgb( "#fff0f9" );
    private readonly Color surfaceBrandSecondary=Color.FromArgb( "#60D8FF" );
    private readonly Color surfaceBrandSecondaryLight=Color.FromArgb( "#CEF3FF" );
    private readonly Color surfaceBrandAlt=Color.FromArgb( "#009ED9" );
    private readonly Color surfaceBrandRewards=Color.FromArgb( "#60d8ff" );
    private readonly Color surfaceBrandRewardsLight=Color.FromArgb( "#F4EFE2" );
    private readonly Color surfaceSuccess=Color.FromArgb( "#17865E" );
    private readonly Color surfaceError=Color.FromArgb( "#D3003E" );
    /// <summary>
    /// The warning yellow is shared with iconWarning, while success and error use the same values
    /// across the surface, text, icon and border groups.
    /// </summary>
    private readonly Color surfaceWarning=Color.FromArgb( "#FED15D" );
    private readonly Color textPrimary=Color.FromArgb( "#131313" );
    private readonly Color textDark=Color.FromArgb( "#242424" );
    private readonly Color textMedium=Color.FromArgb( "#5F5F5F" );
    private readonly Color textLight=Color.FromArgb( "#C2C2C2" );
    private readonly Color textInvert=Microsoft.Maui.Graphics.Colors.White;
    private readonly Color textBrandPrimary=Color.FromArgb( "#e85db2" );
    private readonly Color textBrandSecondary=Color.FromArgb( "#60d8ff" );
    /// <summary>
    /// The alt and rewards text colours use #00AEEF, not the #009ED9 that the surface, icon and
    /// border alt slots use.
    /// </summary>
    private readonly Color textBrandAlt=Color.FromArgb( "#00AEEF" );
    private readonly Color textBrandRewards=Color.FromArgb( "#00aeef" );
    private readonly Color textSuccess=Color.FromArgb( "#17865E" );
    private readonly Color textError=Color.FromArgb( "#D3003E" );
    /// <summary>
    /// The link colour appears in no other slot of this palette.
    /// </summary>
    private readonly Color textLink=Color.FromArgb( "#007CAA" );
    private readonly Color iconPrimary=Color.FromArgb( "#131313" );
    private readonly Color iconDark=Color.FromArgb( "#242424" );
    private readonly Color iconMedium=Color.FromArgb( "#7C7C7C" );
    /// <summary>
    /// The disabled icon grey is the same value as textLight, borderLight and surfaceSecondary.
    /// </summary>
    private readonly Color iconDisabled=Color.FromArgb( "#C2C2C2" );
    private readonly Color iconInvert=Microsoft.Maui.Graphics.Colors.White;
    private readonly Color iconBrandPrimary=Color.FromArgb( "#e85db2" );
    private readonly Color iconBrandSecondary=Color.FromArgb( "#60d8ff" );
    private readonly Color iconBrandRewards=Color.FromArgb( "#60d8ff" );
    private readonly Color iconBrandAlt=Color.FromArgb( "#009ED9" );
    private readonly Color iconSuccess=Color.FromArgb( "#17865E" );
    private readonly Color iconError=Color.FromArgb( "#D3003E" );
    private readonly Color iconWarning=Color.FromArgb( "#FED15D" );
    private readonly Color borderPrimary=Color.FromArgb( "#131313" );
    private readonly Color borderMedium=Color.FromArgb( "#AEAEAE" );
    private readonly Color borderLight=Color.FromArgb( "#C2C2C2" );
    /// <summary>
    /// The extra-light border reuses the surfaceMinimal grey, so borders of this slot blend closely
    /// with minimal surfaces.
    /// </summary>
    private readonly Color borderXLight=Color.FromArgb( "#EBEBEB" );
    private readonly Color borderInvert=Microsoft.Maui.Graphics.Colors.White;
    private readonly Color borderBrandPrimary=Color.FromArgb( "#e85db2" );
    private readonly Color borderBrandSecondary=Color.FromArgb( "#60D8FF" );
    private readonly Color borderBrandAlt=Color.FromArgb( "#009ED9" );
    private readonly Color borderBrandRewards=Color.FromArgb( "#60d8ff" );
    private readonly Color borderSuccess=Color.FromArgb( "#17865E" );
    private readonly Color borderError=Color.FromArgb( "#D3003E" );
    private readonly Color componentPrimaryBackground=Color.FromArgb( "#e85db2" );
    private readonly Color componentPrimaryBackgroundPressed=Color.FromArgb( "#e85db2" );
    private readonly Color componentSecondaryBackground=Color.FromArgb( "#e85db2" );
    /// <summary>
    /// The pressed secondary background keeps roughly 78 percent of each channel of #e85db2: red
    /// 232 becomes 181, green 93 becomes 72 and blue 178 becomes 139.
    /// </summary>
    private readonly Color componentSecondaryBackgroundPressed=Color.FromArgb( "#b5488b" );
    private readonly Color componentPrimaryText=Microsoft.Maui.Graphics.Colors.White;
    private readonly Color componentSecondaryText=Microsoft.Maui.Graphics.Colors.White;
    /// <summary>
    /// White component surfaces pair with the white component text above only when that text sits
    /// on a brand-coloured background, not on this surface.
    /// </summary>
    private readonly Color componentSurfacePrimary=Microsoft.Maui.Graphics.Colors.White;
    #endregion
    #region Properties
    /// <summary>
    /// Each override returns its field as is, with no work done on read. Every read on one instance
    /// therefore yields the same Color object that was created at construction.
    /// </summary>
    protected override Color BrandPrimaryInner => brandPrimary;
    protected override Color BrandSecondaryInner => brandSecondary;
    protected override Color BrandAltInner => brandAlt;
    protected override Color BrandRewardsInner => brandRewards;

    /// <summary>
    /// The surface overrides map one to one onto the surface fields, in the same order as their
    /// declarations.
    /// </summary>
    protected override Color SurfacePrimaryInner => surfacePrimary;
    protected override Color SurfaceMinimalInner => surfaceMinimal;
    protected override Color SurfaceSecondaryInner => surfaceSecondary;
    protected override Color SurfaceInvertInner => surfaceInvert;
    protected override Color SurfaceBrandPrimaryInner => surfaceBrandPrimary;
    protected override Color SurfaceBrandPrimaryLightInner => surfaceBrandPrimaryLight;
    protected override Color SurfaceBrandSecondaryInner => surfaceBrandSecondary;
    protected override Color SurfaceBrandSecondaryLightInner => surfaceBrandSecondaryLight;
    protected override Color SurfaceBrandAltInner => surfaceBrandAlt;
    protected override Color SurfaceBrandRewardsInner => surfaceBrandRewards;
    protected override Color SurfaceBrandRewardsLightInner => surfaceBrandRewardsLight;
    protected override Color SurfaceSuccessInner => surfaceSuccess;
    protected override Color SurfaceErrorInner => surfaceError;
    protected override Color SurfaceWarningInner => surfaceWarning;

    /// <summary>
    /// The text overrides follow the text fields one to one. textBrandAlt and textBrandRewards
    /// return the #00AEEF values rather than the alt value used elsewhere.
    /// </summary>
    protected override Color TextPrimaryInner => textPrimary;
    protected override Color TextDarkInner => textDark;
    protected override Color TextMediumInner => textMedium;
    protected override Color TextLightInner => textLight;
    protected override Color TextInvertInner => textInvert;
    protected override Color TextBrandPrimaryInner => textBrandPrimary;
    protected override Color TextBrandSecondaryInner => textBrandSecondary;
    protected override Color TextBrandAltInner => textBrandAlt;
    protected override Color TextBrandRewardsInner => textBrandRewards;
    protected override Color TextSuccessInner => textSuccess;
    protected override Color TextErrorInner => textError;
    protected override Color TextLinkInner => textLink;

    /// <summary>
    /// In the icon overrides, rewards comes before alt, unlike the surface and border groups; each
    /// still returns the field with its own name.
    /// </summary>
    protected override Color IconPrimaryInner => iconPrimary;
    protected override Color IconDarkInner => iconDark;
    protected override Color IconMediumInner => iconMedium;
    protected override Color IconDisabledInner => iconDisabled;
    protected override Color IconInvertInner => iconInvert;
    protected override Color IconBrandPrimaryInner => iconBrandPrimary;
    protected override Color IconBrandSecondaryInner => iconBrandSecondary;
    protected override Color IconBrandRewardsInner => iconBrandRewards;
    protected override Color IconBrandAltInner => iconBrandAlt;
    protected override Color IconSuccessInner => iconSuccess;
    protected override Color IconErrorInner => iconError;
    protected override Color IconWarningInner => iconWarning;

    /// <summary>
    /// The border overrides return the border fields directly, and BorderXLightInner gives the same
    /// grey as SurfaceMinimalInner.
    /// </summary>
    protected override Color BorderPrimaryInner => borderPrimary;
    protected override Color BorderMediumInner => borderMedium;
    protected override Color BorderLightInner => borderLight;
    protected override Color BorderXLightInner => borderXLight;
    protected override Color BorderInvertInner => borderInvert;
    protected override Color BorderBrandPrimaryInner => borderBrandPrimary;
    protected override Color BorderBrandSecondaryInner => borderBrandSecondary;
    protected override Color BorderBrandAltInner => borderBrandAlt;
    protected override Color BorderBrandRewardsInner => borderBrandRewards;
    protected override Color BorderSuccessInner => borderSuccess;
    protected override Color BorderErrorInner => borderError;

    /// <summary>
    /// The component overrides return the button-style background, pressed, text and surface fields
    /// declared last in the colour region.
    /// </summary>
    protected override Color ComponentPrimaryBackgroundInner => componentPrimaryBackground;
    protected override Color ComponentPrimaryBackgroundPressedInner => componentPrimaryBackgroundPressed;
    protected override Color ComponentSecondaryBackgroundInner => componentSecondaryBackground;
    protected override Color ComponentSecondaryBackgroundPressedInner => componentSecondaryBackgroundPressed;
    protected override Color ComponentPrimaryTextInner => componentPrimaryText;
    protected override Color ComponentSecondaryTextInner => componentSecondaryText;
    /// <summary>
    /// This is the last override. Any new colour slot needs both a field in the colour region and
    /// an override here that returns it.
    /// </summary>
    protected override Color ComponentSurfacePrimaryInner => componentSurfacePrimary;
    #endregion
}

/*
 * Supplies one brand's fixed color palette by subclassing a shared palette record and overriding
 * each protected color slot with a concrete value. Every slot is a get-only property, so the
 * parameterless constructor is the only place values are set, and once constructed the palette
 * does not change. Values come from six-digit hex strings or from named white and black, and many
 * slots repeat the same few brand hues.
 */
using Microsoft.Maui.Graphics;
using System;

namespace LorbeBex.Maui.BrandSpecificObjects
    {
    /// <summary>
    /// Sealed, so no further type can derive from this palette, and a different brand needs its own
    /// record beside this one.
    /// </summary>
    public sealed record BrandColors : SolbeLio.Maui.CoreModule.Toolbox.Colors
        {
        /// <summary>
        /// Record equality compares this type first, so a BrandColors instance equals only another
        /// BrandColors whose color values also match, never a different palette subtype with
        /// identical colors.
        /// </summary>
        protected override Type EqualityContract => typeof(BrandColors);

        /// <summary>
        /// These are the core brand hues. The surface, text, icon, border and component groups
        /// below repeat the same values as separate literals rather than reading these properties.
        /// </summary>
        protected override Color BrandPrimaryInner { get; }
        protected override Color BrandSecondaryInner { get; }
        protected override Color BrandAltInner { get; }
        protected override Color BrandRewardsInner { get; }

        /// <summary>
        /// These are the neutral background shades, running from white through two greys to black
        /// for inverted surfaces.
        /// </summary>
        protected override Color SurfacePrimaryInner { get; }
        protected override Color SurfaceMinimalInner { get; }
        protected override Color SurfaceSecondaryInner { get; }
        protected override Color SurfaceInvertInner { get; }

        protected override Color SurfaceBrandPrimaryInner { get; }
        protected override Color SurfaceBrandPrimaryLightInner { get; }
        protected override Color SurfaceBrandSecondaryInner { get; }
        protected override Color SurfaceBrandSecondaryLightInner { get; }
        protected override Color SurfaceBrandAltInner { get; }
        protected override Color SurfaceBrandRewardsInner { get; }
        protected override Color SurfaceBrandRewardsLightInner { get; }

        protected override Color SurfaceErrorLightInner { get; }
        protected override Color SurfaceSuccessInner { get; }
        protected override Color SurfaceErrorInner { get; }
        protected override Color SurfaceWarningInner { get; }

        /// <summary>
        /// Text shades step from black down to light grey. TextLight shares its grey with
        /// SurfaceSecondary, IconDisabled and BorderLight.
        /// </summary>
        protected override Color TextPrimaryInner { get; }
        protected override Color TextDarkInner { get; }
        protected override Color TextMediumInner { get; }
        protected override Color TextLightInner { get; }
        protected override Color TextInvertInner { get; }

        protected override Color TextBrandPrimaryInner { get; }
        protected override Color TextBrandSecondaryInner { get; }
        protected override Color TextBrandAltInner { get; }
        protected override Color TextBrandRewardsInner { get; }

        protected override Color TextSuccessInner { get; }
        protected override Color TextErrorInner { get; }

        protected override Color TextLinkInner { get; }

        /// <summary>
        /// Icon colors mirror the text groups, except that IconMedium uses its own grey and there
        /// is a warning icon but no warning text slot.
        /// </summary>
        protected override Color IconPrimaryInner { get; }
        protected override Color IconDarkInner { get; }
        protected override Color IconMediumInner { get; }
        protected override Color IconDisabledInner { get; }
        protected override Color IconInvertInner { get; }

        protected override Color IconBrandPrimaryInner { get; }
        protected override Color IconBrandSecondaryInner { get; }
        protected override Color IconBrandRewardsInner { get; }
        protected override Color IconBrandAltInner { get; }

        protected override Color IconSuccessInner { get; }
        protected override Color IconErrorInner { get; }
        protected override Color IconWarningInner { get; }

        /// <summary>
        /// BorderXLight reuses the SurfaceMinimal grey, so extra-light borders match minimal
        /// backgrounds.
        /// </summary>
        protected override Color BorderPrimaryInner { get; }
        protected override Color BorderMediumInner { get; }
        protected override Color BorderLightInner { get; }
        protected override Color BorderXLightInner { get; }
        protected override Color BorderInvertInner { get; }

        protected override Color BorderBrandPrimaryInner { get; }
        protected override Color BorderBrandSecondaryInner { get; }
        protected override Color BorderBrandAltInner { get; }
        protected override Color BorderBrandRewardsInner { get; }

        protected override Color BorderSuccessInner { get; }
        protected override Color BorderErrorInner { get; }

        /// <summary>
        /// These slots color primary and secondary components, each with a resting and a pressed
        /// background plus a text color.
        /// </summary>
        protected override Color ComponentPrimaryBackgroundInner { get; }
        protected override Color ComponentPrimaryBackgroundPressedInner { get; }
        protected override Color ComponentSecondaryBackgroundInner { get; }
        protected override Color ComponentSecondaryBackgroundPressedInner { get; }
        protected override Color ComponentPrimaryTextInner { get; }
        protected override Color ComponentSecondaryTextInner { get; }
        protected override Color ComponentSurfacePrimaryInner { get; }

        /// <summary>
        /// Calls the base constructor first, then assigns every slot. Because each property is
        /// get-only, any slot left out here would keep a null Color.
        /// </summary>
        public BrandColors() : base()
            {
            // Color.FromArgb reads six hex digits as red, green and blue with full opacity, so
            // "#253747" gives red 37, green 55 and blue 71. Changing the primary brand hue means
            // editing every slot that repeats this literal.
            BrandPrimaryInner = Color.FromArgb("#253747");
            BrandSecondaryInner = Color.FromArgb("#F1C400");
            BrandAltInner = Color.FromArgb("#9F0079");
            BrandRewardsInner = Color.FromArgb("#DBB202");

            SurfacePrimaryInner = Colors.White;
            SurfaceMinimalInner = Color.FromArgb("#EBEBEB");
            SurfaceSecondaryInner = Color.FromArgb("#C2C2C2");
            SurfaceInvertInner = Colors.Black;

            SurfaceBrandPrimaryInner = Color.FromArgb("#253747");
            SurfaceBrandPrimaryLightInner = Color.FromArgb("#E9EBED");
            SurfaceBrandSecondaryInner = Color.FromArgb("#F1C400");
            SurfaceBrandSecondaryLightInner = Color.FromArgb("#FEF9E6");
            SurfaceBrandAltInner = Color.FromArgb("#9F0079");
            SurfaceBrandRewardsInner = Color.FromArgb("#F1C402");
            SurfaceBrandRewardsLightInner = Color.FromArgb("#FEF9E6");

            SurfaceErrorLightInner = Color.FromArgb("#F9EEEA");
            SurfaceSuccessInner = Color.FromArgb("#808C24");
            SurfaceErrorInner = Color.FromArgb("#C05131");
            SurfaceWarningInner = Color.FromArgb("#F8D15B");

            // Black is written as hex here, while other black slots use the named color; both give
            // opaque black.
            TextPrimaryInner = Color.FromArgb("#000000");
            TextDarkInner = Color.FromArgb("#242424");
            TextMediumInner = Color.FromArgb("#5F5F5F");
            TextLightInner = Color.FromArgb("#C2C2C2");
            TextInvertInner = Colors.White;

            TextBrandPrimaryInner = Color.FromArgb("#253747");
            TextBrandSecondaryInner = Color.FromArgb("#F1C400");
            TextBrandAltInner = Color.FromArgb("#9F0079");
            TextBrandRewardsInner = Color.FromArgb("#DBB202");

            TextSuccessInner = Color.FromArgb("#808C24");
            TextErrorInner = Color.FromArgb("#C05131");

            TextLinkInner = Color.FromArgb("#253747");

            IconPrimaryInner = Colors.Black;
            IconDarkInner = Color.FromArgb("#242424");
            IconMediumInner = Color.FromArgb("#7C7C7C");
            IconDisabledInner = Color.FromArgb("#C2C2C2");
            IconInvertInner = Colors.White;

            IconBrandPrimaryInner = Color.FromArgb("#253747");
            IconBrandSecondaryInner = Color.FromArgb("#F1C400");
            IconBrandRewardsInner = Color.FromArgb("#DBB202");
            IconBrandAltInner = Color.FromArgb("#9F0079");

            IconSuccessInner = Color.FromArgb("#808C24");
            IconErrorInner = Color.FromArgb("#C05131");
            IconWarningInner = Color.FromArgb("#F8D15B");

            // Border neutrals run from black through two greys to a very light grey, with white
            // for use on dark surfaces.
            BorderPrimaryInner = Colors.Black;
            BorderMediumInner = Color.FromArgb("#AEAEAE");
            BorderLightInner = Color.FromArgb("#C2C2C2");
            BorderXLightInner = Color.FromArgb("#EBEBEB");
            BorderInvertInner = Colors.White;

            BorderBrandPrimaryInner = Color.FromArgb("#253747");
            BorderBrandSecondaryInner = Color.FromArgb("#F1C400");
            BorderBrandAltInner = Color.FromArgb("#9F0079");
            BorderBrandRewardsInner = Color.FromArgb("#DBB202");

            BorderSuccessInner = Color.FromArgb("#808C24");
            BorderErrorInner = Color.FromArgb("#C05131");

            ComponentPrimaryBackgroundInner = Color.FromArgb("#253747");
            // The pressed primary is a slightly darker form of the resting color: "#223241" lowers
            // red from 37 to 34, green from 55 to 50 and blue from 71 to 65.
            ComponentPrimaryBackgroundPressedInner = Color.FromArgb("#223241");
            ComponentSecondaryBackgroundInner = Color.FromArgb("#F1C400");
            // The pressed secondary reuses the rewards gold "#DBB202", a darker shade of the
            // resting "#F1C400".
            ComponentSecondaryBackgroundPressedInner = Color.FromArgb("#DBB202");
            ComponentPrimaryTextInner = Colors.White;
            // Secondary components place the dark primary brand color on the yellow background,
            // the reverse of primary components, which pair that dark color with white text.
            ComponentSecondaryTextInner = Color.FromArgb("#253747");
            ComponentSurfacePrimaryInner = Colors.White;
            }
        }
    }

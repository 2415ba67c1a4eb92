/*
 * Supplies one brand's look for the shared styling toolkit by overriding the protected *Inner
 * members of the Styles base record. Plain MAUI Style objects for labels, entries, editors,
 * pickers and images are built once per instance as auto-property initializers. Component styles
 * are expression-bodied and return a new record on every read. Each is either constructed
 * positionally from toolkit Colors and inherited text styles, or copied from the base value with a
 * with expression that replaces only a few properties. Inherited members such as TinyLabel,
 * MenuHeader and Shadow1 feed these component styles but are not declared in this record.
 */
using Microsoft.Maui.Controls.Shapes;
using SolbeLio.Maui.CoreModule.Toolbox;
using Border = SolbeLio.Maui.CoreModule.Toolbox.Styles.Border;
using Colors = SolbeLio.Maui.CoreModule.Toolbox.Colors;

namespace SelmeTra.Maui.BrandSpecificObjects;

/// <summary>
/// Sealed record deriving from Styles, which is why the with expressions below can copy base
/// records. No constructor is declared, so the get-only property initializers run as part of
/// construction, before the base constructor body.
/// </summary>
public sealed record BrandStyles : Styles
{
    #region LogoHeaderStyle

    /// <summary>
    /// Built once per instance, so the platform check runs only at construction. Android gets a top
    /// margin of 19, other platforms 0, and all get 16 at the bottom. Without ApplyToDerivedTypes,
    /// an implicit use of this style would not reach Image subclasses.
    /// </summary>
    protected override Style LogoHeaderStyleInner { get; }
        = new Style(typeof(Image))
        {
            Setters =
                {
                    new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit },
                    new Setter { Property = Image.MarginProperty, Value = DeviceInfo.Platform == DevicePlatform.Android ? new Thickness(0, 19, 0, 16) : new Thickness(0, 0, 0, 16) },
                    new Setter { Property = Image.HeightRequestProperty, Value = 40 },
                    new Setter { Property = Image.WidthRequestProperty, Value = 83 }
                }
        };

    #endregion LogoHeaderStyle

    #region OnboardingLogoImageStyle

    /// <summary>
    /// Fixed box of 180 by 90, a 2:1 ratio. AspectFit scales the image inside it without cropping,
    /// so a logo with another ratio leaves empty space on one axis.
    /// </summary>
    protected override Style OnboardingLogoImageStyleInner { get; }
        = new Style(typeof(Image))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Image.HeightRequestProperty, Value = 90 },
                    new Setter { Property = Image.WidthRequestProperty, Value = 180 },
                    new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit },
                }
        };

    #endregion OnboardingLogoImageStyle

    #region ProgressBarImageStyle

    /// <summary>
    /// Centers the image on both axes with a uniform margin of 2 on every side. ProgressBarInner
    /// passes this same instance into each progress bar style it builds.
    /// </summary>
    protected override Style ProgressBarImageStyleInner { get; }
        = new Style(typeof(Image))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit },
                    new Setter { Property = Image.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = Image.VerticalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = Image.MarginProperty, Value = 2 }
                }
        };

    #endregion ProgressBarImageStyle

    #region ProgressBarStyle

    /// <summary>
    /// Expression-bodied, so each read constructs a new ProgressBarStyle. The four colors are
    /// positional and must stay in the constructor's order. The image style passed is the reference
    /// held by ProgressBarImageStyleInner.
    /// </summary>
    protected override ProgressBarStyle ProgressBarInner
        => new(Colors.BrandPrimary, Colors.BrandRewards, Colors.SurfaceMinimal, Colors.SurfacePrimary, Shadow1, ProgressBarImageStyleInner);

    #endregion ProgressBarStyle

    #region GeneralBadgeStyle

    /// <summary>
    /// Pairs two colors with the inherited NavSelected text style. Swapping the first two arguments
    /// would still compile because both are colors, so positional order matters here as elsewhere.
    /// </summary>
    protected override TextBadgeStyle BadgeStyleInner
        => new(Colors.BrandPrimary, Colors.ComponentSecondaryText, NavSelected);

    #endregion GeneralBadgeStyle

    #region OrderTypeTagStyle

    /// <summary>
    /// Tag on the minimal surface color with primary text, using the inherited TinyLabel style; a
    /// new record is built on each read.
    /// </summary>
    protected override OrderTypeTagStyle OrderTypeTagInner
        => new(Colors.SurfaceMinimal, Colors.TextPrimary, TinyLabel);

    #endregion OrderTypeTagStyle

    #region MemberCardImageStyle

    /// <summary>
    /// Sets only the height, at 50, and lets AspectFit derive the shown width from the image's
    /// ratio. The 54 top margin pushes the image down inside its container.
    /// </summary>
    protected override Style MemberCardImageInner { get; }
        = new Style(typeof(Image))
        {
            Setters =
                {
                    new Setter { Property = Image.HeightRequestProperty, Value = 50 },
                    new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit },
                    new Setter { Property = Image.MarginProperty, Value = new Thickness(0, 54, 0, 0) }
                }
        };

    #endregion MemberCardImageStyle

    #region DietaryTagBadgeStyle

    /// <summary>
    /// Pairs the primary icon color and the secondary component text color with the inherited
    /// DietaryTag text style.
    /// </summary>
    protected override DietaryTagBadgeStyle DietaryTagBadgeInner
        => new(Colors.IconPrimary, Colors.ComponentSecondaryText, DietaryTag);

    #endregion DietaryTagBadgeStyle

    #region ButtonStyles

    #region OutlinedPillButtonStyle

    /// <summary>
    /// Height 44 with corner radius 22, half the height, so both ends are full semicircles.
    /// Changing one without the other turns the pill into a rounded rectangle. The secondary
    /// background color appears twice, as the second and the last argument.
    /// </summary>
    protected override OutlinedPillButtonStyle OutlinedPillButtonInner
        => new(Colors.ComponentSurfacePrimary, Colors.ComponentSecondaryBackground, SecondarySmallBodyBold, 44, new RoundRectangle { CornerRadius = (CornerRadius)22 }, Colors.ComponentSecondaryBackground);

    #endregion OutlinedPillButtonStyle

    #region SelectablePillButtonStyle

    /// <summary>
    /// Microsoft.Maui.Graphics.Colors is spelled out because the Colors alias at the top points at
    /// the toolkit palette and shadows the MAUI type. Regular and bold text styles are separate
    /// arguments, and the list closes with 1 and null.
    /// </summary>
    protected override SelectablePillButtonStyle SelectablePillButtonInner
        => new(Microsoft.Maui.Graphics.Colors.Transparent, Colors.ComponentSecondaryBackground, Colors.BorderMedium, Microsoft.Maui.Graphics.Colors.Transparent, Colors.TextDark, SecondarySmallBody, Colors.ComponentSecondaryText, SecondarySmallBodyBold, 1, null);

    #endregion SelectablePillButtonStyle

    #region SmallPillButtonStyle

    /// <summary>
    /// 24 high with radius 12, again half the height, giving a fully round pill. The same bold text
    /// style fills both text-style slots, so only the colors tell those slots apart.
    /// </summary>
    protected override SmallPillButtonStyle SmallPillButtonInner
        => new(Colors.ComponentSecondaryBackground, Colors.SurfacePrimary, Colors.ComponentSecondaryText, Colors.ComponentSecondaryBackground, Colors.ComponentSecondaryBackground, SecondarySmallBodyBold, SecondarySmallBodyBold, 24, new RoundRectangle { CornerRadius = (CornerRadius)12 });

    #endregion SmallPillButtonStyle

    #region SplashScreenLargeButtonStyle

    /// <summary>
    /// Larger pill, 48 high with radius 24, using the primary component colors and the inherited
    /// bold body text style.
    /// </summary>
    protected override PillButtonStyle SplashScreenLargeButtonInner
        => new(Colors.ComponentPrimaryBackground, Colors.ComponentPrimaryText, SecondaryBodyTextBold, 48, new RoundRectangle { CornerRadius = (CornerRadius)24 });

    #endregion SplashScreenLargeButtonStyle

    #region CollarButtonStyle

    /// <summary>
    /// Copies the base collar button style and replaces only TextStyle. Every other property keeps
    /// whatever the base supplies, so base changes flow through here.
    /// </summary>
    protected override CollarButtonStyle CollarButtonInner
        => base.CollarButtonInner with { TextStyle = SecondaryBodyTextBold };

    #endregion CollarButtonStyle

    #region CollarButtonWithPriceInfoStyle

    /// <summary>
    /// Same copy-and-replace pattern. Only the two text styles change: the small label for
    /// kilojoules and the bold body style for price.
    /// </summary>
    protected override CollarButtonWithPriceInfoStyle CollarButtonWithPriceInfoInner
        => base.CollarButtonWithPriceInfoInner with { KilojoulesTextStyle = TinyLabel, PriceTextStyle = SecondaryBodyTextBold };

    #endregion CollarButtonWithPriceInfoStyle

    #endregion ButtonStyles

    #region TextStyles

    #region XxLargeDisplayHeadingStyle

    /// <summary>
    /// Largest heading, size 38 with character spacing 1.52, which is 4 percent of the size (38 ×
    /// 0.04). The other uppercase headings keep the same ratio, so a new size should use spacing of
    /// size × 0.04 to match.
    /// </summary>
    protected override Style XxLargeDisplayHeadingInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontPrimary" },
                    new Setter { Property = Label.FontSizeProperty, Value = 38 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 1.52 },
                    new Setter { Property = Label.TextTransformProperty, Value = TextTransform.Uppercase }
                }
        };

    #endregion XxLargeDisplayHeadingStyle

    #region XLargeDisplayHeadingStyle

    /// <summary>
    /// 22 × 0.04 = 0.88. TextTransform.Uppercase changes only how the text is displayed, so bound
    /// text keeps its original case.
    /// </summary>
    protected override Style XLargeDisplayHeadingInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontPrimary" },
                    new Setter { Property = Label.FontSizeProperty, Value = 22 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.88 },
                    new Setter { Property = Label.TextTransformProperty, Value = TextTransform.Uppercase }
                }
        };

    #endregion XLargeDisplayHeadingStyle

    #region LargeHeadingStyle

    /// <summary>
    /// 20 × 0.04 = 0.8 spacing, uppercase, in FontPrimary.
    /// </summary>
    protected override Style LargeHeadingInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontPrimary" },
                    new Setter { Property = Label.FontSizeProperty, Value = 20 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.8 },
                    new Setter { Property = Label.TextTransformProperty, Value = TextTransform.Uppercase }
                }
        };

    #endregion LargeHeadingStyle

    #region HeadingStyle

    /// <summary>
    /// 18 × 0.04 = 0.72, following the same heading ratio.
    /// </summary>
    protected override Style HeadingInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontPrimary" },
                    new Setter { Property = Label.FontSizeProperty, Value = 18 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.72 },
                    new Setter { Property = Label.TextTransformProperty, Value = TextTransform.Uppercase }
                }
        };

    #endregion HeadingStyle

    #region SubHeading

    /// <summary>
    /// 15 × 0.04 = 0.6. It has the same size as SecondaryBodyTextInner but uses the primary font,
    /// is uppercase, and has twice that style's spacing.
    /// </summary>
    protected override Style SubHeadingInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontPrimary" },
                    new Setter { Property = Label.FontSizeProperty, Value = 15 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.6 },
                    new Setter { Property = Label.TextTransformProperty, Value = TextTransform.Uppercase }
                }
        };

    #endregion SubHeading

    #region ModHeaderStyle

    /// <summary>
    /// Secondary font at 16 with spacing 0.32, which is 2 percent of the size. It has no case
    /// transform, unlike the primary-font headings above.
    /// </summary>
    protected override Style ModHeaderInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontSecondary" },
                    new Setter { Property = Label.FontSizeProperty, Value = 16 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.32 }
                }
        };

    #endregion ModHeaderStyle

    #region SecondaryBodyTextStyle

    /// <summary>
    /// Size 15 with spacing 0.3 (15 × 0.02). SecondaryBodyTextBoldInner repeats these numbers and
    /// changes only the font family.
    /// </summary>
    protected override Style SecondaryBodyTextInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontSecondary" },
                    new Setter { Property = Label.FontSizeProperty, Value = 15 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.3 }
                }
        };

    #endregion SecondaryBodyTextStyle

    #region SecondarySmallBodyStyle

    /// <summary>
    /// Size 14 with spacing 0.56, 4 percent of the size, unlike the 2 percent used by most other
    /// secondary-font styles. The Entry, Editor and Picker styles below copy these three values.
    /// </summary>
    protected override Style SecondarySmallBodyInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontSecondary" },
                    new Setter { Property = Label.FontSizeProperty, Value = 14 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.56 }
                }
        };

    #endregion SecondarySmallBodyStyle

    #region SecondarySmallBodyEntryStyle

    /// <summary>
    /// A Style's target type has to match the control it is applied to, so the Label style cannot
    /// be reused for Entry. These values duplicate SecondarySmallBodyInner and must be changed
    /// together with it.
    /// </summary>
    protected override Style SecondarySmallBodyEntryInner { get; }
        = new Style(typeof(Entry))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Entry.FontFamilyProperty, Value = "FontSecondary" },
                    new Setter { Property = Entry.FontSizeProperty, Value = 14 },
                    new Setter { Property = Entry.CharacterSpacingProperty, Value = 0.56 }
                }
        };

    #endregion SecondarySmallBodyEntryStyle

    #region SecondarySmallBodyEditorStyle

    /// <summary>
    /// Editor copy of the same FontSecondary, size 14 and 0.56 spacing, kept in step with
    /// SecondarySmallBodyInner.
    /// </summary>
    protected override Style SecondarySmallBodyEditorInner { get; }
        = new Style(typeof(Editor))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Editor.FontFamilyProperty, Value = "FontSecondary" },
                    new Setter { Property = Editor.FontSizeProperty, Value = 14 },
                    new Setter { Property = Editor.CharacterSpacingProperty, Value = 0.56 }
                }
        };

    #endregion SecondarySmallBodyEditorStyle

    #region SecondarySmallBodyPickerStyle

    /// <summary>
    /// Picker copy of the same three values, for the same target-type reason.
    /// </summary>
    protected override Style SecondarySmallBodyPickerInner { get; }
        = new Style(typeof(Picker))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Picker.FontFamilyProperty, Value = "FontSecondary" },
                    new Setter { Property = Picker.FontSizeProperty, Value = 14 },
                    new Setter { Property = Picker.CharacterSpacingProperty, Value = 0.56 }
                }
        };

    #endregion SecondarySmallBodyPickerStyle

    #region TinyLabelStyle

    /// <summary>
    /// Size 12 in the secondary font. No character spacing setter is used, so spacing is left unset
    /// by this style.
    /// </summary>
    protected override Style TinyLabelInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontSecondary" },
                    new Setter { Property = Label.FontSizeProperty, Value = 12 }
                }
        };

    #endregion TinyLabelStyle

    #region NavTextStyle

    /// <summary>
    /// Smallest label style in the set: 11 with 0.22 spacing (11 × 0.02).
    /// </summary>
    protected override Style NavTextInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontSecondary" },
                    new Setter { Property = Label.FontSizeProperty, Value = 11 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.22 }
                }
        };

    #endregion NavTextStyle

    #region SecondaryBodyTextBoldStyle

    /// <summary>
    /// Same size 15 and spacing 0.3 as SecondaryBodyTextInner and differs only by the
    /// FontSecondaryAlt family. No FontAttributes setter is used.
    /// </summary>
    protected override Style SecondaryBodyTextBoldInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontSecondaryAlt" },
                    new Setter { Property = Label.FontSizeProperty, Value = 15 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.3 }
                }
        };

    #endregion SecondaryBodyTextBoldStyle

    #region MenuHeaderStyle

    /// <summary>
    /// Same size and spacing as SecondarySmallBodyInner, but in FontSecondaryAlt.
    /// </summary>
    protected override Style MenuHeaderInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontSecondaryAlt" },
                    new Setter { Property = Label.FontSizeProperty, Value = 14 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.56 }
                }
        };

    #endregion MenuHeaderStyle

    #region LinkLargeStyle

    /// <summary>
    /// Underlined, size 14 in FontSecondaryAlt with spacing 0.28. It is identical to
    /// SecondarySmallBodyBoldInner except for the underline.
    /// </summary>
    protected override Style LinkLargeInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontSecondaryAlt" },
                    new Setter { Property = Label.FontSizeProperty, Value = 14 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.28 },
                    new Setter { Property = Label.TextDecorationsProperty, Value = TextDecorations.Underline }
                }
        };

    #endregion LinkLargeStyle

    #region SecondarySmallBodyBoldTextStyle

    /// <summary>
    /// Size 14 in FontSecondaryAlt with spacing 0.28 (14 × 0.02), half the 0.56 used by the regular
    /// small body style.
    /// </summary>
    protected override Style SecondarySmallBodyBoldInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontSecondaryAlt" },
                    new Setter { Property = Label.FontSizeProperty, Value = 14 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.28 }
                }
        };

    #endregion SecondarySmallBodyBoldTextStyle

    #region DietaryTagStyle

    /// <summary>
    /// Size 12 in FontSecondaryAlt without a spacing setter, matching TinyLabelInner apart from the
    /// font family.
    /// </summary>
    protected override Style DietaryTagInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontSecondaryAlt" },
                    new Setter { Property = Label.FontSizeProperty, Value = 12 }
                }
        };

    #endregion DietaryTagStyle

    #region LinkSmallStyle

    /// <summary>
    /// Underlined version of the size-12, 0.24-spacing FontSecondaryAlt setters used by
    /// NavSelectedInner and TinyLabelBoldInner.
    /// </summary>
    protected override Style LinkSmallInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontSecondaryAlt" },
                    new Setter { Property = Label.FontSizeProperty, Value = 12 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.24 },
                    new Setter { Property = Label.TextDecorationsProperty, Value = TextDecorations.Underline }
                }
        };

    #endregion LinkSmallStyle

    #region NavSelectedStyle

    /// <summary>
    /// Size 12 in FontSecondaryAlt with spacing 0.24. TinyLabelBoldInner has exactly the same
    /// setters, so a change meant for both has to be made in both places.
    /// </summary>
    protected override Style NavSelectedInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontSecondaryAlt" },
                    new Setter { Property = Label.FontSizeProperty, Value = 12 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.24 }
                }
        };

    #endregion NavSelectedStyle

    #region TinyLabelBoldStyle

    /// <summary>
    /// Same three setters as NavSelectedInner, and the same as LinkSmallInner without its
    /// underline.
    /// </summary>
    protected override Style TinyLabelBoldInner { get; }
        = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "FontSecondaryAlt" },
                    new Setter { Property = Label.FontSizeProperty, Value = 12 },
                    new Setter { Property = Label.CharacterSpacingProperty, Value = 0.24 }
                }
        };

    #endregion TinyLabelBoldStyle

    #endregion TextStyles

    #region CheckBoxStyle

    /// <summary>
    /// Copies the base checkbox style and replaces its header and description text styles. Because
    /// it is expression-bodied, each read builds two new Style objects and checks the platform
    /// again.
    /// </summary>
    protected override CheckBoxStyle CheckBoxInner
        => base.CheckBoxInner with
        {
            HeaderTextStyle = new Style(typeof(Label))
                {
                    ApplyToDerivedTypes = true,
                    BasedOn = SecondarySmallBodyBold,
                    Setters =
                    {
                        new Setter
                        {
                            // BasedOn takes the settings of the inherited SecondarySmallBodyBold
                            // style, and this setter adds only padding. That padding is 3 on the
                            // left everywhere, plus 2 at the bottom on iOS. BasedOn requires the
                            // referenced style's target type to be Label or a base type of it.
                            Property = Label.PaddingProperty,
                            Value = DeviceInfo.Platform == DevicePlatform.iOS
                                ? new Thickness(3, 0, 0, 2)
                                : new Thickness(3, 0, 0, 0)
                        }
                    }
                },
            DescriptionTextStyle = new Style(typeof(Label))
                {
                    ApplyToDerivedTypes = true,
                    BasedOn = TinyLabel,
                    Setters =
                    {
                        new Setter
                        {
                            // Same padding rule as the header, layered on the inherited TinyLabel
                            // style. Both copies have to change together to keep the header and
                            // description aligned.
                            Property = Label.PaddingProperty,
                            Value = DeviceInfo.Platform == DevicePlatform.iOS
                                ? new Thickness(3, 0, 0, 2)
                                : new Thickness(3, 0, 0, 0)
                        }
                    }
                }
        };

    #endregion CheckBoxStyle

    #region OrderSummaryHeaderComponentStyle

    /// <summary>
    /// Twenty-five positional arguments, many of them TextInvert. Because colors and styles repeat,
    /// a misplaced argument of the same type still compiles and only shows up on screen.
    /// Thickness(29, 0) gives 29 left and right and 0 top and bottom.
    /// </summary>
    protected override OrderSummaryHeaderComponentStyle OrderSummaryHeaderComponentInner
        => new(
            Colors.SurfaceBrandAlt,
            Colors.SurfaceBrandSecondaryLight,
            SecondarySmallBody,
            Colors.TextPrimary,
            Colors.IconBrandPrimary,
            Colors.IconDisabled,
            TinyLabelBold,
            Colors.TextInvert,
            Colors.TextInvert,
            Colors.TextInvert,
            XLargeDisplayHeading,
            Colors.TextInvert,
            SubHeading,
            Colors.TextInvert,
            SecondaryBodyText,
            Colors.TextInvert,
            Colors.TextInvert,
            XLargeDisplayHeading,
            Colors.TextInvert,
            Colors.TextInvert,
            new Thickness(29, 0),
            Colors.TextInvert,
            Colors.TextBrandSecondary,
            Colors.BrandSecondary,
            SecondarySmallBody);

    #endregion OrderSummaryHeaderComponentStyle

    #region ProfilePageMemberHeaderComponentStyle

    /// <summary>
    /// Five positional values: the brand alternate surface, then two text style and color pairs.
    /// Both of those colors are the secondary component text color.
    /// </summary>
    protected override ProfilePageMemberHeaderComponentStyle ProfilePageMemberHeaderComponentInner
        => new(
            Colors.SurfaceBrandAlt,
            XLargeDisplayHeading,
            Colors.ComponentSecondaryText,
            SecondarySmallBody,
            Colors.ComponentSecondaryText);

    #endregion ProfilePageMemberHeaderComponentStyle

    #region SplashScreenPageStyle

    /// <summary>
    /// Starts from the base splash page style and overrides six colors. Properties not listed stay
    /// as the base defines them.
    /// </summary>
    protected override SplashScreenPageStyle SplashScreenPageStyleInner
        => base.SplashScreenPageStyleInner with
        {
            InitialViewBackgroundColor = Colors.SurfacePrimary,
            ContentHeaderTextColor = Colors.BrandPrimary,
            ContentBackgroundColor = Colors.SurfacePrimary,
            ContentDescriptionTextColor = Colors.TextDark,
            IndicatorSelectedColor = Colors.IconBrandPrimary,
            IndicatorUnselectedColor = Colors.SurfaceMinimal,
        };

    #endregion SplashScreenPageStyle

    #region MenuFlowPageContainerStyle

    /// <summary>
    /// Only the two expanded-header text styles change; the rest of the container style is the base
    /// value.
    /// </summary>
    protected override MenuFlowPageContainerStyle MenuFlowPageContainerInner
        => base.MenuFlowPageContainerInner with
        {
            ExpandedHeaderPageIndicatorTextStyle = TinyLabel,
            ExpandedHeaderTitleTextStyle = SecondaryBodyText,
        };

    #endregion MenuFlowPageContainerStyle

    #region TabBarBadgeTextStyle

    /// <summary>
    /// Built once per instance: size 12 in FontSecondaryAlt, with the secondary component text
    /// color and the brand primary color, and false as the last argument.
    /// </summary>
    protected override TabBarBadgeStyle TabBarBadgeTextStyleInner { get; }
        = new(12, "FontSecondaryAlt", Colors.ComponentSecondaryText, Colors.BrandPrimary, false);

    #endregion TabBarBadgeTextStyle

    #region TabBarSelectedTextStyle

    /// <summary>
    /// Selected tab text is size 11 in FontSecondaryAlt and brand primary. Compared with unselected
    /// text, switching tabs changes the font family, size and color.
    /// </summary>
    protected override TextStyle TabBarSelectedTextStyleInner { get; }
        = new(11, "FontSecondaryAlt", Colors.BrandPrimary, false);

    #endregion TabBarSelectedTextStyle

    #region TabBarUnselectedTextStyle

    /// <summary>
    /// Unselected tab text is size 10 in FontSecondary with the primary text color.
    /// </summary>
    protected override TextStyle TabBarUnselectedTextStyleInner { get; }
        = new(10, "FontSecondary", Colors.TextPrimary, false);

    #endregion TabBarUnselectedTextStyle

    #region MemberPointsTileStyle

    /// <summary>
    /// Keeps the base tile style and swaps only the balance text color.
    /// </summary>
    protected override MemberPointsTileStyle MemberPointsTileInner
        => base.MemberPointsTileInner with { BalanceTextColor = Colors.TextPrimary };

    #endregion MemberPointsTileStyle

    #region LoyaltyPointsCountTileStyle

    /// <summary>
    /// Pairs the inherited XLargeDisplayHeading style with the primary text color; a new record is
    /// built on each read.
    /// </summary>
    protected override LoyaltyPointsCountTileStyle LoyaltyPointsCountTileInner
        => new(XLargeDisplayHeading, Colors.TextPrimary);

    #endregion LoyaltyPointsCountTileStyle

    #region OrderSummaryCartPriceDetailsComponentStyle

    /// <summary>
    /// Seventeen positional arguments, with TextSuccess appearing six times, five of them in a row.
    /// Inserting or removing one argument would shift the rest into the wrong slots and still
    /// compile wherever the types line up.
    /// </summary>
    protected override OrderSummaryCartPriceDetailsComponentStyle OrderSummaryCartPriceDetailsComponentInner
        => new(
            Colors.SurfaceBrandPrimaryLight,
            Colors.TextPrimary,
            SecondarySmallBodyBold,
            Colors.TextSuccess,
            SecondarySmallBodyBold,
            Colors.TextSuccess,
            Colors.TextSuccess,
            Colors.TextSuccess,
            Colors.TextSuccess,
            Colors.TextSuccess,
            SecondarySmallBody,
            Colors.TextPrimary,
            SecondaryBodyText,
            Colors.TextPrimary,
            SecondaryBodyTextBold,
            SecondaryBodyText,
            Colors.TextPrimary);

    #endregion OrderSummaryCartPriceDetailsComponentStyle

    #region OrderSummaryOnlineMenuItemComponentStyle

    /// <summary>
    /// Nine values: the minimal surface color and the inherited Shadow1, then alternating text
    /// styles and colors, closing with the secondary component background.
    /// </summary>
    protected override OnlineMenuItemComponentStyle OnlineMenuItemComponentInner
        => new(
            Colors.SurfaceMinimal,
            Shadow1,
            TinyLabel,
            Colors.TextPrimary,
            MenuHeader,
            Colors.TextPrimary,
            TinyLabelBold,
            Colors.ComponentSecondaryText,
            Colors.ComponentSecondaryBackground);

    #endregion OrderSummaryOnlineMenuItemComponentStyle

    #region CartRewardItemTileStyle

    /// <summary>
    /// Fifteen positional values. After the rewards surface color come three text style and
    /// inverted text color pairs, and BorderXLight closes the list as in CartItemTileInner.
    /// </summary>
    protected override CardRewardItemTile CartRewardItemTileInner
        => new(
            SecondaryBodyTextBold,
            Colors.TextPrimary,
            SecondaryBodyTextBold,
            Colors.TextPrimary,
            Colors.TextBrandRewards,
            SecondarySmallBody,
            Colors.TextPrimary,
            Colors.SurfaceBrandRewards,
            SecondarySmallBodyBold,
            Colors.TextInvert,
            SecondarySmallBody,
            Colors.TextInvert,
            TinyLabel,
            Colors.TextInvert,
            Colors.BorderXLight);

    #endregion CartRewardItemTileStyle

    #region CartItemTileStyle

    /// <summary>
    /// Seventeen positional values beginning with a transparent background. It is written with the
    /// full MAUI namespace for the reason noted at SelectablePillButtonInner.
    /// </summary>
    protected override CartItemTileStyle CartItemTileInner
        => new(
            Microsoft.Maui.Graphics.Colors.Transparent,
            SecondaryBodyTextBold,
            Colors.TextPrimary,
            SecondaryBodyTextBold,
            Colors.TextBrandRewards,
            Colors.TextPrimary,
            SecondarySmallBody,
            Colors.TextDark,
            Colors.SurfaceBrandSecondaryLight,
            Colors.IconDark,
            SecondarySmallBodyBold,
            Colors.TextPrimary,
            SecondarySmallBody,
            Colors.TextPrimary,
            TinyLabel,
            Colors.TextPrimary,
            Colors.BorderXLight);

    #endregion CartItemTileStyle

    #region LogInSignUpTabComponentStyle (Two Tabs)

    /// <summary>
    /// Copy of the base tab component style, using the SubHeading text style and brand primary for
    /// both the selected text and the border.
    /// </summary>
    protected override LogInSignUpTabComponentStyle LogInSignUpTabComponentInner
        => base.LogInSignUpTabComponentInner with
        {
            TextStyle = SubHeading,
            SelectedTextColor = Colors.BrandPrimary,
            BorderColor = Colors.BrandPrimary,
        };

    #endregion LogInSignUpTabComponentStyle (Two Tabs)

    #region LogInSignUpTypeComponentStyle (CTA)

    /// <summary>
    /// Replaces the text style and sets Bounds with new(0, 19), which is target-typed from the
    /// property's declared type. Every other property comes from the base value.
    /// </summary>
    protected override SignInSignUpTypeComponentStyle SignUpTypeComponentInner
        => base.SignUpTypeComponentInner with
        {
            TextStyle = SecondarySmallBodyBold,
            Bounds = new(0, 19)
        };

    #endregion LogInSignUpTypeComponentStyle (CTA)

    #region Orders

    #region OrderConfigOrderTypeSelectionComponentStyle

    /// <summary>
    /// Changes a single color on the base order-type selection style, leaving the rest as the base
    /// defines it.
    /// </summary>
    protected override OrderConfigOrderTypeSelectionComponentStyle OrderConfigOrderTypeSelectionComponentInner
        => base.OrderConfigOrderTypeSelectionComponentInner with
        {
            LocationsAvailableOrderTypeDescriptionSelectedTextColor = Colors.ComponentPrimaryText
        };

    #endregion OrderConfigOrderTypeSelectionComponentStyle

    #region CheckoutOrderConfigTileStyle

    /// <summary>
    /// Overrides the background and three text style and color pairs, all using TextDark. The order
    /// type description keeps its base text style and only gets a new color.
    /// </summary>
    protected override CheckoutOrderConfigTileStyle CheckoutOrderConfigTileInner
        => base.CheckoutOrderConfigTileInner with
        {
            BackgroundColor = Colors.SurfaceBrandSecondaryLight,
            OrderTypeDescriptionTextColor = Colors.TextDark,
            LocationTextStyle = MenuHeader,
            LocationTextColor = Colors.TextDark,
            DistanceToLocationTextStyle = SecondarySmallBody,
            DistanceToLocationTextColor = Colors.TextDark,
            PickupTimeTextStyle = SecondarySmallBody,
            PickupTimeTextColor = Colors.TextDark
        };

    #endregion CheckoutOrderConfigTileStyle

    #endregion Orders

    #region PromotionTile

    /// <summary>
    /// Only the description text style is replaced; the returned record is otherwise the base
    /// promotion tile style.
    /// </summary>
    protected override PromotionTileStyle PromotionTileStyleInner
        => base.PromotionTileStyleInner with
        {
            DescriptionTextStyle = SecondarySmallBody
        };

    #endregion PromotionTile
}

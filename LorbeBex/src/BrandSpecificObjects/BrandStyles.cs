/*
 * Builds one brand's full set of Xamarin.Forms text and image styles and exposes them through
 * members that override those of its base record. The constructor creates every Style object once
 * and stores it in a readonly field. The plain getters return those fields unchanged. The
 * composite component styles are instead created anew on every read, by combining those text
 * styles with named values such as TextInvert or Shadow1. Record value semantics are written out
 * by hand: equality and hashing defer to the base and then walk every field, the private copy
 * constructor backs cloning, and ToString shows only what the base prints.
 */
using System;
using System.Collections.Generic;
using FormsColor = Xamarin.Forms.Color;
using DrawingColor = System.Drawing.Color;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using static SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Colors;
using Thickness = Xamarin.Forms.Thickness;

namespace LorbeBex.BrandSpecificObjects
{
    /// <summary>
    /// Sealing the record fixes EqualityContract to this one type and makes the private copy
    /// constructor the only way a clone of it gets built.
    /// </summary>
    public sealed record BrandStyles : Styles
    {
        /// <summary>
        /// These readonly fields are set only in the two constructors, so an instance keeps the
        /// same Style objects for its whole life. Every getter that returns one of them hands out
        /// that same shared instance.
        /// </summary>
        readonly Xamarin.Forms.Style OnboardingLogoImageStyleField;
        readonly Xamarin.Forms.Style LogoHeaderStyleField;
        readonly Xamarin.Forms.Style MemberCardImageField;
        readonly Xamarin.Forms.Style ProgressBarImageStyleField;
        readonly Xamarin.Forms.Style XxLargeDisplayHeadingField;
        readonly Xamarin.Forms.Style XLargeDisplayHeadingField;
        readonly Xamarin.Forms.Style LargeHeadingField;
        readonly Xamarin.Forms.Style HeadingField;
        readonly Xamarin.Forms.Style SubHeadingField;
        readonly Xamarin.Forms.Style MenuHeaderField;
        readonly Xamarin.Forms.Style ModHeaderField;
        readonly Xamarin.Forms.Style SecondaryBodyTextField;
        readonly Xamarin.Forms.Style SecondarySmallBodyField;
        readonly Xamarin.Forms.Style SecondarySmallBodyEntryField;
        readonly Xamarin.Forms.Style SecondarySmallBodyEditorField;
        readonly Xamarin.Forms.Style SecondarySmallBodyPickerField;
        readonly Xamarin.Forms.Style TinyLabelField;
        readonly Xamarin.Forms.Style NavTextField;
        readonly Xamarin.Forms.Style SecondaryBodyTextBoldField;
        readonly Xamarin.Forms.Style SecondarySmallBodyBoldField;
        readonly Xamarin.Forms.Style LinkLargeField;
        readonly Xamarin.Forms.Style LinkSmallField;
        readonly Xamarin.Forms.Style TinyLabelBoldField;
        readonly Xamarin.Forms.Style NavSelectedField;
        readonly Xamarin.Forms.Style DietaryTagField;
        /// <summary>
        /// The two non-Style fields are built at the end of the constructor from a size, a font
        /// family name, named values and a flag. Like the Style fields, they take part in Equals,
        /// GetHashCode and the copy constructor.
        /// </summary>
        readonly TextStyle TabBarSelectedTextStyleField;
        readonly TabBarBadgeStyle TabBarBadgeTextStyleField;

        /// <summary>
        /// Record equality compares this contract, so a BrandStyles does not equal an instance of
        /// another record type derived from the same base, even when their fields match.
        /// </summary>
        protected override Type EqualityContract => typeof(BrandStyles);

        /// <summary>
        /// Each getter of this field-backed form returns the object built in the constructor, so
        /// repeated reads give the same reference.
        /// </summary>
        protected override Xamarin.Forms.Style OnboardingLogoImageStyleInner => OnboardingLogoImageStyleField;

        protected override Xamarin.Forms.Style LogoHeaderStyleInner => LogoHeaderStyleField;

        protected override Xamarin.Forms.Style MemberCardImageInner => MemberCardImageField;

        protected override Xamarin.Forms.Style ProgressBarImageStyleInner => ProgressBarImageStyleField;

        /// <summary>
        /// Unlike the field-backed getters, this composite is constructed on every read, so two
        /// reads give two distinct objects. It passes ProgressBarImageStyleInner through, so the
        /// image inside it gets the white background and 5-unit margin set up in the constructor.
        /// </summary>
        protected override ProgressBarStyle ProgressBarInner => new ProgressBarStyle(BrandSecondary, BrandRewards, SurfaceMinimal, SurfacePrimary, Shadow1, ProgressBarImageStyleInner);

        /// <summary>
        /// Composite styles such as this one take their arguments by position, and many of those
        /// arguments share a type. Swapping two of them still compiles but silently changes which
        /// part of the component receives which colour or text style.
        /// </summary>
        protected override OrderTypeTagStyle OrderTypeTagInner => new OrderTypeTagStyle(SurfaceMinimal, TextPrimary, TinyLabel);

        protected override TextBadgeStyle BadgeStyleInner => new TextBadgeStyle(IconBrandSecondary, TextBrandPrimary, NavSelected);

        /// <summary>
        /// The two DrawingColor.Transparent arguments are literal System.Drawing colours written
        /// through the DrawingColor alias. That alias keeps them apart from the Xamarin.Forms
        /// Color, which is imported here as FormsColor.
        /// </summary>
        protected override SelectablePillButtonStyle SelectablePillButtonInner => new SelectablePillButtonStyle(DrawingColor.Transparent, ComponentPrimaryBackground, BorderMedium, DrawingColor.Transparent, TextDark, SecondarySmallBody, ComponentPrimaryText, SecondarySmallBodyBold);

        /// <summary>
        /// The text style getters from here down return fields built in the constructor. Sizes step
        /// down within each font family; for example, FontPrimary runs 40, 24, 22, 20, 16 and 14
        /// from XxLargeDisplayHeading to MenuHeader.
        /// </summary>
        protected override Xamarin.Forms.Style XxLargeDisplayHeadingInner => XxLargeDisplayHeadingField;

        protected override Xamarin.Forms.Style XLargeDisplayHeadingInner => XLargeDisplayHeadingField;

        protected override Xamarin.Forms.Style LargeHeadingInner => LargeHeadingField;

        protected override Xamarin.Forms.Style HeadingInner => HeadingField;

        protected override Xamarin.Forms.Style SubHeadingInner => SubHeadingField;

        protected override Xamarin.Forms.Style MenuHeaderInner => MenuHeaderField;

        protected override Xamarin.Forms.Style ModHeaderInner => ModHeaderField;

        protected override Xamarin.Forms.Style SecondaryBodyTextInner => SecondaryBodyTextField;

        protected override Xamarin.Forms.Style SecondarySmallBodyInner => SecondarySmallBodyField;

        /// <summary>
        /// The Entry, Editor and Picker getters return separate fields rather than reusing the
        /// Label-targeted SecondarySmallBodyField, because each of those fields is built for its
        /// own control type.
        /// </summary>
        protected override Xamarin.Forms.Style SecondarySmallBodyEntryInner => SecondarySmallBodyEntryField;

        protected override Xamarin.Forms.Style SecondarySmallBodyEditorInner => SecondarySmallBodyEditorField;

        protected override Xamarin.Forms.Style SecondarySmallBodyPickerInner => SecondarySmallBodyPickerField;

        protected override Xamarin.Forms.Style TinyLabelInner => TinyLabelField;

        protected override Xamarin.Forms.Style NavTextInner => NavTextField;

        protected override Xamarin.Forms.Style SecondaryBodyTextBoldInner => SecondaryBodyTextBoldField;

        protected override Xamarin.Forms.Style SecondarySmallBodyBoldInner => SecondarySmallBodyBoldField;

        protected override Xamarin.Forms.Style LinkLargeInner => LinkLargeField;

        protected override Xamarin.Forms.Style LinkSmallInner => LinkSmallField;

        protected override Xamarin.Forms.Style TinyLabelBoldInner => TinyLabelBoldField;

        protected override Xamarin.Forms.Style NavSelectedInner => NavSelectedField;

        protected override Xamarin.Forms.Style DietaryTagInner => DietaryTagField;

        /// <summary>
        /// Like every composite here, this is built on each read and is not stored. TextInvert is
        /// passed twice, once after each of the two text styles it is paired with.
        /// </summary>
        protected override ProfilePageMemberHeaderComponentStyle ProfilePageMemberHeaderComponentInner => new ProfilePageMemberHeaderComponentStyle(SurfaceBrandPrimary, XLargeDisplayHeading, TextInvert, SecondarySmallBody, TextInvert);

        /// <summary>
        /// With 25 positional arguments, this list is second in length only to the menu flow
        /// container's, and TextInvert alone fills eleven of the positions. new Thickness(29, 0) is
        /// the two-value form, giving 29 on the left and right and 0 on the top and bottom.
        /// </summary>
        protected override OrderSummaryHeaderComponentStyle OrderSummaryHeaderComponentInner => new OrderSummaryHeaderComponentStyle(SurfaceBrandPrimary, SurfaceBrandPrimaryLight, SecondarySmallBody, TextBrandPrimary, IconBrandPrimary, IconDisabled, TinyLabelBold, TextInvert, TextInvert, TextInvert, SubHeading, TextInvert, SecondaryBodyText, TextInvert, SecondaryBodyText, TextInvert, TextInvert, XLargeDisplayHeading, TextInvert, TextInvert, new Thickness(29, 0), TextInvert, TextBrandPrimary, BrandSecondary, TinyLabelBold);

        /// <summary>
        /// Takes 28 positional arguments, several of them repeated (TextPrimary, SubHeading,
        /// IconSuccess, ComponentPrimaryText, ComponentPrimaryBackground). Adding or removing one
        /// in the middle shifts every later argument onto a different parameter whenever the types
        /// still line up.
        /// </summary>
        protected override MenuFlowPageContainerStyle MenuFlowPageContainerInner => new MenuFlowPageContainerStyle(ComponentPrimaryBackground, IconSuccess, MenuHeader, ComponentPrimaryText, SubHeading, TextPrimary, SubHeading, TextPrimary, SecondarySmallBody, TextPrimary, ComponentPrimaryBackground, TinyLabelBold, ComponentPrimaryText, ComponentPrimaryText, ComponentPrimaryBackground, IconSuccess, SubHeading, TextPrimary, TinyLabel, TextDark, IconBrandSecondary, IconSuccess, NavSelected, SurfaceBrandPrimary, SurfacePrimary, IconDark, Shadow1, BorderXLight);

        /// <summary>
        /// Field-backed, unlike the composites around it, so the tab bar text and badge styles stay
        /// the same objects for the life of the instance and are included in equality and hashing.
        /// </summary>
        protected override TextStyle TabBarSelectedTextStyleInner => TabBarSelectedTextStyleField;

        protected override TabBarBadgeStyle TabBarBadgeTextStyleInner => TabBarBadgeTextStyleField;

        /// <summary>
        /// SurfacePrimary fills both of the first two positions, and BrandPrimary appears three
        /// times, alternating with the text and surface values that follow.
        /// </summary>
        protected override SplashScreenPageStyle SplashScreenPageStyleInner => new SplashScreenPageStyle(SurfacePrimary, SurfacePrimary, XLargeDisplayHeading, BrandPrimary, SecondaryBodyText, BrandPrimary, SurfaceMinimal, BrandPrimary);

        /// <summary>
        /// Like the other composites, this is rebuilt from shared text styles and named values on
        /// each read. None of these objects is held in a field, so Equals and GetHashCode never
        /// look at them.
        /// </summary>
        protected override OnlineMenuItemComponentStyle OnlineMenuItemComponentInner => new OnlineMenuItemComponentStyle(SurfaceMinimal, Shadow1, TinyLabel, TextPrimary, MenuHeader, TextPrimary, TinyLabelBold, ComponentSecondaryText, ComponentSecondaryBackground);

        /// <summary>
        /// The arguments alternate a text style and a colour value: MenuHeader with TextPrimary,
        /// then TinyLabel with TextDark.
        /// </summary>
        protected override PromotionTileStyle PromotionTileStyleInner => new PromotionTileStyle(MenuHeader, TextPrimary, TinyLabel, TextDark);

        protected override OfferTileStyle OfferTileInner => new OfferTileStyle(SurfaceMinimal, Shadow1, ComponentSurfacePrimary, TextPrimary, MenuHeader, TextDark, TinyLabel, ComponentPrimaryBackground, ComponentPrimaryText, TinyLabelBold);

        protected override ProfileTabListElementComponentStyle ProfileTabListElementComponentInner => new ProfileTabListElementComponentStyle(TextPrimary, MenuHeader);

        /// <summary>
        /// MenuHeader is passed twice, once before TextDark and once before TextPrimary, so only
        /// argument order tells the two uses apart.
        /// </summary>
        protected override LogInSignUpTabComponentStyle LogInSignUpTabComponentInner => new LogInSignUpTabComponentStyle(SurfacePrimary, Shadow1, MenuHeader, TextDark, MenuHeader, TextPrimary, BorderBrandPrimary);

        /// <summary>
        /// Produces the usual record layout. If the base prints, for example, Name = X, the result
        /// is BrandStyles { Name = X }; if PrintMembers returns false, it is BrandStyles { }. The
        /// fields declared in this record never show up, because PrintMembers only delegates to the
        /// base.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("BrandStyles");
            sb.Append(" { ");
            // The extra space is added only when the base actually wrote members, so the closing
            // brace sits one space after the last member in both cases.
            if (PrintMembers(sb))
            {
                sb.Append(" ");
            }
            sb.Append("}");
            return sb.ToString();
        }

        /// <summary>
        /// Writes nothing of its own, so its return value is exactly what the base reports about
        /// having written members.
        /// </summary>
        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            return base.PrintMembers(builder);
        }

        /// <summary>
        /// Starts from the base hash and, for each of the 27 fields in declaration order,
        /// multiplies the running value by -1521134295 and adds that field's hash from
        /// EqualityComparer.Default, which is 0 for null. For example, a base hash of 1 and a null
        /// first field give -1521134295 after the first step. The products overflow int routinely
        /// and rely on unchecked wrapping. A field added here must also be added to Equals, so that
        /// instances Equals treats as equal always hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            return ((((((((((((((((((((((((((base.GetHashCode() * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(OnboardingLogoImageStyleField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(LogoHeaderStyleField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(MemberCardImageField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(ProgressBarImageStyleField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(XxLargeDisplayHeadingField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(XLargeDisplayHeadingField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(LargeHeadingField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(HeadingField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(SubHeadingField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(MenuHeaderField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(ModHeaderField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(SecondaryBodyTextField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(SecondarySmallBodyField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(SecondarySmallBodyEntryField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(SecondarySmallBodyEditorField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(SecondarySmallBodyPickerField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(TinyLabelField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(NavTextField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(SecondaryBodyTextBoldField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(SecondarySmallBodyBoldField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(LinkLargeField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(LinkSmallField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(TinyLabelBoldField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(NavSelectedField)) * -1521134295 + EqualityComparer<Xamarin.Forms.Style>.Default.GetHashCode(DietaryTagField)) * -1521134295 + EqualityComparer<TextStyle>.Default.GetHashCode(TabBarSelectedTextStyleField)) * -1521134295 + EqualityComparer<TabBarBadgeStyle>.Default.GetHashCode(TabBarBadgeTextStyleField);
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this reads as same reference, or else base
        /// equality and then every field equal in declaration order, stopping at the first
        /// mismatch. Other's fields are read only after base.Equals(other) succeeds, so a null
        /// other must be rejected by that base check. Each constructor call makes fresh Style
        /// objects, so whether two separately built instances match depends on Style's own Equals.
        /// A clone from the copy constructor shares the same references.
        /// </summary>
        public bool Equals(BrandStyles? other)
        {
            return (object)this == other || base.Equals(other) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(OnboardingLogoImageStyleField, other.OnboardingLogoImageStyleField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(LogoHeaderStyleField, other.LogoHeaderStyleField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(MemberCardImageField, other.MemberCardImageField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(ProgressBarImageStyleField, other.ProgressBarImageStyleField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(XxLargeDisplayHeadingField, other.XxLargeDisplayHeadingField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(XLargeDisplayHeadingField, other.XLargeDisplayHeadingField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(LargeHeadingField, other.LargeHeadingField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(HeadingField, other.HeadingField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(SubHeadingField, other.SubHeadingField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(MenuHeaderField, other.MenuHeaderField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(ModHeaderField, other.ModHeaderField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(SecondaryBodyTextField, other.SecondaryBodyTextField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(SecondarySmallBodyField, other.SecondarySmallBodyField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(SecondarySmallBodyEntryField, other.SecondarySmallBodyEntryField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(SecondarySmallBodyEditorField, other.SecondarySmallBodyEditorField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(SecondarySmallBodyPickerField, other.SecondarySmallBodyPickerField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(TinyLabelField, other.TinyLabelField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(NavTextField, other.NavTextField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(SecondaryBodyTextBoldField, other.SecondaryBodyTextBoldField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(SecondarySmallBodyBoldField, other.SecondarySmallBodyBoldField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(LinkLargeField, other.LinkLargeField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(LinkSmallField, other.LinkSmallField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(TinyLabelBoldField, other.TinyLabelBoldField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(NavSelectedField, other.NavSelectedField) && EqualityComparer<Xamarin.Forms.Style>.Default.Equals(DietaryTagField, other.DietaryTagField) && EqualityComparer<TextStyle>.Default.Equals(TabBarSelectedTextStyleField, other.TabBarSelectedTextStyleField) && EqualityComparer<TabBarBadgeStyle>.Default.Equals(TabBarBadgeTextStyleField, other.TabBarBadgeTextStyleField);
        }

        /// <summary>
        /// Backs record cloning: base(original) copies the base part first, then all 27 fields are
        /// assigned from the original. Xamarin.Forms.Style is a class, so the clone and the
        /// original share the same Style objects, and a change to one object's setters is visible
        /// through both records.
        /// </summary>
        private BrandStyles(BrandStyles original) : base(original)
        {
            OnboardingLogoImageStyleField = original.OnboardingLogoImageStyleField;
            LogoHeaderStyleField = original.LogoHeaderStyleField;
            MemberCardImageField = original.MemberCardImageField;
            ProgressBarImageStyleField = original.ProgressBarImageStyleField;
            XxLargeDisplayHeadingField = original.XxLargeDisplayHeadingField;
            XLargeDisplayHeadingField = original.XLargeDisplayHeadingField;
            LargeHeadingField = original.LargeHeadingField;
            HeadingField = original.HeadingField;
            SubHeadingField = original.SubHeadingField;
            MenuHeaderField = original.MenuHeaderField;
            ModHeaderField = original.ModHeaderField;
            SecondaryBodyTextField = original.SecondaryBodyTextField;
            SecondarySmallBodyField = original.SecondarySmallBodyField;
            SecondarySmallBodyEntryField = original.SecondarySmallBodyEntryField;
            SecondarySmallBodyEditorField = original.SecondarySmallBodyEditorField;
            SecondarySmallBodyPickerField = original.SecondarySmallBodyPickerField;
            TinyLabelField = original.TinyLabelField;
            NavTextField = original.NavTextField;
            SecondaryBodyTextBoldField = original.SecondaryBodyTextBoldField;
            SecondarySmallBodyBoldField = original.SecondarySmallBodyBoldField;
            LinkLargeField = original.LinkLargeField;
            LinkSmallField = original.LinkSmallField;
            TinyLabelBoldField = original.TinyLabelBoldField;
            NavSelectedField = original.NavSelectedField;
            DietaryTagField = original.DietaryTagField;
            TabBarSelectedTextStyleField = original.TabBarSelectedTextStyleField;
            TabBarBadgeTextStyleField = original.TabBarBadgeTextStyleField;
        }

        /// <summary>
        /// Runs base() first, then builds each field in declaration order. Because every field is
        /// readonly, this is the only place a new instance's styles are chosen; the copy
        /// constructor only copies them.
        /// </summary>
        public BrandStyles() : base() 
        {
            // ApplyToDerivedTypes extends the style to subclasses of Image. A HeightRequest and
            // WidthRequest of 190 each ask for a square box, and AspectFit scales the image to fit
            // inside that box without cropping.
            OnboardingLogoImageStyleField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Image))
            {
                ApplyToDerivedTypes = true,
                Setters =
                    {
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Image.HeightRequestProperty,
                            Value = 190
                        },
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Image.WidthRequestProperty,
                            Value = 190
                        },
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Image.AspectProperty,
                            Value = Xamarin.Forms.Aspect.AspectFit
                        }
                    }
            };

            // ApplyToDerivedTypes is not set here, unlike the onboarding logo and progress bar
            // image styles. Thickness(0, 20, 0, 20) is left, top, right and bottom, giving 20
            // above and 20 below with no side margin.
            LogoHeaderStyleField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Image))
            {
                Setters =
                    {
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Image.AspectProperty,
                            Value = Xamarin.Forms.Aspect.AspectFit
                        },
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Image.MarginProperty,
                            Value = new Thickness(0, 20, 0, 20)
                        },
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Image.HeightRequestProperty,
                            Value = 32
                        }
                    }
            };

            // Requests a height of 35 with AspectFit. Thickness(0, 54, 0, 0) puts 54 units of
            // space above the image only. As with the header logo, ApplyToDerivedTypes is left
            // unset.
            MemberCardImageField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Image))
            {
                Setters =
                    {
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Image.HeightRequestProperty,
                            Value = 35
                        },
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Image.AspectProperty,
                            Value = Xamarin.Forms.Aspect.AspectFit
                        },
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Image.MarginProperty,
                            Value = new Thickness(0, 54, 0, 0)
                        }
                    }
            };

            // FormsColor.White is used because BackgroundColorProperty holds a Xamarin.Forms
            // Color, not the System.Drawing colours used elsewhere in this record. Thickness(5)
            // gives 5 on all four sides. This is the image style that ProgressBarInner passes into
            // its composite.
            ProgressBarImageStyleField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Image))
            {
                ApplyToDerivedTypes = true,
                Setters =
                    {
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Image.BackgroundColorProperty,
                            Value = FormsColor.White
                        },
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Image.MarginProperty,
                            Value = new Thickness(5)
                        }
                    }
            };

            // Each label style pairs a font family name with a size. The family is a plain string,
            // so a misspelt name is not caught at compile time and only shows up when text
            // renders.
            XxLargeDisplayHeadingField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                    {
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Label.FontFamilyProperty,
                            Value = "FontPrimary"
                        },
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Label.FontSizeProperty,
                            Value = 40
                        }
                    }
            };

            XLargeDisplayHeadingField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                    {
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Label.FontFamilyProperty,
                            Value = "FontPrimary"
                        },
                        new Xamarin.Forms.Setter
                        {
                            Property = Xamarin.Forms.Label.FontSizeProperty,
                            Value = 24
                        }
                    }
            };

            LargeHeadingField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontPrimary"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 22
                    }
                }
            };

            HeadingField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontPrimary"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 20
                    }
                }
            };

            SubHeadingField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontPrimary"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 16
                    }
                }
            };

            MenuHeaderField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontPrimary"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 14
                    }
                }
            };

            // ModHeader switches to FontSecondary at 18, which is larger than the FontSecondary
            // body sizes of 16, 14, 12 and 10 that follow.
            ModHeaderField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 18
                    }
                }
            };

            // Same size 16 as SubHeadingField, so the two differ only in font family.
            SecondaryBodyTextField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 16
                    }
                }
            };

            SecondarySmallBodyField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 14
                    }
                }
            };

            // The Entry, Editor and Picker copies repeat FontSecondary at 14 for their own control
            // types, because a Style applies only to its TargetType and subclasses of it.
            SecondarySmallBodyEntryField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Entry))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 14
                    }
                }
            };

            SecondarySmallBodyEditorField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Editor))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Editor.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Editor.FontSizeProperty,
                        Value = 14
                    }
                }
            };

            SecondarySmallBodyPickerField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Picker))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Editor.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Editor.FontSizeProperty,
                        Value = 14
                    }
                }
            };

            // 12 here and 10 in NavTextField continue the FontSecondary sizes downward, making
            // NavText the smallest in that family.
            TinyLabelField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 12
                    }
                }
            };

            NavTextField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 10
                    }
                }
            };

            // The FontSecondaryAlt styles mirror the FontSecondary sizes. SecondaryBodyTextBold at
            // 16, SecondarySmallBodyBold at 14 and TinyLabelBold at 12 match SecondaryBodyText,
            // SecondarySmallBody and TinyLabel, differing only in font family.
            SecondaryBodyTextBoldField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontSecondaryAlt"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 16
                    }
                }
            };

            SecondarySmallBodyBoldField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontSecondaryAlt"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 14
                    }
                }
            };

            // Both link styles add an Underline text decoration on top of FontSecondaryAlt: 14 for
            // LinkLarge and 12 for LinkSmall.
            LinkLargeField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontSecondaryAlt"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 14
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.TextDecorationsProperty,
                        Value = Xamarin.Forms.TextDecorations.Underline
                    }
                }
            };

            LinkSmallField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontSecondaryAlt"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 12
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.TextDecorationsProperty,
                        Value = Xamarin.Forms.TextDecorations.Underline
                    }
                }
            };

            TinyLabelBoldField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontSecondaryAlt"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 12
                    }
                }
            };

            // Size 11 here is the same size passed to both tab bar styles at the end of the
            // constructor.
            NavSelectedField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontSecondaryAlt"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 11
                    }
                }
            };

            // At 8, DietaryTag is the smallest text size in this record.
            DietaryTagField = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontFamilyProperty,
                        Value = "FontSecondaryAlt"
                    },
                    new Xamarin.Forms.Setter
                    {
                        Property = Xamarin.Forms.Label.FontSizeProperty,
                        Value = 8
                    }
                }
            };

            // Built after all the Style fields. It repeats the FontSecondaryAlt family and size 11
            // of NavSelectedField, but as a TextStyle carrying BrandPrimary rather than as a
            // Xamarin.Forms.Style.
            TabBarSelectedTextStyleField = new TextStyle(11, "FontSecondaryAlt", BrandPrimary, false);

            // Uses the same 11 and FontSecondaryAlt, with TextInvert and IconBrandSecondary in the
            // two middle positions. The trailing false matches the flag passed to
            // TabBarSelectedTextStyleField.
            TabBarBadgeTextStyleField = new TabBarBadgeStyle(11, "FontSecondaryAlt", TextInvert, IconBrandSecondary, false);
        }
    }
}

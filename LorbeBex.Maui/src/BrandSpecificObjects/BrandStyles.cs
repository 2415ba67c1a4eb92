/*
 * Supplies one brand's look for the shared style catalogue by deriving a sealed record from the
 * toolbox Styles record and overriding its protected Inner members. The plain Style members, for
 * images and for Label, DatePicker, Editor, Entry and Picker text, are get-only and are all built
 * once in the constructor, and the onboarding image style also depends on the platform. The
 * component style members are expression-bodied. Each one starts from the base class's value for
 * the same member and changes a few colours, fonts or text styles. A few of them read text styles
 * that the constructor builds.
 */
using Microsoft.Maui.Graphics;
using CollarButtonStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.CollarButtonStyle;
using CollarButtonWithPriceInfoStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.CollarButtonWithPriceInfoStyle;
using Colors = SolbeLio.Maui.CoreModule.Toolbox.Colors;
using MenuFlowPageContainerStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.MenuFlowPageContainerStyle;
using OnlineMenuItemComponentStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.OnlineMenuItemComponentStyle;
using OrderSummaryHeaderComponentStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.OrderSummaryHeaderComponentStyle;
using ProgressBarStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.ProgressBarStyle;
using ProfilePageMemberHeaderComponentStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.ProfilePageMemberHeaderComponentStyle;
using RadioButtonStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.RadioButtonStyle;
using SelectablePillButtonStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.SelectablePillButtonStyle;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;
using SplashScreenPageStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.SplashScreenPageStyle;
using TabBarBadgeStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.TabBarBadgeStyle;
using TextBadgeStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.TextBadgeStyle;
using TextColorStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.TextStyle;
using Thickness = Microsoft.Maui.Thickness;
using Setter = Microsoft.Maui.Controls.Setter;
using LogInSignUpTabComponentStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.LogInSignUpTabComponentStyle;
using SmallRewardsStatusComponentStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.SmallRewardsStatusComponentStyle;
using SmallRewardTileStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.SmallRewardTileStyle;
using ActivateVoucherComponentStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.ActivateVoucherComponentStyle;
using OfferTileStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.OfferTileStyle;
using MemberCardStyle = SolbeLio.Maui.CoreModule.Toolbox.Styles.MemberCardStyle;

namespace LorbeBex.Maui.BrandSpecificObjects;

/// <summary>
/// Sealed record, so no further type can override these members and each value here is final for
/// this brand.
/// </summary>
public sealed record BrandStyles : Styles
{
    /// <summary>
    /// The four image styles are get-only auto-properties, so they can be assigned only in the
    /// constructor and stay null until its body sets them. The onboarding style depends on the
    /// platform, and the other three are the same everywhere.
    /// </summary>
    protected override Style OnboardingLogoImageStyleInner { get; }
    protected override Style LogoHeaderStyleInner { get; }
    protected override Style MemberCardImageInner { get; }
    protected override Style ProgressBarImageStyleInner { get; }

    /// <summary>
    /// Keeps every other progress bar setting from the base copy and changes only the filled part's
    /// colour, to the secondary brand colour.
    /// </summary>
    protected override ProgressBarStyle ProgressBarInner =>
        base.ProgressBarInner with
        {
            FilledColor = Colors.BrandSecondary
        };

    /// <summary>
    /// Badges take the secondary brand icon colour as background and the primary brand text colour
    /// for their text; the rest comes from the base copy.
    /// </summary>
    protected override TextBadgeStyle BadgeStyleInner =>
        base.BadgeStyleInner with
        {
            BackgroundColor = Colors.IconBrandSecondary,
            FontColor = Colors.TextBrandPrimary
        };

    /// <summary>
    /// Both pill text styles are new Label styles BasedOn an existing text style, so they inherit
    /// its font setters and add only vertical centring. The selected state uses the bold variant.
    /// The unselected one reads SecondarySmallBodyInner, which the constructor assigns, so a read
    /// before the constructor body has run gives that style a null BasedOn.
    /// </summary>
    protected override SelectablePillButtonStyle SelectablePillButtonInner =>
        base.SelectablePillButtonInner with
        {
            SelectedTextStyle = new Style(typeof(Label))
                                {
                                    BasedOn = SecondarySmallBodyBold,
                                    Setters = { new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center } }
                                },
            UnselectedTextStyle = new Style(typeof(Label))
                                  {
                                      BasedOn = SecondarySmallBodyInner,
                                      Setters = { new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center } }
                                  }
        };

    /// <summary>
    /// Reads SecondaryBodyTextBoldInner directly: FontSecondaryAlt at 16 with 0.32 spacing, as the
    /// constructor builds it. Like every constructor-built member, it is null until the constructor
    /// body has assigned it.
    /// </summary>
    protected override CollarButtonStyle CollarButtonInner =>
        base.CollarButtonInner with
        {
            TextStyle = SecondaryBodyTextBoldInner
        };

    /// <summary>
    /// Only the price text is restyled. It reads the inherited SecondaryBodyTextBold member rather
    /// than the Inner member that CollarButtonInner uses.
    /// </summary>
    protected override CollarButtonWithPriceInfoStyle CollarButtonWithPriceInfoInner =>
        base.CollarButtonWithPriceInfoInner with
        {
            PriceTextStyle = SecondaryBodyTextBold,
        };

    /// <summary>
    /// Checked radio buttons use the success icon colour and unchecked ones the dark icon colour;
    /// nothing else changes.
    /// </summary>
    protected override RadioButtonStyle RadioButtonInner =>
        base.RadioButtonInner with
        {
            CheckedColor = Colors.IconSuccess,
            UncheckedColor = Colors.IconDark
        };
    
    /// <summary>
    /// Text styles, all assigned in the constructor. Each getter hands back the same Style instance
    /// on every read.
    /// </summary>
    protected override Style XxLargeDisplayHeadingInner { get; }
    protected override Style XLargeDisplayHeadingInner { get; }
    protected override Style LargeHeadingInner { get; }
    protected override Style HeadingInner { get; }
    protected override Style SubHeadingInner { get; }
    protected override Style MenuHeaderInner { get; }
    protected override Style ModHeaderInner { get; }
    protected override Style SecondaryBodyTextInner { get; }
    protected override Style SecondarySmallBodyInner { get; }
    protected override Style SecondarySmallBodyDatePickerInner { get; }
    protected override Style SecondarySmallBodyEditorInner { get; }
    protected override Style SecondarySmallBodyEntryInner { get; }
    protected override Style SecondarySmallBodyPickerInner { get; }
    protected override Style TinyLabelInner { get; }
    protected override Style NavTextInner { get; }
    protected override Style SecondaryBodyTextBoldInner { get; }
    protected override Style LinkLargeInner { get; }
    protected override Style SecondarySmallBodyBoldInner { get; }
    protected override Style DietaryTagInner { get; }
    protected override Style LinkSmallInner { get; }
    protected override Style NavSelectedInner { get; }
    protected override Style TinyLabelBoldInner { get; }

    /// <summary>
    /// The member header background takes the primary brand surface colour, the same one the order
    /// summary header uses.
    /// </summary>
    protected override ProfilePageMemberHeaderComponentStyle ProfilePageMemberHeaderComponentInner =>
        base.ProfilePageMemberHeaderComponentInner with
        {
            BackgroundColor = Colors.SurfaceBrandPrimary
        };

    /// <summary>
    /// Sets seven members. The primary brand surface goes behind the header, its lighter variant
    /// behind the cart buttons, and the primary brand icon colour on the cart badge. The outline of
    /// the discount info button gets the primary brand text colour. Three text styles are read from
    /// Styles.
    /// </summary>
    protected override OrderSummaryHeaderComponentStyle OrderSummaryHeaderComponentInner =>
        base.OrderSummaryHeaderComponentInner with
        {
            BackgroundColor = Colors.SurfaceBrandPrimary,
            CartButtonsBackgroundColor = Colors.SurfaceBrandPrimaryLight,
            CartButtonsBadgeColor = Colors.IconBrandPrimary,
            CartOrderTypeDescriptionTextStyle = Styles.SubHeading,
            CartLocationTextStyle = Styles.SecondaryBodyText,
            DiscountInfoOutlineButtonColor = Colors.TextBrandPrimary,
            DiscountInfoLabelStyle = Styles.TinyLabelBold
        };

    /// <summary>
    /// In the expanded menu flow header, the selection indicator takes the secondary brand icon
    /// colour, the left-to-choose text takes the secondary component text colour, and the title
    /// uses the bold secondary body style.
    /// </summary>
    protected override MenuFlowPageContainerStyle MenuFlowPageContainerInner =>
        base.MenuFlowPageContainerInner with
        {
            ExpandedHeaderSelectionIndicatorBackgroundColor = Colors.IconBrandSecondary,
            ExpandedHeaderLeftToChooseTextColor = Colors.ComponentSecondaryText,
            ExpandedHeaderTitleTextStyle = Styles.SecondaryBodyTextBold
        };

    /// <summary>
    /// Selected tab bar text switches to FontSecondaryAlt, the family the constructor gives the
    /// bold and link text styles. Every other member stays as the base sets it.
    /// </summary>
    protected override TextColorStyle TabBarSelectedTextStyleInner =>
        base.TabBarSelectedTextStyleInner with
        {
            FontFamily = "FontSecondaryAlt"
        };

    /// <summary>
    /// Badge text is FontSecondaryAlt at size 12, the same family and size as the TinyLabelBold,
    /// LinkSmall and NavSelected styles built in the constructor. It sits on the secondary
    /// component background.
    /// </summary>
    protected override TabBarBadgeStyle TabBarBadgeTextStyleInner
    {
        get
        {
            // The with-expression copies the base record first, so the values set in it change
            // only this copy and leave the object returned by the base getter untouched (the
            // record's properties are init-only). Every read of this property builds a fresh copy.
            return base.TabBarBadgeTextStyleInner with
            {
                FontFamily = "FontSecondaryAlt",
                FontColor = Colors.ComponentSecondaryText,
                BackgroundColor = Colors.ComponentSecondaryBackground,
                FontSize = 12
            };
        }
    }

    /// <summary>
    /// The splash content header uses the XLargeDisplayHeading style, and the description text
    /// takes the primary brand colour.
    /// </summary>
    protected override SplashScreenPageStyle SplashScreenPageStyleInner =>
        base.SplashScreenPageStyleInner with
        {
            ContentHeaderTextStyle = Styles.XLargeDisplayHeading,
            ContentDescriptionTextColor = Colors.BrandPrimary
        };

    /// <summary>
    /// Menu item names use the MenuHeader style, and the sold-out text takes the primary component
    /// text colour.
    /// </summary>
    protected override OnlineMenuItemComponentStyle OnlineMenuItemComponentInner =>
        base.OnlineMenuItemComponentInner with
        {
            NameTextStyle = Styles.MenuHeader,
            SoldOutTextColor = Colors.ComponentPrimaryText
        };

    /// <summary>
    /// Offer tile titles use MenuHeader, as menu item names and small reward tiles do.
    /// </summary>
    protected override OfferTileStyle OfferTileInner =>
        base.OfferTileInner with
        {
            TitleTextStyle = Styles.MenuHeader,
        };

    /// <summary>
    /// Both tab states use MenuHeader, so the login and sign-up tabs do not differ in text style
    /// here. Anything else that sets the selected tab apart comes from the members copied from the
    /// base.
    /// </summary>
    protected override LogInSignUpTabComponentStyle LogInSignUpTabComponentInner =>
        base.LogInSignUpTabComponentInner with
        {
            TextStyle = Styles.MenuHeader,
            SelectedTextStyle = Styles.MenuHeader
        };

    /// <summary>
    /// Only the text under the member card barcode changes, to the SecondarySmallBody style.
    /// </summary>
    protected override MemberCardStyle MemberCardInner =>
        base.MemberCardInner with
        {
            BarcodeDescriptionTextStyle = Styles.SecondarySmallBody
        };

    /// <summary>
    /// The badge text in the rewards status component takes the primary brand colour.
    /// </summary>
    protected override SmallRewardsStatusComponentStyle SmallRewardsStatusComponentInner =>
        base.SmallRewardsStatusComponentInner with
        {
            BadgeTextColor = Colors.BrandPrimary
        };

    /// <summary>
    /// Small reward tile names use MenuHeader; every other tile member is copied from the base.
    /// </summary>
    protected override SmallRewardTileStyle SmallRewardTileInner =>
        base.SmallRewardTileInner with
        {
            NameTextStyle = Styles.MenuHeader
        };

    /// <summary>
    /// The voucher text style is a new Label style BasedOn SecondaryBodyText. It adds a
    /// TranslationY of 2, which moves the drawn text 2 units down after layout without changing the
    /// space the label takes. The background and button colours come from the lighter primary brand
    /// surface and the primary component background.
    /// </summary>
    protected override ActivateVoucherComponentStyle ActivateVoucherComponentInner =>
        base.ActivateVoucherComponentInner with
        {
            BackgroundColor = Colors.SurfaceBrandPrimaryLight,
            ButtonBackgroundColor = Colors.ComponentPrimaryBackground,
            ComponentTextStyle = new Style(typeof(Label))
            {
                BasedOn = Styles.SecondaryBodyText,
                Setters = { new Setter{Property=VisualElement.TranslationYProperty, Value=2} }
            }
        };

    /// <summary>
    /// Builds every get-only style once. The base constructor runs before this body, so any of
    /// these members not yet assigned is still null. The order of the assignments does not change
    /// the results, because none of the styles built here refers to another.
    /// </summary>
    public BrandStyles()
    {
        // Declared without a value. Both branches below assign it, which definite assignment
        // requires before it is stored in OnboardingLogoImageStyleInner.
        Style onboardingLogoStyle;
        // iOS gets a larger logo with no margin, and every other platform gets a smaller one with
        // a 1-unit bottom margin. For example, off iOS the logo takes 192 by 192 plus 1 below, so
        // 193 units of height; on iOS it takes 250 by 250.
        if (DeviceInfo.Platform != DevicePlatform.iOS)
        {
            // Each branch builds its own Style with the same three properties in the same order,
            // so a change made in one branch is not made in the other.
            onboardingLogoStyle = new Style(typeof(Image));
            // WidthRequest and HeightRequest are requests, so layout can still give the logo a
            // different size when its container lacks room.
            onboardingLogoStyle.Setters.Add(
                new Setter
                {
                    Property = VisualElement.WidthRequestProperty,
                    Value = 192
                });
            onboardingLogoStyle.Setters.Add(
                new Setter
                {
                    Property = VisualElement.HeightRequestProperty,
                    Value = 192
                });
            // Thickness(0, 0, 0, 1) is left, top, right, bottom, so only the bottom edge gets 1
            // unit.
            onboardingLogoStyle.Setters.Add(
                new Setter
                {
                    Property = View.MarginProperty,
                    Value = new Thickness(0, 0, 0, 1)
                });
        }
        else
        {
            onboardingLogoStyle = new Style(typeof(Image));
            onboardingLogoStyle.Setters.Add(
                new Setter
                {
                    Property = VisualElement.WidthRequestProperty,
                    Value = 250
                });
            onboardingLogoStyle.Setters.Add(
                new Setter
                {
                    Property = VisualElement.HeightRequestProperty,
                    Value = 250
                });
            // Thickness.Zero sets the margin to nothing on iOS, where the other branch sets a
            // 1-unit bottom margin.
            onboardingLogoStyle.Setters.Add(
                new Setter
                {
                    Property = View.MarginProperty,
                    Value = Thickness.Zero
                });
        }

        // Assigned after the branch, so both paths set the property exactly once.
        OnboardingLogoImageStyleInner = onboardingLogoStyle;
        // The header logo is fixed at 40 high with 16 above and 16 below, so it takes 72 units of
        // vertical space. AspectFit scales the image to fit inside that box and keeps its
        // proportions, leaving empty space rather than cropping or stretching.
        LogoHeaderStyleInner = new Style(typeof(Image))
        {
            Setters =
            {
            new Setter
            {
                Property = Image.AspectProperty,
                Value = Aspect.AspectFit ,
            },
            new Setter
            {
                Property = View.MarginProperty,
                Value = new Thickness(0, 16, 0, 16)
            },
            new Setter
            {
                Property = VisualElement.HeightRequestProperty,
                Value = 40
            }
            }
        };
        // The member card image is 48 high with margins of 28 above and 11 below, 87 units of
        // vertical space in all. It is scaled with AspectFit like the header logo.
        MemberCardImageInner = new Style(typeof(Image))
        {
            Setters =
            {
            new Setter
            {
                Property = VisualElement.HeightRequestProperty,
                Value = 48
            },
            new Setter
            {
                Property = Image.AspectProperty,
                Value = Aspect.AspectFit
            },
            new Setter
            {
                Property = View.MarginProperty,
                Value = new Thickness(0, 28, 0, 11)
            }
            }
        };
        // ApplyToDerivedTypes lets this style also apply to types derived from Image. It paints a
        // white background behind the image, and Thickness(4) leaves a 4-unit margin on all four
        // sides.
        ProgressBarImageStyleInner = new Style(typeof(Image))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
                new Setter
            {
                Property = VisualElement.BackgroundColorProperty,
                Value = Microsoft.Maui.Graphics.Colors.White
            },
                new Setter
            {
                Property = View.MarginProperty,
                Value = new Thickness(4)
            }
            }
        };

        // The display and heading styles use FontPrimary and set character spacing to 4% of the
        // font size: here 40 × 0.04 = 1.6. The same ratio gives 0.96 at 24, 0.88 at 22, 0.8 at 20,
        // 0.64 at 16 and 0.56 at 14, so changing a size alone breaks that ratio.
        XxLargeDisplayHeadingInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        // The family is a string that MAUI's font lookup resolves when the label
                        // renders, so it has to match a font name the app can resolve.
                        Property = Label.FontFamilyProperty,
                        Value = "FontPrimary"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 40
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 1.6
                    },


                }
            };

        // Same three setters as the style above at size 24, with 24 × 0.04 = 0.96 spacing.
        XLargeDisplayHeadingInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontPrimary"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 24
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.96
                    },


                }
            };

        // Size 22, spacing 22 × 0.04 = 0.88.
        LargeHeadingInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontPrimary"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 22
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.88
                    },

                }
            };

        // Size 20, spacing 20 × 0.04 = 0.8.
        HeadingInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontPrimary"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 20
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.8,
                    },

                }
            };

        // Size 16, spacing 16 × 0.04 = 0.64, the same size as the FontSecondary body text but with
        // twice its spacing.
        SubHeadingInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontPrimary"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 16
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.64
                    },

                }
            };

        // The smallest FontPrimary style, at 14 with 0.56 spacing.
        MenuHeaderInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontPrimary"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 14
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.56,
                    },

                }
            };

        // From here the styles switch to FontSecondary and FontSecondaryAlt, where spacing is
        // mostly 2% of the size: 18 × 0.02 = 0.36.
        ModHeaderInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 18
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.36,
                    },
                }
            };

        // 16 × 0.02 = 0.32. The DatePicker, Editor, Entry and Picker styles below repeat these
        // exact three values.
        SecondaryBodyTextInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 16
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.32,
                    },

                }
            };

        // At 14 the spacing is 0.56, which is 14 × 0.04, 4% of the size rather than the 2% most
        // FontSecondary styles use, and equal to the spacing of MenuHeaderInner.
        SecondarySmallBodyInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 14
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.56,
                    },

                }
            };
        
        // The four input styles use size 16 and 0.32 spacing, which matches SecondaryBodyTextInner
        // rather than the 14 of SecondarySmallBodyInner. Each one targets its own control type and
        // uses that type's bindable properties for its setters.
        SecondarySmallBodyDatePickerInner =
            new Style(typeof(DatePicker))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = DatePicker.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Setter
                    {
                        Property = DatePicker.FontSizeProperty,
                        Value = 16
                    },
                    new Setter
                    {
                        Property = DatePicker.CharacterSpacingProperty,
                        Value = 0.32,
                    },

                }
            };
        
        // Editor version of the same FontSecondary text at 16 with 0.32 spacing.
        SecondarySmallBodyEditorInner =
            new Style(typeof(Editor))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Editor.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Setter
                    {
                        Property = Editor.FontSizeProperty,
                        Value = 16
                    },
                    new Setter
                    {
                        Property = Editor.CharacterSpacingProperty,
                        Value = 0.32,
                    },

                }
            };
        
        // Entry version of the same FontSecondary text at 16 with 0.32 spacing.
        SecondarySmallBodyEntryInner =
            new Style(typeof(Entry))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Entry.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Setter
                    {
                        Property = Entry.FontSizeProperty,
                        Value = 16
                    },
                    new Setter
                    {
                        Property = Entry.CharacterSpacingProperty,
                        Value = 0.32,
                    },

                }
            };
        
        // Picker version of the same FontSecondary text at 16 with 0.32 spacing.
        SecondarySmallBodyPickerInner =
            new Style(typeof(Picker))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Picker.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Setter
                    {
                        Property = Picker.FontSizeProperty,
                        Value = 16
                    },
                    new Setter
                    {
                        Property = Picker.CharacterSpacingProperty,
                        Value = 0.32,
                    },

                }
            };

        // Sets only family and size 12 and no CharacterSpacing, so labels using it keep whatever
        // spacing they otherwise get.
        TinyLabelInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 12
                    }
                }
            };

        // The smallest text style, at 11, with spacing 11 × 0.02 = 0.22.
        NavTextInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 11
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.22,
                    }
                }
            };

        // The bold variants use the FontSecondaryAlt family. This one is 16 with 0.32 spacing, and
        // CollarButtonInner reads it directly.
        SecondaryBodyTextBoldInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontSecondaryAlt"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 16
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.32,
                    },

                }
            };

        // Adds an underline through TextDecorations on top of FontSecondaryAlt at 14 with 0.28
        // spacing, so it matches SecondarySmallBodyBoldInner except for the underline.
        LinkLargeInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontSecondaryAlt"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 14
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.28,
                    },
                    new Setter
                    {
                        Property = Label.TextDecorationsProperty,
                        Value = TextDecorations.Underline,
                    },

                }
            };

        // Bold counterpart of SecondarySmallBodyInner at the same size 14, but with 0.28 spacing
        // instead of 0.56.
        SecondarySmallBodyBoldInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontSecondaryAlt"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 14
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.28,
                    },
                    

                }
            };

        // Same two setters and values as TinyLabelInner: FontSecondary at 12 with no spacing.
        DietaryTagInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontSecondary"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 12
                    }
                }
            };

        // Underlined FontSecondaryAlt at 12 with 0.24 spacing; without the underline it matches
        // NavSelectedInner and TinyLabelBoldInner.
        LinkSmallInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontSecondaryAlt"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 12
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.24,
                    },
                    new Setter
                    {
                        Property = Label.TextDecorationsProperty,
                        Value = TextDecorations.Underline,
                    },

                }
            };

        // Same family, size and spacing as TinyLabelBoldInner, the next style built.
        NavSelectedInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontSecondaryAlt"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 12
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.24,
                    }
                }
            };

        // The last member the constructor sets. It uses FontSecondaryAlt at 12 with 12 × 0.02 =
        // 0.24 spacing, the same family and size as the tab bar badge style.
        TinyLabelBoldInner =
            new Style(typeof(Label))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "FontSecondaryAlt"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 12
                    },
                    new Setter
                    {
                        Property = Label.CharacterSpacingProperty,
                        Value = 0.24
                    }
                }
            };
    }
}

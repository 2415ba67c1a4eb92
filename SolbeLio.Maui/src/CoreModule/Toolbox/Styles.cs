/*
 * Holds the app's theme as one active instance: Initialize stores a concrete Styles subclass in
 * the static _current and then runs its InitializeImplicitStyles. Each public static property
 * forwards to a protected virtual ...Inner member on _current, so a derived record can replace any
 * one style by overriding that member. Most plain Style members hand back readonly fields, while
 * the composite members build a new style object from palette colours, shadows and text styles on
 * every read. Composite members reach their text styles and shadows through the static accessors,
 * so overriding one text style also changes every composite built from it.
 */
using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.Buttons;
using Thickness = Microsoft.Maui.Thickness;

namespace SolbeLio.Maui.CoreModule.Toolbox {
    public abstract partial record Styles {
        #region XamlResource Strings
        /// <summary>
        /// These are const, so their values are compiled into any code that reads them; changing
        /// one needs every dependent assembly rebuilt, and the string must match the key it is
        /// looked up by.
        /// </summary>
        public const string FontPrimaryAlias = "FontPrimary";
        public const string FontSecondaryAlias = "FontSecondary";
        public const string FontPrimaryAltAlias = "FontPrimaryAlt";
        public const string FontSecondaryAltAlias = "FontSecondaryAlt";
        #endregion XamlResource Strings

        /// <summary>
        /// The single active theme shared by all static accessors. It stays null until Initialize
        /// runs, so reading any static style before then throws a NullReferenceException.
        /// </summary>
        private static Styles _current;

        /// <summary>
        /// These fields are readonly, so they can only be assigned by an initializer or a
        /// constructor; the Inner getters below return the same instance on every read.
        /// </summary>
        private readonly Style _xxLargeDisplayHeading;
        private readonly Style _xLargeDisplayHeading;
        private readonly Style _largeHeading;
        private readonly Style _heading;
        private readonly Style _subHeading;
        private readonly Style _menuHeader;
        private readonly Style _modHeader;
        private readonly Style _modHeaderTimePicker;
        private readonly Style _modHeaderEntry;
        private readonly Style _secondaryBodyText;
        private readonly Style _secondarySmallBody;
        private readonly Style _secondarySmallBodyEntry;
        private readonly Style _secondarySmallBodyEditor;
        private readonly Style _secondarySmallBodyPicker;
        private readonly Style _secondarySmallBodyDatePicker;
        private readonly Style _tinyLabel;
        private readonly Style _navText;
        private readonly Style _secondaryBodyTextBold;
        private readonly Style _secondarySmallBodyBold;
        private readonly Style _linkLarge;
        private readonly Style _linkSmall;
        private readonly Style _tinyLabelBold;
        private readonly Style _navSelected;
        private readonly Style _dietaryTag;
        /// <summary>
        /// Shadow values kept per instance; composites such as IconBadge, ProgressBar and
        /// CollarButton pick them up through the static Shadow accessors.
        /// </summary>
        private readonly Shadow _noShadow;
        private readonly Shadow _shadow1;
        private readonly Shadow _shadow2;
        private readonly Shadow _shadow3;
        private readonly Shadow _popupShadow;
        private readonly Style _stackLayoutStyle;
        private readonly Style _gridStyle;
        private readonly Style _scrollViewStyle;
        private readonly Style _collectionViewStyle;
        private readonly Style _carouselViewStyle;
        private readonly Style _buttonStyle;
        private readonly Style _sliderStyle;
        private readonly Style _solbeLioShellStyle;
        private readonly Style _extendedTimePickerStyle;
        /// <summary>
        /// Tab bar styles use their own style types rather than Style, so they are kept apart from
        /// the Style fields.
        /// </summary>
        private readonly TabBarBadgeStyle _tabBarBadgeTextStyle;
        private readonly TextStyle _tabBarSelectedTextStyle;
        private readonly TextStyle _tabBarUnselectedTextStyle;

        /// <summary>
        /// Image styles exposed below through their own virtual Inner getters.
        /// </summary>
        private readonly Style _progressBarImageStyle;
        private readonly Style _logoHeaderStyle;
        private readonly Style _memberCardImage;
        private readonly Style _onboardingLogoImageStyle;

        /// <summary>
        /// Each read goes through _current and so reflects whichever instance was last passed to
        /// Initialize.
        /// </summary>
        public static ProgressBarStyle ProgressBar => _current.ProgressBarInner;

        /// <summary>
        /// A new ProgressBarStyle is built on each read. Shadow1 comes through _current, but
        /// ProgressBarImageStyleInner is called on this, so the two can differ when this instance
        /// is not the current one.
        /// </summary>
        protected virtual ProgressBarStyle ProgressBarInner => new(
            Colors.BrandPrimary,
            Colors.BrandRewards, 
            Colors.SurfaceMinimal,
            Colors.SurfacePrimary,
            Shadow1,
            ProgressBarImageStyleInner
        );

        /// <summary>
        /// Virtual so a theme can swap the image style used inside ProgressBarInner without
        /// rebuilding the whole progress bar style.
        /// </summary>
        protected virtual Style ProgressBarImageStyleInner => _progressBarImageStyle;

        public static OpeningStatusIndicatorStyle OpeningStatusIndicator => _current.OpeningStatusIndicatorInner;

        /// <summary>
        /// Success, error and warning icon colours come first, followed by the text colour and the
        /// TinyLabel text style.
        /// </summary>
        protected virtual OpeningStatusIndicatorStyle OpeningStatusIndicatorInner => new(Colors.IconSuccess, Colors.IconError, Colors.IconWarning, Colors.TextDark, TinyLabel);

        public static NoOnlineOrdersBannerStyle NoOnlineOrdersBanner => _current.NoOnlineOrdersBannerInner;

        /// <summary>
        /// This has the same colours and text style as OrderTypeTagInner, but overriding one does
        /// not change the other.
        /// </summary>
        protected virtual NoOnlineOrdersBannerStyle NoOnlineOrdersBannerInner =>
            new(Colors.SurfaceMinimal, Colors.TextPrimary, TinyLabel);

        public static OrderTypeTagStyle OrderTypeTag => _current.OrderTypeTagInner;

        protected virtual OrderTypeTagStyle OrderTypeTagInner => new(Colors.SurfaceMinimal, Colors.TextPrimary, TinyLabel);

        public static Style LogoHeaderStyle => _current.LogoHeaderStyleInner;

        protected virtual Style LogoHeaderStyleInner => _logoHeaderStyle;

        public static Style MemberCardImage => _current.MemberCardImageInner;

        protected virtual Style MemberCardImageInner => _memberCardImage;

        public static Style OnboardingLogoImageStyle => _current.OnboardingLogoImageStyleInner;

        protected virtual Style OnboardingLogoImageStyleInner => _onboardingLogoImageStyle;

        public static DietaryTagBadgeStyle DietaryTagBadge => _current.DietaryTagBadgeInner;

        /// <summary>
        /// The label style is the DietaryTag accessor, which resolves through _current to
        /// DietaryTagInner.
        /// </summary>
        protected virtual DietaryTagBadgeStyle DietaryTagBadgeInner => new DietaryTagBadgeStyle(Colors.BrandPrimary, Colors.TextInvert, DietaryTag);

        public static NewBadgeStyle NewBadge => _current.NewBadgeInner;
        /// <summary>
        /// NewBadge and TextBadge are built from identical arguments yet stay separate, so each can
        /// be overridden on its own.
        /// </summary>
        protected virtual NewBadgeStyle NewBadgeInner => new NewBadgeStyle(Colors.BrandPrimary, Colors.TextInvert, NavSelected);

        /// <summary>
        /// The public name is TextBadge, but the override point is BadgeStyleInner, so a theme must
        /// override that member to change it.
        /// </summary>
        public static TextBadgeStyle TextBadge => _current.BadgeStyleInner;

        protected virtual TextBadgeStyle BadgeStyleInner => new TextBadgeStyle(Colors.BrandPrimary, Colors.TextInvert, NavSelected);

        public static IconBadgeStyle IconBadge => _current.IconBadgeInner;

        /// <summary>
        /// A new IconBadgeStyle is created on each read from the inverted border colour and
        /// Shadow1.
        /// </summary>
        protected virtual IconBadgeStyle IconBadgeInner => new IconBadgeStyle(Colors.BorderInvert, Shadow1);

        public static ToasterStyle Toaster => _current.ToasterInner;

        /// <summary>
        /// The fifteen arguments form three groups of five in the order success, warning, error:
        /// surface, bold text style, its colour, body text style, its colour. Warning uses
        /// TextPrimary where the other two groups use TextInvert, so its text stays dark on the
        /// warning surface.
        /// </summary>
        protected virtual ToasterStyle ToasterInner => new ToasterStyle(
            Colors.SurfaceSuccess,
            SecondarySmallBodyBold,
            Colors.TextInvert,
            SecondarySmallBody,
            Colors.TextInvert,
            Colors.SurfaceWarning,
            SecondarySmallBodyBold,
            Colors.TextPrimary,
            SecondarySmallBody,
            Colors.TextPrimary,
            Colors.SurfaceError,
            SecondarySmallBodyBold,
            Colors.TextInvert,
            SecondarySmallBody,
            Colors.TextInvert
        );

        public static CurrentlyPlacedOrderStepProgressBarComponentStyle CurrentlyPlacedOrderStepProgressBarComponent => _current.CurrentlyPlacedOrderStepProgressBarComponentInner;

        /// <summary>
        /// Only two colours are set: the brand colour for the filled part and SurfaceMinimal for
        /// the rest.
        /// </summary>
        protected virtual CurrentlyPlacedOrderStepProgressBarComponentStyle CurrentlyPlacedOrderStepProgressBarComponentInner => new (
            Colors.BrandPrimary,
            Colors.SurfaceMinimal
        );

        public static CurrentlyPlacedOrderStepProgressComponentStyle CurrentlyPlacedOrderStepProgressComponent => _current.CurrentlyPlacedOrderStepProgressComponentInner;

        /// <summary>
        /// Text styles and colours are passed in pairs (SubHeading with TextPrimary,
        /// SecondarySmallBody with TextPrimary, NavSelected with TextInvert), followed by
        /// BrandSecondary.
        /// </summary>
        protected virtual CurrentlyPlacedOrderStepProgressComponentStyle CurrentlyPlacedOrderStepProgressComponentInner => new (
            SubHeading,
            Colors.TextPrimary,
            SecondarySmallBody,
            Colors.TextPrimary,
            NavSelected,
            Colors.TextInvert,
            Colors.BrandSecondary
        );

        public static ExtendedPreparationTimeComponentStyle ExtendedPreparationTimeComponent => _current.ExtendedPreparationTimeComponentInner;

        protected virtual ExtendedPreparationTimeComponentStyle ExtendedPreparationTimeComponentInner => new (
            Colors.IconWarning,
            TinyLabel,
            Colors.TextDark,
            SecondarySmallBody,
            Colors.TextPrimary
        );

        public static ChoosePaymentMethodStyle ChoosePaymentMethod => _current.ChoosePaymentMethodInner;

        /// <summary>
        /// Surface colours come first and text, icon and text-style pairs follow; each read builds
        /// a fresh instance.
        /// </summary>
        protected virtual ChoosePaymentMethodStyle ChoosePaymentMethodInner => new (
            Colors.SurfacePrimary,
            Colors.SurfaceBackdrop,
            Colors.SurfacePrimary,
            Colors.TextPrimary,
            SubHeading,
            Colors.IconPrimary,
            Colors.TextPrimary,
            SecondaryBodyTextBold,
            Colors.IconDark
        );

        #region Buttons

        /// <summary>
        /// Every button accessor below forwards to an overridable Inner member, following the same
        /// pattern as the text styles.
        /// </summary>
        public static PillButtonStyle PrimaryPillButton => _current.PrimaryPillButtonInner;

        /// <summary>
        /// The corner radius of 22 is half of the 44 passed beside it. A new RoundRectangle is made
        /// on each read, so no shape instance is shared between reads.
        /// </summary>
        protected virtual PillButtonStyle PrimaryPillButtonInner => new(
            Colors.ComponentPrimaryBackground,
            Colors.ComponentPrimaryText,
            SecondarySmallBodyBold,
            44,
            new RoundRectangle {CornerRadius = 22},
            null
        );

        public static PillButtonStyle SecondaryPillButton => _current.SecondaryPillButtonInner;

        /// <summary>
        /// This matches the primary pill except that it uses the secondary component colours.
        /// </summary>
        protected virtual PillButtonStyle SecondaryPillButtonInner => new(
            Colors.ComponentSecondaryBackground,
            Colors.ComponentSecondaryText,
            SecondarySmallBodyBold,
            44,
            new RoundRectangle {CornerRadius = 22},
            null
        );

        public static PillButtonStyle FloatingPillButton => _current.FloatingPillButtonInner;

        /// <summary>
        /// The 51 and radius 25 pair is just under half (25.5), unlike the other pills, whose
        /// radius is exactly half.
        /// </summary>
        protected virtual PillButtonStyle FloatingPillButtonInner => new(
            Colors.ComponentSecondaryBackground,
            Colors.ComponentSecondaryText,
            SecondarySmallBodyBold,
            51,
            new RoundRectangle {CornerRadius = 25},
            null
        );

        public static PillButtonStyle HyperlinkPillButton => _current.HyperlinkPillButtonInner;

        /// <summary>
        /// The arguments are identical to PrimaryPillButtonInner but kept separate, so a theme can
        /// restyle hyperlink pills alone.
        /// </summary>
        protected virtual PillButtonStyle HyperlinkPillButtonInner => new(
            Colors.ComponentPrimaryBackground,
            Colors.ComponentPrimaryText,
            SecondarySmallBodyBold,
            44,
            new RoundRectangle {CornerRadius = 22},
            null
        );

        public static OutlinedPillButtonStyle OutlinedPillButton => _current.OutlinedPillButtonInner;

        /// <summary>
        /// This passes the primary background colour twice where the filled pills pass a text
        /// colour and null, so the primary colour is carried on a surface background.
        /// </summary>
        protected virtual OutlinedPillButtonStyle OutlinedPillButtonInner => new(
            Colors.ComponentSurfacePrimary,
            Colors.ComponentPrimaryBackground,
            SecondarySmallBodyBold,
            44,
            new RoundRectangle {CornerRadius = 22},
            Colors.ComponentPrimaryBackground
        );

        public static SmallPillButtonStyle SmallPillButton => _current.SmallPillButtonInner;

        /// <summary>
        /// The radius of 15 is half of the 30 passed before it; the same bold text style is passed
        /// for both of its text-style slots.
        /// </summary>
        protected virtual SmallPillButtonStyle SmallPillButtonInner => new(
            Colors.ComponentPrimaryBackground,
            Colors.ComponentSurfacePrimary,
            Colors.ComponentPrimaryText,
            Colors.ComponentPrimaryBackground,
            Colors.ComponentPrimaryBackground,
            SecondarySmallBodyBold,
            SecondarySmallBodyBold,
            30,
            new RoundRectangle {CornerRadius = 15}
        );

        public static SelectablePillButtonStyle SelectablePillButton => _current.SelectablePillButtonInner;

        /// <summary>
        /// Transparent is fully qualified so that it comes from the MAUI colour set rather than the
        /// unqualified Colors palette used everywhere else.
        /// </summary>
        protected virtual SelectablePillButtonStyle SelectablePillButtonInner => new (
            Microsoft.Maui.Graphics.Colors.Transparent,
            Colors.ComponentPrimaryBackground,
            Colors.BorderMedium,
            Microsoft.Maui.Graphics.Colors.Transparent,
            Colors.TextDark,
            SecondarySmallBody,
            Colors.ComponentPrimaryText,
            SecondarySmallBody,
            1,
            null
        );

        public static RectangularButtonStyle RectangularButton => _current.RectangularButtonInner;

        /// <summary>
        /// This is built from SubHeading text, TextPrimary and the medium border colour.
        /// </summary>
        protected virtual RectangularButtonStyle RectangularButtonInner => new(SubHeading, Colors.TextPrimary, Colors.BorderMedium);

        public static CollarButtonStyle CollarButton => _current.CollarButtonInner;

        /// <summary>
        /// The 50 and radius 25 pair keeps the corner radius at exactly half, as with the pill
        /// buttons; Shadow2 is read through _current.
        /// </summary>
        protected virtual CollarButtonStyle CollarButtonInner => new (
            Shadow2,
            Colors.SurfacePrimary,
            Colors.ComponentSecondaryBackground,
            Colors.ComponentSecondaryText,
            SubHeading,
            50,
            new RoundRectangle {CornerRadius = 25}
        );

        public static CollarButtonWithPriceInfoStyle CollarButtonWithPriceInfo => _current.CollarButtonWithPriceInfoInner;

        /// <summary>
        /// The same text colour is passed twice, alongside the TinyLabel and SubHeading text
        /// styles.
        /// </summary>
        protected virtual CollarButtonWithPriceInfoStyle CollarButtonWithPriceInfoInner =>
            new(Colors.ComponentSecondaryText, Colors.ComponentSecondaryText, TinyLabel, SubHeading);
        public static LinkButtonStyle LinkButton => _current.LinkButtonInner;

        /// <summary>
        /// LinkSmall and LinkLarge resolve through _current like every other text style.
        /// </summary>
        protected virtual LinkButtonStyle LinkButtonInner => new(
            Colors.TextLink,
            LinkSmall,
            LinkLarge
        );

        public static CircleIconButtonStyle CircleIconButton => _current.CircleIconButtonInner;

        /// <summary>
        /// The surface colour, Shadow1 and the brand secondary surface colour are combined into a
        /// new instance on each read.
        /// </summary>
        protected virtual CircleIconButtonStyle CircleIconButtonInner => new (
            Colors.SurfacePrimary,
            Shadow1,
            Colors.SurfaceBrandSecondary
        );

        public static Style SwitchStyle => _current.SwitchStyleInner;

        /// <summary>
        /// Unlike the other plain Style members, this one builds a fresh Style on every read
        /// instead of returning a stored field.
        /// </summary>
        protected virtual Style SwitchStyleInner {
            get {
                // Targeting SfSwitch makes the setters apply to that control type.
                Style style = new (typeof(SfSwitch));
                // Visual states are set through a setter on VisualStateGroupsProperty, so the
                // switch swaps between these SwitchSettings as its state changes.
                style.Setters.Add(new Setter {
                    Property = VisualStateManager.VisualStateGroupsProperty,
                    Value = new VisualStateGroupList {
                        new VisualStateGroup {
                            // State groups and states are matched by name strings, so a misspelt
                            // name means those settings are never applied.
                            Name = "CommonStates",
                            States = {
                                new VisualState {
                                    // The On and Off settings are the same except for track
                                    // colour: IconBrandPrimary here and IconMedium for Off.
                                    Name = "On",
                                    Setters = {
                                        new Setter {
                                            // The thumb is 16.5 wide and high, while the track is
                                            // 32 by 16, so the thumb extends a quarter unit beyond
                                            // the track's height on each side.
                                            Property = SfSwitch.SwitchSettingsProperty,
                                            Value = new SwitchSettings {
                                                ThumbBackground = Colors.IconInvert,
                                                ThumbCornerRadius = 15,
                                                ThumbHeightRequest = 16.5,
                                                ThumbStroke = Colors.IconInvert,
                                                ThumbStrokeThickness = 0,
                                                ThumbWidthRequest = 16.5,
                                                TrackBackground = Colors.IconBrandPrimary,
                                                TrackHeightRequest = 16,
                                                TrackStroke = Colors.IconBrandPrimary,
                                                TrackStrokeThickness = 0,
                                                TrackWidthRequest = 32
                                            }
                                        }
                                    }
                                },
                                new VisualState {
                                    Name = "Off",
                                    Setters = {
                                        new Setter {
                                            // Only TrackBackground and TrackStroke differ from the
                                            // On state; keep the other values in step when
                                            // changing either state.
                                            Property = SfSwitch.SwitchSettingsProperty,
                                            Value = new SwitchSettings {
                                                ThumbBackground = Colors.IconInvert,
                                                ThumbCornerRadius = 15,
                                                ThumbHeightRequest = 16.5,
                                                ThumbStroke = Colors.IconInvert,
                                                ThumbStrokeThickness = 0,
                                                ThumbWidthRequest = 16.5,
                                                TrackBackground = Colors.IconMedium,
                                                TrackHeightRequest = 16,
                                                TrackStroke = Colors.IconMedium,
                                                TrackStrokeThickness = 0,
                                                TrackWidthRequest = 32
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                });
                // The shadow setter sits outside the visual states, so Shadow2 applies whether the
                // switch is on or off.
                style.Setters.Add(new Setter {
                    Property = VisualElement.ShadowProperty,
                    Value = Shadow2
                });

                // The caller gets a new Style each time, so changes to one returned style do not
                // affect later reads.
                return style;
            }
        }

        public static FilterButtonStyle FilterButton => _current.FilterButtonInner;

        /// <summary>
        /// The 27 is the only number passed; the unselected background is transparent and the
        /// selected one uses the primary component colour.
        /// </summary>
        protected virtual FilterButtonStyle FilterButtonInner => new (
            Microsoft.Maui.Graphics.Colors.Transparent,
            Colors.ComponentPrimaryBackground,
            Colors.TextDark,
            Colors.ComponentPrimaryText,
            SecondarySmallBody,
            SecondarySmallBodyBold,
            27
        );

        public static RadioButtonStyle RadioButton => _current.RadioButtonInner;

        /// <summary>
        /// The primary icon colour, the brand colour and the error colour are passed in that order.
        /// </summary>
        protected virtual RadioButtonStyle RadioButtonInner => new (
            Colors.IconPrimary,
            Colors.BrandPrimary,
            Colors.IconError
        );

        public static PillButtonStyle SplashScreenLargeButton => _current.SplashScreenLargeButtonInner;

        /// <summary>
        /// The values are identical to PrimaryPillButtonInner, kept separate so the splash button
        /// can be restyled independently.
        /// </summary>
        protected virtual PillButtonStyle SplashScreenLargeButtonInner => new(
            Colors.ComponentPrimaryBackground,
            Colors.ComponentPrimaryText,
            SecondarySmallBodyBold,
            44,
            new RoundRectangle {CornerRadius = 22},
            null
        );

        public static TintedImageButtonStyle CloseImageButton => _current.CloseImageButtonInner;

        /// <summary>
        /// MAUI's Thickness takes left, top, right, bottom, so this gives 20 on each side, 22 on
        /// top and nothing below.
        /// </summary>
        protected virtual TintedImageButtonStyle CloseImageButtonInner => new (
            new Thickness(20, 22, 20, 0),
            Colors.TextDark
        );

        #endregion // Buttons

        /// <summary>
        /// This must run before any static accessor is read. Calling it again swaps the theme for
        /// later reads, but styles already handed out keep the old values.
        /// </summary>
        public static void Initialize(Styles instance) {
            // _current is assigned before InitializeImplicitStyles runs, so code inside that call
            // that reads the static accessors already sees this instance.
            _current = instance;
            // Implicit style setup runs on the new current instance, right after it is stored.
            _current.InitializeImplicitStyles();
        }

        #region Explicit Headings
        /// <summary>
        /// The heading accessors return stored readonly fields through overridable Inner getters,
        /// so a theme can swap any single heading.
        /// </summary>
        public static Style XxLargeDisplayHeading => _current.XxLargeDisplayHeadingInner;
        protected virtual Style XxLargeDisplayHeadingInner => _xxLargeDisplayHeading;

        public static Style XLargeDisplayHeading => _current.XLargeDisplayHeadingInner;
        protected virtual Style XLargeDisplayHeadingInner => _xLargeDisplayHeading;

        public static Style LargeHeading => _current.LargeHeadingInner;
        protected virtual Style LargeHeadingInner => _largeHeading;

        public static Style Heading => _current.HeadingInner;
        protected virtual Style HeadingInner => _heading;

        public static Style SubHeading => _current.SubHeadingInner;
        protected virtual Style SubHeadingInner => _subHeading;
        #endregion

        #region Implicit Labels
        /// <summary>
        /// Despite the region name, these are exposed here as explicit accessors backed by the same
        /// readonly fields.
        /// </summary>
        public static Style MenuHeader => _current.MenuHeaderInner;
        protected virtual Style MenuHeaderInner => _menuHeader;

        public static Style ModHeader => _current.ModHeaderInner;
        protected virtual Style ModHeaderInner => _modHeader;

        public static Style ModHeaderTimePicker => _current.ModHeaderTimePickerInner;
        protected virtual Style ModHeaderTimePickerInner => _modHeaderTimePicker;

        public static Style ModHeaderEntry => _current.ModHeaderEntryInner;
        protected virtual Style ModHeaderEntryInner => _modHeaderEntry;

        public static Style SecondaryBodyText => _current.SecondaryBodyTextInner;
        protected virtual Style SecondaryBodyTextInner => _secondaryBodyText;

        public static Style SecondarySmallBody => _current.SecondarySmallBodyInner;
        protected virtual Style SecondarySmallBodyInner => _secondarySmallBody;

        public static Style SecondarySmallBodyEntry => _current.SecondarySmallBodyEntryInner;
        protected virtual Style SecondarySmallBodyEntryInner => _secondarySmallBodyEntry;

        public static Style SecondarySmallBodyEditor => _current.SecondarySmallBodyEditorInner;
        protected virtual Style SecondarySmallBodyEditorInner => _secondarySmallBodyEditor;

        public static Style SecondarySmallBodyPicker => _current.SecondarySmallBodyPickerInner;
        protected virtual Style SecondarySmallBodyPickerInner => _secondarySmallBodyPicker;

        public static Style SecondarySmallBodyDatePicker => _current.SecondarySmallBodyDatePickerInner;
        protected virtual Style SecondarySmallBodyDatePickerInner => _secondarySmallBodyDatePicker;

        public static Style TinyLabel => _current.TinyLabelInner;
        protected virtual Style TinyLabelInner => _tinyLabel;

        public static Style NavText => _current.NavTextInner;
        protected virtual Style NavTextInner => _navText;
        #endregion

        #region Bold Labels
        /// <summary>
        /// These bold variants are used by many composites above, such as the toaster and the pill
        /// buttons, so overriding them restyles those too.
        /// </summary>
        public static Style SecondaryBodyTextBold => _current.SecondaryBodyTextBoldInner;
        protected virtual Style SecondaryBodyTextBoldInner => _secondaryBodyTextBold;

        public static Style SecondarySmallBodyBold => _current.SecondarySmallBodyBoldInner;
        protected virtual Style SecondarySmallBodyBoldInner => _secondarySmallBodyBold;
        #endregion

        /// <summary>
        /// LinkLarge is read by LinkButtonInner through this accessor, so it forwards to
        /// LinkLargeInner on _current like the other text styles.
        /// </summary>
        public static Style LinkLarge => _current.LinkLargeInner;
    }
}

/*
 * Supplies the app's shared styling values through one replaceable instance. Each public static
 * property forwards to a protected virtual counterpart on the static _current instance, so a
 * derived record can override any single value, and Initialize installs that record. Typography
 * styles and drop shadows sit in readonly fields, filled by As<T>() on a path-like key when the
 * instance is constructed, and each read returns that same stored object. Composite component
 * styles are instead built as new records on every read. They are assembled from Colors members
 * and from the static typography and shadow properties, which route back through _current, so
 * overriding one base value changes every component built from it. Initialize must run before any
 * static property is read, since each one dereferences _current.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Style = Xamarin.Forms.Style;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        #region Fields

        /// <summary>
        /// Public const strings: their values are compiled into every assembly that references
        /// them, so changing one takes effect elsewhere only after those callers are rebuilt.
        /// </summary>
        public const string FontPrimaryAlias = "FontPrimary";
        public const string FontSecondaryAlias = "FontSecondary";
        public const string FontPrimaryAltAlias = "FontPrimaryAlt";
        public const string FontSecondaryAltAlias = "FontSecondaryAlt";

        /// <summary>
        /// The single active instance shared by every static property. It stays null until
        /// Initialize runs, and a later Initialize call replaces it for all subsequent reads.
        /// </summary>
        private static Styles _current;

        /// <summary>
        /// Per-instance style values. Being readonly, they can be assigned only by a field
        /// initializer or a constructor of this record.
        /// </summary>
        private readonly Style _frameStyle;
        private readonly Style _stackLayoutStyle;
        private readonly Style _gridStyle;
        private readonly Style _scrollViewStyle;
        private readonly Style _collectionViewStyle;
        private readonly Style _carouselViewStyle;
        private readonly Style _buttonStyle;
        private readonly Style _sliderStyle;
        private readonly Style _solbeLioShellStyle;
        private readonly Style _extendedTimePickerStyle;
        private readonly TabBarBadgeStyle _tabBarBadgeTextStyle;
        private readonly TextStyle _tabBarSelectedTextStyle;
        private readonly TextStyle _tabBarUnselectedTextStyle;
        private readonly Style _sideMarginImageStyle;

        #endregion
        #region Properties

        /// <summary>
        /// Reads through _current, so the result comes from whatever derived record Initialize
        /// installed.
        /// </summary>
        public static ProgressBarStyle ProgressBar => _current.ProgressBarInner;

        /// <summary>
        /// Builds a new ProgressBarStyle on every read. Shadow1 and ProgressBarImageStyleInner
        /// resolve on the same instance, so a subclass that overrides Shadow1Inner also changes
        /// this shadow without overriding this property.
        /// </summary>
        protected virtual ProgressBarStyle ProgressBarInner => new(
            Colors.BrandPrimary, // ProgressColor
            Colors.BrandRewards, // ProgressRewardsColor
            Colors.SurfaceMinimal, // TrackColor
            Colors.SurfacePrimary, // BackgroundColor
            Shadow1, // DropShadow
            ProgressBarImageStyleInner
        );

        /// <summary>
        /// Initialized once per instance at construction. The same "_Core/Toolbox/Empty" key also
        /// feeds _memberCardImage and _onboardingLogoImage, each through its own As&lt;Style&gt;()
        /// call.
        /// </summary>
        private readonly Style _progressBarImageStyle =
            "_Core/Toolbox/Empty".As<Style>();
        protected virtual Style ProgressBarImageStyleInner => _progressBarImageStyle;

        public static OpeningStatusIndicatorStyle OpeningStatusIndicator => _current.OpeningStatusIndicatorInner;

        /// <summary>
        /// Three status colours map to open, closed and closing soon. Only the closing-soon state
        /// gets its own text colour, and all three share TinyLabel for text.
        /// </summary>
        protected virtual OpeningStatusIndicatorStyle OpeningStatusIndicatorInner => new(
            Colors.IconSuccess, // OpenColor
            Colors.IconError, // ClosedColor
            Colors.IconWarning, // ClosingSoonColor
            Colors.TextDark, // ClosingSoonTextColor
            TinyLabel // TextStyle
        );

        public static NoOnlineOrdersBannerStyle NoOnlineOrdersBanner => _current.NoOnlineOrdersBannerInner;

        /// <summary>
        /// Passes the same three values as OrderTypeTagInner. The two are separate virtual members
        /// so a subclass can restyle one without the other.
        /// </summary>
        protected virtual NoOnlineOrdersBannerStyle NoOnlineOrdersBannerInner => new(
            Colors.SurfaceMinimal, // BackgroundColor
            Colors.TextPrimary, // TextColor
            TinyLabel // TextStyle
        );

        public static OrderTypeTagStyle OrderTypeTag => _current.OrderTypeTagInner;

        protected virtual OrderTypeTagStyle OrderTypeTagInner => new(
            Colors.SurfaceMinimal, // BackgroundColor
            Colors.TextPrimary, // TextColor
            TinyLabel // TextStyle
        );

        public static Style LogoHeaderStyle => _current.LogoHeaderStyleInner;

        private readonly Style _logoHeaderStyle = // LogoHeaderStyle
            "_Core/Toolbox/LogoHeader".As<Style>();
        /// <summary>
        /// Returns the stored field rather than building anew, so every read on one instance yields
        /// the same Style object.
        /// </summary>
        protected virtual Style LogoHeaderStyleInner => _logoHeaderStyle;

        public static Style MemberCardImage => _current.MemberCardImageInner;

        /// <summary>
        /// The property is declared above its backing field. Field initializers run at construction
        /// regardless of textual order, so the field is set before any read.
        /// </summary>
        protected virtual Style MemberCardImageInner => _memberCardImage;

        private readonly Style _memberCardImage = // MemberCardImage
            "_Core/Toolbox/Empty".As<Style>();

        public static Style OnboardingLogoImageStyle => _current.OnboardingLogoImageStyleInner;

        private readonly Style _onboardingLogoImageStyle = // OnboardingLogoImage
            "_Core/Toolbox/Empty".As<Style>();
        protected virtual Style OnboardingLogoImageStyleInner => _onboardingLogoImageStyle;

        public static DietaryTagBadgeStyle DietaryTagBadge => _current.DietaryTagBadgeInner;

        /// <summary>
        /// Uses DietaryTag as text style, unlike NewBadge and TextBadge, which both use
        /// NavSelected.
        /// </summary>
        protected virtual DietaryTagBadgeStyle DietaryTagBadgeInner => new(
            Colors.BrandPrimary, // BackgroundColor
            Colors.TextInvert, // TextColor
            DietaryTag // TextStyle
        );

        public static NewBadgeStyle NewBadge => _current.NewBadgeInner;

        protected virtual NewBadgeStyle NewBadgeInner => new(
            Colors.BrandPrimary, // BackgroundColor
            Colors.TextInvert, // TextColor
            NavSelected // TextStyle
        );

        /// <summary>
        /// The public name TextBadge forwards to BadgeStyleInner, so a subclass restyling the text
        /// badge must override BadgeStyleInner.
        /// </summary>
        public static TextBadgeStyle TextBadge => _current.BadgeStyleInner;

        protected virtual TextBadgeStyle BadgeStyleInner => new(
            Colors.BrandPrimary, // BackgroundColor
            Colors.TextInvert, // TextColor
            NavSelected // TextStyle
        );

        public static IconBadgeStyle IconBadge => _current.IconBadgeInner;

        /// <summary>
        /// Takes only a border colour and a shadow. Any text or fill for the icon badge is not set
        /// here.
        /// </summary>
        protected virtual IconBadgeStyle IconBadgeInner => new(
            Colors.BorderInvert, // BorderColor
            Shadow1 // DropShadow
        );

        public static ToasterStyle Toaster => _current.ToasterInner;

        /// <summary>
        /// Arguments come in three triples, one per toast kind: background, text style, text
        /// colour. All three kinds share SecondarySmallBodyBold. Warning text uses TextPrimary
        /// while success and error use TextInvert, matching their backgrounds.
        /// </summary>
        protected virtual ToasterStyle ToasterInner => new(
            Colors.SurfaceSuccess, // SuccessToastBackgroundColor
            SecondarySmallBodyBold, // SuccessToastTextStyle
            Colors.TextInvert, // SuccessToastTextColor
            Colors.SurfaceWarning, // WarningToastBackgroundColor
            SecondarySmallBodyBold, // WarningToastTextStyle
            Colors.TextPrimary, // WarningToastTextColor
            Colors.SurfaceError, // ErrorToastBackgroundColor
            SecondarySmallBodyBold, // ErrorToastTextStyle
            Colors.TextInvert // ErrorToastTextColor
        );

        public static CurrentlyPlacedOrderStepProgressBarComponentStyle CurrentlyPlacedOrderStepProgressBarComponent => _current.CurrentlyPlacedOrderStepProgressBarComponentInner;

        protected virtual CurrentlyPlacedOrderStepProgressBarComponentStyle CurrentlyPlacedOrderStepProgressBarComponentInner => new(
            Colors.BrandPrimary, // StatusIconBackgroundColor
            Colors.SurfaceMinimal // StatusBarTrackingColor
        );

        public static CurrentlyPlacedOrderStepProgressComponentStyle CurrentlyPlacedOrderStepProgressComponent => _current.CurrentlyPlacedOrderStepProgressComponentInner;

        /// <summary>
        /// Arguments come in pairs of style then colour for the current-step title and description,
        /// then the step indicator's title style, title colour and background.
        /// </summary>
        protected virtual CurrentlyPlacedOrderStepProgressComponentStyle CurrentlyPlacedOrderStepProgressComponentInner => new(
            SubHeading, // CurrentStepTitleStyle
            Colors.TextPrimary, // CurrentStepTitleColor
            SecondarySmallBody, // CurrentStepDescriptionStyle
            Colors.TextPrimary, // CurrentStepDescriptionColor
            NavSelected, // StepIndicatorTitleStyle
            Colors.TextInvert, // StepIndicatorTitleColor
            Colors.BrandSecondary // StepIndicatorBackgroundColor
        );

        public static PillButtonStyle PrimaryPillButton => _current.PrimaryPillButtonInner;

        /// <summary>
        /// The corner radius of 22 is half of the 44 height request, so both ends of the pill are
        /// fully rounded. Changing one value without the other loses that shape.
        /// </summary>
        protected virtual PillButtonStyle PrimaryPillButtonInner => new(
            Colors.ComponentPrimaryBackground, // BackgroundColor
            Colors.ComponentPrimaryText, // TextColor
            SecondarySmallBodyBold, // TextStyle
            44, // HeightRequest
            new(22) // CornerRadius
        );

        public static PillButtonStyle SecondaryPillButton => _current.SecondaryPillButtonInner;

        /// <summary>
        /// Same dimensions and text style as the primary pill. Only the two component colours
        /// switch from Primary to Secondary.
        /// </summary>
        protected virtual PillButtonStyle SecondaryPillButtonInner => new(
            Colors.ComponentSecondaryBackground, // BackgroundColor
            Colors.ComponentSecondaryText, // TextColor
            SecondarySmallBodyBold, // TextStyle
            44, // HeightRequest
            new(22) // CornerRadius
        );

        public static OutlinedPillButtonStyle OutlinedPillButton => _current.OutlinedPillButtonInner;

        /// <summary>
        /// The border and text both take ComponentPrimaryBackground over a ComponentSurfacePrimary
        /// card, giving the inverse of the filled primary pill. The 44 height and 22 radius keep
        /// the half-height rounding.
        /// </summary>
        protected virtual OutlinedPillButtonStyle OutlinedPillButtonInner => new(
            Colors.ComponentSurfacePrimary, // CardBackgroundColor
            Colors.ComponentPrimaryBackground, // BorderColor
            SecondarySmallBodyBold, // TextStyle
            44, // HeightRequest
            new(22), // CornerRadius
            Colors.ComponentPrimaryBackground // TextColor
        );

        public static SmallPillButtonStyle SmallPillButton => _current.SmallPillButtonInner;

        /// <summary>
        /// Height 30 with radius 15 keeps the half-height rounding. In the selected state,
        /// background and text colours swap against the unselected state, and a border in the
        /// former background colour keeps the outline visible.
        /// </summary>
        protected virtual SmallPillButtonStyle SmallPillButtonInner => new(
            Colors.ComponentPrimaryBackground, // BackgroundColor
            Colors.ComponentSurfacePrimary, // BackgroundColorSelected
            Colors.ComponentPrimaryText, // TextColor
            Colors.ComponentPrimaryBackground, // BorderColorSelected
            Colors.ComponentPrimaryBackground, // TextColorSelected
            SecondarySmallBodyBold, // TextStyle
            SecondarySmallBodyBold, // TextStyleSelected
            30, // HeightRequest
            new(15) // CornerRadius
        );

        public static SelectablePillButtonStyle SelectablePillButton => _current.SelectablePillButtonInner;

        /// <summary>
        /// Unselected shows a transparent fill with a BorderMedium outline. Selected flips to a
        /// ComponentPrimaryBackground fill with a transparent border. The text style stays
        /// SecondarySmallBody in both states; only the colour changes.
        /// </summary>
        protected virtual SelectablePillButtonStyle SelectablePillButtonInner => new(
            Color.Transparent, // BackgroundColor
            Colors.ComponentPrimaryBackground, // BackgroundColorSelected
            Colors.BorderMedium, // BorderColor
            Color.Transparent, // BorderColorSelected
            Colors.TextDark, // TextColor
            SecondarySmallBody, // TextStyle
            Colors.ComponentPrimaryText, // TextColorSelected
            SecondarySmallBody // TextStyleSelected
        );

        public static CollarButtonStyle CollarButton => _current.CollarButtonInner;

        /// <summary>
        /// Height 50 with radius 25 keeps the same half-height rounding as the pill buttons, and
        /// Shadow2 gives this button a deeper shadow than the Shadow1 used elsewhere.
        /// </summary>
        protected virtual CollarButtonStyle CollarButtonInner => new(
            Shadow2, // DropShadow
            Colors.SurfacePrimary, // CardBackgroundColor
            Colors.ComponentSecondaryBackground, // BorderColor
            Colors.ComponentSecondaryText, // TextColor
            SubHeading, // TextStyle
            50, // HeightRequest
            new(25) // CornerRadius
        );

        public static CollarButtonWithPriceInfoStyle CollarButtonWithPriceInfo => _current.CollarButtonWithPriceInfoInner;

        /// <summary>
        /// The price and its unit label share ComponentSecondaryText, while TinyLabel and
        /// SubHeading set the smaller unit text apart from the button caption.
        /// </summary>
        protected virtual CollarButtonWithPriceInfoStyle CollarButtonWithPriceInfoInner => new(
            Colors.ComponentSecondaryText, // PriceTextColor
            Colors.ComponentSecondaryText, // PriceUnitLabelTextColor
            TinyLabel, // PriceUnitLabelTextStyle
            SubHeading // ButtonTextStyle
        );

        public static LinkButtonStyle LinkButton => _current.LinkButtonInner;

        /// <summary>
        /// LinkSmall serves the plain link and LinkLarge the link placed under a circle icon, both
        /// in TextLink colour.
        /// </summary>
        protected virtual LinkButtonStyle LinkButtonInner => new(
            Colors.TextLink, // TextColor
            LinkSmall, // LinkTextStyle
            LinkLarge // LinkUnderTheCircleIconTextStyle
        );

        public static CircleIconButtonStyle CircleIconButton => _current.CircleIconButtonInner;

        protected virtual CircleIconButtonStyle CircleIconButtonInner => new(
            Colors.SurfacePrimary, // BackgroundColor
            Shadow1 // DropShadow
        );

        public static Style CustomSwitchStyle => _current.CustomSwitchStyleInner;

        private readonly Style _customSwitchStyle = // CustomSwitchStyle
            "_Core/Toolbox/CustomSwitch".As<Style>();
        /// <summary>
        /// Like the other stored styles, this is fetched once when the instance is constructed and
        /// returned unchanged on each read.
        /// </summary>
        protected virtual Style CustomSwitchStyleInner => _customSwitchStyle;

        public static FilterButtonStyle FilterButton => _current.FilterButtonInner;

        /// <summary>
        /// Passes only a height of 27 and no corner radius. Selecting the button changes the fill,
        /// the text colour and the weight, from SecondarySmallBody to SecondarySmallBodyBold.
        /// </summary>
        protected virtual FilterButtonStyle FilterButtonInner => new(
            Color.Transparent, // BackgroundColor
            Colors.ComponentPrimaryBackground, // BackgroundColorSelected
            Colors.TextDark, // TextColor
            Colors.ComponentPrimaryText, // TextColorSelected
            SecondarySmallBody, // TextStyle
            SecondarySmallBodyBold, // TextStyleSelected
            27 // HeightRequest
        );

        public static RadioButtonStyle RadioButton => _current.RadioButtonInner;

        /// <summary>
        /// BorderColor is used for the outline, and the two fill colours distinguish an active
        /// choice from a required one.
        /// </summary>
        protected virtual RadioButtonStyle RadioButtonInner => new(
            Colors.IconPrimary, // BorderColor
            Colors.BrandPrimary, // ActiveFillColor
            Colors.IconError // RequiredFillColor
        );

        public static PillButtonStyle SplashScreenLargeButton => _current.SplashScreenLargeButtonInner;

        /// <summary>
        /// Carries the same values as PrimaryPillButtonInner but is a separate virtual member, so
        /// the splash screen button can diverge without touching the primary pill.
        /// </summary>
        protected virtual PillButtonStyle SplashScreenLargeButtonInner => new(
            Colors.ComponentPrimaryBackground, // BackgroundColor
            Colors.ComponentPrimaryText, // TextColor
            SecondarySmallBodyBold, // TextStyle
            44, // HeightRequest
            new(22) // CornerRadius
        );

        #endregion
        #region Methods

        /// <summary>
        /// Installs the instance every static property reads from. A null argument makes the next
        /// line throw NullReferenceException after _current has already been set to null.
        /// </summary>
        public static void Initialize(Styles instance)
        {
            // Assigned before the call below, so InitializeImplicitStyles, and any static property
            // it reads, already resolves through the new instance.
            _current = instance;
            _current.InitializeImplicitStyles();
        }

        public static Style XxLargeDisplayHeading => _current.XxLargeDisplayHeadingInner;

        /// <summary>
        /// Each typography field is evaluated once when an instance is constructed, not when first
        /// read. The key passed to As&lt;Style&gt;() is the only thing distinguishing these
        /// entries.
        /// </summary>
        private readonly Style _xxLargeDisplayHeading = // XXLargeDisplayHeading
            "_Core/Toolbox/XXLarge-Display-Heading".As<Style>();
        protected virtual Style XxLargeDisplayHeadingInner => _xxLargeDisplayHeading;

        public static Style XLargeDisplayHeading => _current.XLargeDisplayHeadingInner;

        private readonly Style _xLargeDisplayHeading = // XLargeDisplayHeading
            "_Core/Toolbox/XLarge-Display-Heading".As<Style>();
        protected virtual Style XLargeDisplayHeadingInner => _xLargeDisplayHeading;

        public static Style LargeHeading => _current.LargeHeadingInner;

        private readonly Style _largeHeading = // LargeHeading
            "_Core/Toolbox/Large-Heading".As<Style>();
        protected virtual Style LargeHeadingInner => _largeHeading;

        public static Style Heading => _current.HeadingInner;

        private readonly Style _heading = // Heading
            "_Core/Toolbox/Heading".As<Style>();
        protected virtual Style HeadingInner => _heading;

        public static Style SubHeading => _current.SubHeadingInner;

        private readonly Style _subHeading = // SubHeading
            "_Core/Toolbox/SubHeading".As<Style>();
        protected virtual Style SubHeadingInner => _subHeading;

        public static Style MenuHeader => _current.MenuHeaderInner;

        private readonly Style _menuHeader = // MenuHeader
            "_Core/Toolbox/MenuHeader".As<Style>();
        protected virtual Style MenuHeaderInner => _menuHeader;

        public static Style ModHeader => _current.ModHeaderInner;

        private readonly Style _modHeader = // ModHeader
            "_Core/Toolbox/ModHeader".As<Style>();
        protected virtual Style ModHeaderInner => _modHeader;

        public static Style SecondaryBodyText => _current.SecondaryBodyTextInner;

        private readonly Style _secondaryBodyText = // SecondaryBodyText
            "_Core/Toolbox/SecondaryBodyText".As<Style>();
        protected virtual Style SecondaryBodyTextInner => _secondaryBodyText;

        /// <summary>
        /// Referenced by many composite styles, including toasts, pill buttons, entries and
        /// headers. Overriding SecondarySmallBodyInner changes all of them at once.
        /// </summary>
        public static Style SecondarySmallBody => _current.SecondarySmallBodyInner;

        private readonly Style _secondarySmallBody = // SecondarySmallBodyText
            "_Core/Toolbox/SecondarySmallBodyText".As<Style>();
        protected virtual Style SecondarySmallBodyInner => _secondarySmallBody;

        /// <summary>
        /// The Entry, Editor and Picker variants below are kept separate from SecondarySmallBody.
        /// Input controls can therefore take different styles from plain text that looks alike.
        /// </summary>
        public static Style SecondarySmallBodyEntry => _current.SecondarySmallBodyEntryInner;

        private readonly Style _secondarySmallBodyEntry = // SecondarySmallBodyEntry
            "_Core/Toolbox/SecondarySmallBodyEntry".As<Style>();
        protected virtual Style SecondarySmallBodyEntryInner => _secondarySmallBodyEntry;

        public static Style SecondarySmallBodyEditor => _current.SecondarySmallBodyEditorInner;

        private readonly Style _secondarySmallBodyEditor = // SecondarySmallBodyEditor
            "_Core/Toolbox/SecondarySmallBodyEditor".As<Style>();
        protected virtual Style SecondarySmallBodyEditorInner => _secondarySmallBodyEditor;

        public static Style SecondarySmallBodyPicker => _current.SecondarySmallBodyPickerInner;

        private readonly Style _secondarySmallBodyPicker = // SecondarySmallBodyPicker
            "_Core/Toolbox/SecondarySmallBodyPicker".As<Style>();
        protected virtual Style SecondarySmallBodyPickerInner => _secondarySmallBodyPicker;

        /// <summary>
        /// TinyLabel is the most widely reused text style here: labels, tags, error texts and
        /// floating placeholders all take it. Its override point is TinyLabelInner.
        /// </summary>
        public static Style TinyLabel => _current.TinyLabelInner;

        private readonly Style _tinyLabel = // TinyLabelText
            "_Core/Toolbox/TinyLabelText".As<Style>();
        protected virtual Style TinyLabelInner => _tinyLabel;

        public static Style NavText => _current.NavTextInner;

        private readonly Style _navText = // NavText
            "_Core/Toolbox/NavText".As<Style>();
        protected virtual Style NavTextInner => _navText;

        public static Style SecondaryBodyTextBold => _current.SecondaryBodyTextBoldInner;

        private readonly Style _secondaryBodyTextBold = // SecondaryBodyTextBold
            "_Core/Toolbox/SecondaryBodyTextBold".As<Style>();
        protected virtual Style SecondaryBodyTextBoldInner => _secondaryBodyTextBold;

        /// <summary>
        /// The bold counterpart used for all toast kinds, every pill button and the selected filter
        /// button.
        /// </summary>
        public static Style SecondarySmallBodyBold => _current.SecondarySmallBodyBoldInner;

        private readonly Style _secondarySmallBodyBold = // SecondarySmallBodyBold
            "_Core/Toolbox/SecondarySmallBodyBold".As<Style>();
        protected virtual Style SecondarySmallBodyBoldInner => _secondarySmallBodyBold;

        public static Style LinkLarge => _current.LinkLargeInner;

        private readonly Style _linkLarge = // LinkLarge
            "_Core/Toolbox/Link-Large".As<Style>();
        protected virtual Style LinkLargeInner => _linkLarge;

        public static Style LinkSmall => _current.LinkSmallInner;

        private readonly Style _linkSmall = // LinkSmall
            "_Core/Toolbox/Link-Small".As<Style>();
        protected virtual Style LinkSmallInner => _linkSmall;

        public static Style TinyLabelBold => _current.TinyLabelBoldInner;

        /// <summary>
        /// The field name says TinyLabelBold, but the key ends in "TinyLabelTextBold". The key
        /// string, not the member name, determines what As&lt;Style&gt;() receives.
        /// </summary>
        private readonly Style _tinyLabelBold = // TinyLabelBold
            "_Core/Toolbox/TinyLabelTextBold".As<Style>();
        protected virtual Style TinyLabelBoldInner => _tinyLabelBold;

        /// <summary>
        /// Also serves as the text style for NewBadge, TextBadge and the step indicator title, so
        /// changing it affects those badges as well as navigation.
        /// </summary>
        public static Style NavSelected => _current.NavSelectedInner;

        private readonly Style _navSelected = // NavSelected
            "_Core/Toolbox/NavSelected".As<Style>();
        protected virtual Style NavSelectedInner => _navSelected;

        public static Style DietaryTag => _current.DietaryTagInner;

        private readonly Style _dietaryTag = // DietaryTagText
            "_Core/Toolbox/DietaryTagText".As<Style>();
        protected virtual Style DietaryTagInner => _dietaryTag;

        #region ElevationShadows

        public static DropShadow Shadow1 => _current.Shadow1Inner;

        /// <summary>
        /// DropShadow comes from the PancakeView package. Like the text styles, each shadow is
        /// fetched once per instance and the same object returned on every read.
        /// </summary>
        private readonly DropShadow _shadow1 = // Shadow1
            "_Core/Toolbox/Shadow1".As<DropShadow>();
        protected virtual DropShadow Shadow1Inner => _shadow1;

        public static DropShadow Shadow2 => _current.Shadow2Inner;

        private readonly DropShadow _shadow2 = // Shadow2
            "_Core/Toolbox/Shadow2".As<DropShadow>();
        protected virtual DropShadow Shadow2Inner => _shadow2;

        public static DropShadow Shadow3 => _current.Shadow3Inner;

        private readonly DropShadow _shadow3 = // Shadow3
            "_Core/Toolbox/Shadow3".As<DropShadow>();
        protected virtual DropShadow Shadow3Inner => _shadow3;

        /// <summary>
        /// Kept apart from the numbered elevation shadows and not referenced by any composite style
        /// in this record.
        /// </summary>
        public static DropShadow PopupShadow => _current.PopupShadowInner;

        private readonly DropShadow _popupShadow = // PopupShadow
            "_Core/Toolbox/PopupShadow".As<DropShadow>();
        protected virtual DropShadow PopupShadowInner => _popupShadow;

        /// <summary>
        /// Divides a raw value by the main display's density factor. For example, 12 on a density
        /// of 3.0 gives 4.
        /// </summary>
        private static float GetBlurRadius(float original)
        {
            // Density is a double, so it is cast to float to keep float division. A density of
            // zero gives infinity rather than an exception, since floating-point division does not
            // throw.
            return original / (float)DeviceDisplay.MainDisplayInfo.Density;
        }

        /// <summary>
        /// Scales both coordinates by the same density factor as GetBlurRadius. For example, (6, 9)
        /// at density 3.0 becomes (2, 3).
        /// </summary>
        private static Point GetOffset(Point offset)
        {
            // Reads MainDisplayInfo once per coordinate, so both halves use the current display
            // metrics at call time. With a zero density, a zero coordinate becomes NaN and a
            // non-zero one becomes infinity.
            return new Point(offset.X / DeviceDisplay.MainDisplayInfo.Density, offset.Y / DeviceDisplay.MainDisplayInfo.Density);
        }

        #endregion ElevationShadows

        #endregion
        #region EntryStyles

        public static PlaceholderEntryStyle PlaceholderEntry => _current.PlaceholderEntryInner;

        /// <summary>
        /// Uses three text styles: SecondarySmallBody for typed text, TinyLabel for the placeholder
        /// label and SecondarySmallBodyEntry for the placeholder-entry text.
        /// </summary>
        protected virtual PlaceholderEntryStyle PlaceholderEntryInner => new(
            SecondarySmallBody, // TextStyle
            TinyLabel, // PlaceholderStyle
            Colors.TextDark, // IconColor
            SecondarySmallBodyEntry, // PlaceholderEntryTextStyle
            Colors.TextPrimary, // InputResultColorDefault
            Colors.TextMedium // PlaceholderColor
        );

        public static SimpleEntryStyle SimpleEntry => _current.SimpleEntryInner;

        /// <summary>
        /// Only the border colour changes with focus: BorderPrimary when focused and BorderLight
        /// when not.
        /// </summary>
        protected virtual SimpleEntryStyle SimpleEntryInner => new(
            Colors.BorderPrimary, // BorderColor
            Colors.BorderLight // BorderColorUnfocused
        );

        public static PasswordEntryStyle PasswordEntry => _current.PasswordEntryInner;

        /// <summary>
        /// Borders follow a focus-then-error scheme of light when unfocused, primary when focused
        /// and BorderError on error, with TinyLabel error text in TextError.
        /// </summary>
        protected virtual PasswordEntryStyle PasswordEntryInner => new(
            Colors.BorderLight, // BorderColorUnfocused
            Colors.BorderPrimary, // BorderColorFocused
            Colors.BorderError, // BorderColorError
            Colors.TextError, // ErrorTextColor
            TinyLabel // ErrorTextStyle
        );

        public static MainEntryStyle MainEntry => _current.MainEntryInner;

        /// <summary>
        /// Extends the password scheme with a success border. The floating placeholder gets its own
        /// background colour, SurfacePrimary, so it can sit over the border line when focused.
        /// </summary>
        protected virtual MainEntryStyle MainEntryInner => new(
            Colors.BorderLight, // BorderColorUnfocused
            Colors.BorderPrimary, // BorderColorFocused
            Colors.BorderError, // BorderColorError
            Colors.BorderSuccess, // BorderColorSuccess
            Colors.TextPrimary, // ResultTextColor
            SecondarySmallBody, // ResultTextStyle
            Colors.SurfacePrimary, // PlaceholderFloatBackgroundColor
            Colors.TextMedium, // PlaceholderColorFocused
            TinyLabel, // PlaceholderFloatStyleFocused
            Colors.TextError, // ErrorTextColor
            TinyLabel // ErrorTextStyle
        );

        public static CheckBoxStyle CheckBox => _current.CheckBoxInner;

        /// <summary>
        /// TinyLabel is passed at two argument positions, and the error text colour is TextError as
        /// in the other entries.
        /// </summary>
        protected virtual CheckBoxStyle CheckBoxInner => new(
            Colors.TextPrimary, // TextColor
            SecondarySmallBodyBold, // TextStyle
            Colors.TextDark, // CheckboxColor
            TinyLabel, // ErrorTextStyle
            Colors.TextError, // ErrorTextColor
            TinyLabel // ErrorTextStyle
        );

        public static MobileNumberEntryStyle MobileNumberEntry => _current.MobileNumberEntryInner;

        /// <summary>
        /// Unlike the other entries, it passes a plain number, 32, for the area-code container
        /// width alongside the colours. The area-code picker uses SecondarySmallBodyPicker, as the
        /// other pickers do.
        /// </summary>
        protected virtual MobileNumberEntryStyle MobileNumberEntryInner => new(
            Colors.TextPrimary, // TextColor
            Colors.TextMedium, // TextPlaceholderColor
            Colors.TextMedium, // PlaceholderFloatColorFocused
            SecondarySmallBodyPicker, // MobileAreaCodePickerStyle
            32, // MobileContainerGridLengthWidth
            Colors.TextDark, // MobileAreaCodePickerTextColor
            TinyLabel // ErrorTextStyle
        );

        public static SolbeLioDatePickerStyle SolbeLioDatePicker => _current.SolbeLioDatePickerInner;

        /// <summary>
        /// "d" is the .NET standard short-date format specifier, so the displayed date follows the
        /// current culture's short pattern rather than a fixed layout.
        /// </summary>
        protected virtual SolbeLioDatePickerStyle SolbeLioDatePickerInner => new(
            "d", // DateFormat
            Colors.TextDark, // CalendarFutureDateTextColor
            Colors.TextPrimary, // CalendarDefaultTextColor
            Colors.TextMedium, // CalendarTodayDateTextColor
            Colors.TextDark, // CalendarSelectedDateTextColor
            Colors.BorderLight, // BorderColorUnfocused
            Colors.BorderPrimary, // BorderColorFocused
            Colors.BorderError, // BorderColorError
            Colors.BorderSuccess, // BorderColorSuccess
            Colors.TextMedium, // TextPlaceholderColor
            SecondarySmallBodyPicker, // TextStyle
            SecondarySmallBody, // TextPlaceholderStyle
            TinyLabel, // PlaceholderFloatStyleUnfocused
            TinyLabel, // PlaceholderFloatStyleFocused
            TinyLabel, // ErrorTextStyle
            Colors.TextError, // ErrorTextColor
            TinyLabel // ErrorTextStyle
        );

        public static SolbeLioPickerStyle SolbeLioPicker => _current.SolbeLioPickerInner;

        /// <summary>
        /// The border colours change with focus just as in the entries. The arrow gets its own
        /// colour and TinyLabel style, separate from the SecondarySmallBodyPicker result text.
        /// </summary>
        protected virtual SolbeLioPickerStyle SolbeLioPickerInner => new(
            Colors.TextDark, // ArrowColor
            TinyLabel, // ArrowTextStyle
            Colors.TextPrimary, // ResultTextColor
            Colors.TextMedium, // PlaceholderColor
            SecondarySmallBodyPicker, // TextStyle
            Colors.BorderLight, // BorderColorUnfocused
            Colors.BorderPrimary // BorderColorFocused
        );

        public static SolbeLioSimpleEditorStyle SolbeLioSimpleEditor => _current.SolbeLioSimpleEditorInner;

        /// <summary>
        /// The character count uses SecondarySmallBody in TextDark, while typed text uses the
        /// editor-specific SecondarySmallBodyEditor in TextPrimary.
        /// </summary>
        protected virtual SolbeLioSimpleEditorStyle SolbeLioSimpleEditorInner => new(
            Colors.TextDark, // CharacterCountTextColor
            SecondarySmallBody, // CharacterCountTextStyle
            TinyLabel, // ActionTextStyle
            SecondarySmallBodyEditor, // TextStyle
            Colors.TextPrimary, // ResultTextColor
            Colors.BorderLight, // BorderColorUnfocused
            Colors.BorderPrimary // BorderColorFocused
        );

        #endregion
        #region ViewStyles

        public static ProfilePageMemberHeaderComponentStyle ProfilePageMemberHeaderComponent => _current.ProfilePageMemberHeaderComponentInner;

        /// <summary>
        /// Text sits on SurfaceBrandSecondary, so both text colours are TextInvert. The member
        /// title prefix takes the XLarge display heading.
        /// </summary>
        protected virtual ProfilePageMemberHeaderComponentStyle ProfilePageMemberHeaderComponentInner => new(
            Colors.SurfaceBrandSecondary, // BackgroundColor
            XLargeDisplayHeading, // MemberTitlePrefixTextStyle
            Colors.TextInvert, // MemberTitlePrefixTextColor
            SecondarySmallBody, // CardDescriptionTextStyle
            Colors.TextInvert // CardDescriptionTextColor
        );

        public static OrderSummaryHeaderComponentStyle OrderSummaryHeaderComponent => _current.OrderSummaryHeaderComponentInner;

        /// <summary>
        /// The top band is SurfaceBrandSecondary, and nearly every text colour here is TextInvert
        /// to read against it. The two icon colours and the order-on description use non-inverted
        /// colours, and the button takes BrandSecondary for both its background and text colour.
        /// </summary>
        protected virtual OrderSummaryHeaderComponentStyle OrderSummaryHeaderComponentInner => new(
            Colors.SurfaceBrandSecondary, // BackgroundColorTop
            Colors.SurfaceBrandSecondaryLight, // BackgroundColorBottom
            SecondarySmallBody, // OrderOnDescriptionTextStyle
            Colors.TextPrimary, // OrderOnDescriptionTextColor
            Colors.IconBrandSecondary, // CheckMarkIconColor
            Colors.IconDisabled, // ExclamationMarkIconColor
            TinyLabelBold, // StatusLabelTextStyle
            Colors.TextInvert, // StatusLabelTextColor
            Colors.TextInvert, // OrderStatusLabelTextColor
            Colors.TextInvert, // OrderNumberLabelTextColor
            XLargeDisplayHeading, // OrderNumberTextStyle
            Colors.TextInvert, // OrderNumberTextColor
            SubHeading, // DateTimeTextStyle
            Colors.TextInvert, // DateTimeTextColor
            SecondaryBodyText, // DurationTextStyle
            Colors.TextInvert, // DurationTextColor
            Colors.TextInvert, // ToFromLabelTextColor
            XLargeDisplayHeading, // NameLabelTextStyle
            Colors.TextInvert, // NameLabelTextColor
            Colors.TextInvert, // LocationAddressLabelTextColor
            new(29, 0), // UserInfoMarginPadding
            Colors.TextInvert, // CustomerNotesLabelTextColor
            Colors.BrandSecondary, // ButtonBackgroundColor
            Colors.BrandSecondary, // ButtonTextColor
            SecondarySmallBody // ButtonTextStyle
        );

        #endregion
    }
}

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// The base styles the base constructor builds (Styles.Constructors.cs) and the copy
    /// constructor copies. The Inner members in Styles.Accessors.cs hand out _linkLarge and the
    /// fields after it. Nothing reads the _default fields: the Inner members of those styles read
    /// the like-named fields declared in Styles.cs, which no constructor assigns.
    /// </summary>
    private readonly Style _defaultProgressBarImageStyle;
    private readonly Style _defaultLogoHeaderStyle;
    private readonly Style _defaultMemberCardImage;
    private readonly Style _defaultOnboardingLogoImageStyle;
    private readonly Style _defaultXxLargeDisplayHeading;
    private readonly Style _defaultXLargeDisplayHeading;
    private readonly Style _defaultLargeHeading;
    private readonly Style _defaultHeading;
    private readonly Style _defaultSubHeading;
    private readonly Style _defaultMenuHeader;
    private readonly Style _defaultModHeader;
    private readonly Style _defaultModHeaderTimePicker;
    private readonly Style _defaultModHeaderEntry;
    private readonly Style _defaultSecondaryBodyText;
    private readonly Style _defaultSecondarySmallBody;
    private readonly Style _defaultSecondarySmallBodyEntry;
    private readonly Style _defaultSecondarySmallBodyEditor;
    private readonly Style _defaultSecondarySmallBodyPicker;
    private readonly Style _defaultSecondarySmallBodyDatePicker;
    private readonly Style _defaultTinyLabel;
    private readonly Style _defaultNavText;
    private readonly Style _defaultSecondaryBodyTextBold;
    private readonly Style _defaultSecondarySmallBodyBold;
    private readonly Style _linkLarge;
    private readonly Style _linkSmall;
    private readonly Style _tinyLabelBold;
    private readonly Style _navSelected;
    private readonly Style _dietaryTag;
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
    private readonly TabBarBadgeStyle _tabBarBadgeTextStyle;
    private readonly TextStyle _tabBarSelectedTextStyle;
    private readonly TextStyle _tabBarUnselectedTextStyle;
}

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// Base styles the base constructor builds (Styles.Constructors.cs) and the copy constructor
    /// copies, like the fields declared in Styles.cs from _linkLarge on. Nothing reads these: the
    /// Inner members of the same styles read the like-named fields in Styles.cs (_heading for
    /// _defaultHeading ...), which no constructor assigns.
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
}

using System.Text;
using MITAREL.Agnostics;

namespace SolbeLio.CoreModule.Toolbox;

/// <summary>
/// INTERNAL datatype. DO NOT USE 
/// Represents a path to an animation file.
/// </summary>
public abstract record AnimationPaths
{
    /// <summary>
    /// These fields are set only by their initializers, so each virtual path below reads as an
    /// empty string unless the set held in Current overrides it. Only the four abstract paths must
    /// come from every set. The static accessors read Current on each call, so assigning a new set
    /// changes later reads but not paths already taken.
    /// </summary>
    private readonly string _loginSocialMemberLoader = String.Empty;
    private readonly string _discountDollarsStatusAnimation = String.Empty;
    private readonly string _successAnimation = String.Empty;
    private readonly string _locationAnimation = String.Empty;
    private readonly string _orderConfigBagAnimation = String.Empty;
    private readonly string _orderScheduleClockAnimation = String.Empty;
    private readonly string _onboarding1 = String.Empty;
    private readonly string _onboarding2 = String.Empty;
    private readonly string _onboarding3 = String.Empty;
    private readonly string _onboarding4 = String.Empty;
    private readonly string _pointsTileAnimation = String.Empty;

    /// <summary>
    /// DO NOT USE. Will be removed in future 
    /// Represents a current animations collection
    /// </summary>
    public static AnimationPaths Current { get; set; } = new AppAnimations();

    /// <summary>
    /// Represents an animation of a loader
    /// </summary>
    public static string WhiteSpinnerLoader => Current.WhiteSpinnerLoaderInner;
    /// <summary>
    /// Represents an animation of a loader with accent color
    /// </summary>
    public static string ColouredSpinnerLoader => Current.ColouredSpinnerLoaderInner;
    /// <summary>
    /// Represents an animation of a loader
    /// </summary>
    public static string SplashScreenLoader => Current.SplashScreenLoaderInner;
    /// <summary>
    /// Represents an animation of a ProgressBarStep
    /// </summary>
    public static string CurrentStepProgressBarStep => Current.CurrentStepProgressBarStepInner;
    /// <summary> 
    /// This property holds the file path to the LoginSocialMemberLoader animation. 
    /// </summary> 
    public static string LoginSocialMemberLoader => Current.LoginSocialMemberLoaderInner;
    /// <summary> 
    /// This property holds the file path to the DiscountDollarsStatusAnimation animation. 
    /// </summary> 
    public static string DiscountDollarsStatusAnimation => Current.DiscountDollarsStatusAnimationInner;
    /// <summary>
    /// This property holds the file path to the SuccessAnimation animation.
    /// </summary>
    public static string SuccessAnimation => Current.SuccessAnimationInner;
    /// <summary> 
    /// This property holds the file path to the LocationAnimation animation. 
    /// </summary> 
    public static string LocationAnimation => Current.LocationAnimationInner;
    /// <summary> 
    /// This property holds the file path to the OrderConfigBagAnimation animation. 
    /// </summary> 
    public static string OrderConfigBagAnimation => Current.OrderConfigBagAnimationInner;
    /// <summary> 
    /// This property holds the file path to the OrderScheduleClockAnimation animation. 
    /// </summary> 
    public static string OrderScheduleClockAnimation => Current.OrderScheduleClockAnimationInner;
    /// <summary> 
    /// This property holds the file path to the Onboarding1 animation. 
    /// </summary> 
    public static string Onboarding1 => Current.Onboarding1Inner;
    /// <summary> 
    /// This property holds the file path to the Onboarding2 animation. 
    /// </summary> 
    public static string Onboarding2 => Current.Onboarding2Inner;
    /// <summary> 
    /// This property holds the file path to the Onboarding3 animation. 
    /// </summary> 
    public static string Onboarding3 => Current.Onboarding3Inner;
    /// <summary> 
    /// This property holds the file path to the Onboarding4 animation. 
    /// </summary> 
    public static string Onboarding4 => Current.Onboarding4Inner;
    /// <summary> 
    /// This property holds the file path to the MemberPointsTileAnimation animation. 
    /// </summary> 
    public static string MemberPointsTileAnimation => Current.MemberPointsTileAnimationInner;

    /// <summary>
    /// DO NOT USE. Will be removed in future. 
    /// Represents an individual animation of a loader
    /// </summary>
    protected abstract string WhiteSpinnerLoaderInner { get; }
    /// <summary>
    /// DO NOT USE. Will be removed in future. 
    /// Represents an individual animation of a coloured loader
    /// </summary>
    protected abstract string ColouredSpinnerLoaderInner { get; }
    /// <summary>
    /// DO NOT USE. Will be removed in future. 
    /// Represents an individual animation of a loader
    /// </summary>
    protected abstract string SplashScreenLoaderInner { get; }
    /// <summary>
    /// DO NOT USE. Will be removed in future. 
    /// Represents an individual animation of a ProgressBarStep
    /// </summary>
    protected abstract string CurrentStepProgressBarStepInner { get; }
    /// <summary> 
    /// This property holds the file path to the LoginSocialMemberLoader animation inner. 
    /// </summary> 
    protected virtual string LoginSocialMemberLoaderInner => _loginSocialMemberLoader;
    /// <summary> 
    /// This property holds the file path to the DiscountDollarsStatusAnimation animation inner. 
    /// </summary> 
    protected virtual string DiscountDollarsStatusAnimationInner => _discountDollarsStatusAnimation;
    /// <summary> 
    /// This property holds the file path to the SuccessAnimation animation inner. 
    /// </summary> 
    protected virtual string SuccessAnimationInner => _successAnimation;
    /// <summary> 
    /// This property holds the file path to the LocationAnimation animation inner. 
    /// </summary> 
    protected virtual string LocationAnimationInner => _locationAnimation;
    /// <summary> 
    /// This property holds the file path to the OrderConfigBagAnimation animation inner. 
    /// </summary> 
    protected virtual string OrderConfigBagAnimationInner => _orderConfigBagAnimation;
    /// <summary> 
    /// This property holds the file path to the OrderScheduleClockAnimation animation inner. 
    /// </summary> 
    protected virtual string OrderScheduleClockAnimationInner => _orderScheduleClockAnimation;
    /// <summary> 
    /// This property holds the file path to the Onboarding1 animation inner. 
    /// </summary> 
    protected virtual string Onboarding1Inner => _onboarding1;
    /// <summary> 
    /// This property holds the file path to the onboarding2 animation inner. 
    /// </summary> 
    protected virtual string Onboarding2Inner => _onboarding2;
    /// <summary> 
    /// This property holds the file path to the onboarding3 animation inner. 
    /// </summary> 
    protected virtual string Onboarding3Inner => _onboarding3;
    /// <summary> 
    /// This property holds the file path to the onboarding4 animation inner. 
    /// </summary> 
    protected virtual string Onboarding4Inner => _onboarding4;
    /// <summary> 
    /// This property holds the file path to the points tile animation inner. 
    /// </summary> 
    protected virtual string MemberPointsTileAnimationInner => _pointsTileAnimation;

    /// <summary>
    /// DO NOT USE. Will be removed in future. 
    /// Overrides the ToString() method
    /// </summary>
    public override string ToString()
    {
        var stringBuilder = new StringBuilder();
        // nameof fixes the label to AnimationPaths, so the text does not show which derived set is
        // in use.
        stringBuilder.Append(nameof(AnimationPaths));
        stringBuilder.Append(" { ");
        // PrintMembers returns whether it wrote any member, and the separating space is added only
        // then: with none the result is "AnimationPaths { }", with one it is "AnimationPaths {
        // Name = value }".
        if (PrintMembers(stringBuilder))
            stringBuilder.Append(' ');
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }
}

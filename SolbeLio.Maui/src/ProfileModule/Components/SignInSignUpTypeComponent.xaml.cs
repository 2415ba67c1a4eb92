/*
 * Code-behind for a sign-in or sign-up option that picks its label text, icon file and icon size
 * from Type and IsSignUp when the component is given a parent. Command and CommandParameter are
 * bindable, while Type and IsSignUp are plain properties. Those two must therefore be set before
 * parenting, for example as XAML attributes, because later changes are never re-applied to the
 * label or icon.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using System.Windows.Input;
using SolbeLio.CoreModule.Resources;
using SolbeLio.ProfileModule.Enums;

namespace SolbeLio.Maui.ProfileModule.Components;

public partial class SignInSignUpTypeComponent
{
    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }
    
    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }
    
    /// <summary>
    /// A plain auto-property with no BindableProperty behind it, so it can't be a binding target,
    /// and setting it raises no change that would update the view.
    /// </summary>
    public LogInType Type { get; set; }
    
    public bool IsSignUp { get; set; }
    
    public SignInSignUpTypeComponent()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// This runs each time Parent changes, including when it is reset to null on removal, and each
    /// run rewrites the same values. For example, Type Facebook with IsSignUp false gives
    /// LogInWithFacebookLabelText and the facebook icon at 22 by 22.
    /// </summary>
    protected override void OnParentSet()
    {
        base.OnParentSet();

        switch (Type)
        {
            case LogInType.Apple:
                LogInTypeLabel.Text = IsSignUp
                    ? TextResources.SignUpWithAppleLabelText
                    : TextResources.LogInWithAppleLabelText;
                LogInTypeImage.Source = ImageSource.FromFile("apple_login_icon.png");
                // The chained assignment gives the icon a square 26 by 26 request, larger than the
                // 22 used for the other two types.
                LogInTypeImage.HeightRequest = LogInTypeImage.WidthRequest = 26;
                break;
            case LogInType.Facebook:
                LogInTypeLabel.Text = IsSignUp
                    ? TextResources.SignUpWithFacebookLabelText
                    : TextResources.LogInWithFacebookLabelText;
                LogInTypeImage.Source = ImageSource.FromFile("facebook_login_icon.png");
                LogInTypeImage.HeightRequest = LogInTypeImage.WidthRequest = 22;
                break;
            case LogInType.MobileNumber:
                LogInTypeLabel.Text = IsSignUp
                    ? TextResources.SignUpWithMobileNumberLabelText
                    : TextResources.LogInWithMobileNumberLabelText;
                LogInTypeImage.Source = ImageSource.FromFile("mobile_number_login_icon.png");
                LogInTypeImage.HeightRequest = LogInTypeImage.WidthRequest = 22;
                break;
            default:
                // Any LogInType value other than the three listed, such as a cast integer, throws
                // here while the component is being parented.
                throw new ArgumentOutOfRangeException();
        }
    }
    
    /// <summary>
    /// This code-behind never invokes Command or CommandParameter.
    /// </summary>
    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<SignInSignUpTypeComponent, ICommand>(nameof(Command));
    public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<SignInSignUpTypeComponent, object>(nameof(CommandParameter));
}

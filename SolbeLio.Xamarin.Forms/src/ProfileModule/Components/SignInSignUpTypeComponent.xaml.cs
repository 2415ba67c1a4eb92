/*
 * Shows a sign-in or sign-up label and icon for one login type (Apple, Facebook or mobile number),
 * and exposes a command and parameter that can be data-bound. Type and IsSignUp are read only
 * once, in OnParentSet, so they must be set before the control gets a parent; later changes do not
 * update the label or icon.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using NORRATEC.Extensions.Xamarin;
using NORRATEC.Mvvm.Tools;
using SolbeLio.CoreModule.Resources;
using SolbeLio.ProfileModule.Enums;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Components
{
	public partial class SignInSignUpTypeComponent
	{
		/// <summary>
		/// Command and CommandParameter are bindable properties, so they can take bindings, while
		/// Type and IsSignUp are plain properties.
		/// </summary>
		public static readonly BindableProperty CommandProperty = NORRATEC.Mvvm.Xamarin.Extensions.BindablePropertyExtensions.CreateBindableProperty<SignInSignUpTypeComponent, ICommand>(nameof(Command));
		public static readonly BindableProperty CommandParameterProperty = NORRATEC.Mvvm.Xamarin.Extensions.BindablePropertyExtensions.CreateBindableProperty<SignInSignUpTypeComponent, object>(nameof(CommandParameter));

		public SignInSignUpTypeComponent()
		{
			InitializeComponent();
		}

		public ICommand Command
		{
			get => (ICommand) GetValue(CommandProperty);
			set => SetValue(CommandProperty, value);
		}

		public object CommandParameter
		{
			get => GetValue(CommandParameterProperty);
			set => SetValue(CommandParameterProperty, value);
		}

		public LogInType Type { get; set; }
		public bool IsSignUp { get; set; }

		protected override void OnParentSet()
		{
			base.OnParentSet();

			// The icon images are embedded resources looked up in the assembly that holds this
			// component.
			var assembly = Assembly.GetAssembly(typeof(SignInSignUpTypeComponent));

			// Any LogInType value other than the three handled here throws
			// ArgumentOutOfRangeException when the parent is set.
			switch (Type)
			{
				case LogInType.Apple:
					LogInTypeLabel.Text = IsSignUp ? TextResources.SignUpWithAppleLabelText : TextResources.LogInWithAppleLabelText;
					LogInTypeImage.Source = ImageTools.GetImageStreamFromEmbeddedResource("AppleLoginIcon.png", assembly).ToStreamImageSource();
					// The Apple icon is sized 26 by 26 units, while the Facebook and mobile number
					// icons are 22 by 22.
					LogInTypeImage.HeightRequest = LogInTypeImage.WidthRequest = 26;
					break;
				case LogInType.Facebook:
					LogInTypeLabel.Text = IsSignUp ? TextResources.SignUpWithFacebookLabelText : TextResources.LogInWithFacebookLabelText;
					LogInTypeImage.Source = ImageTools.GetImageStreamFromEmbeddedResource("FacebookLoginIcon.png", assembly).ToStreamImageSource();
					LogInTypeImage.HeightRequest = LogInTypeImage.WidthRequest = 22;
					break;
				case LogInType.Number:
					LogInTypeLabel.Text = IsSignUp ? TextResources.SignUpWithMobileNumberLabelText : TextResources.LogInWithMobileNumberLabelText;
					LogInTypeImage.Source = ImageTools.GetImageStreamFromEmbeddedResource("MobileNumberLoginIcon.png", assembly).ToStreamImageSource();
					LogInTypeImage.HeightRequest = LogInTypeImage.WidthRequest = 22;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}

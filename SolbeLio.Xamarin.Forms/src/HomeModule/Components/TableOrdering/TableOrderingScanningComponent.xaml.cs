/*
 * Builds, entirely in C#, a view that stacks a centered heading, a description and a link button
 * that asks the user to enter a code manually. The button's command is bound by property name
 * against whatever BindingContext the view receives.
 */
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.HomeModule.ViewModels;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms.Xaml;
using static SolbeLio.CoreModule.Resources.TextResources;
using static SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Colors;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.TableOrdering
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public class TableOrderingScanningComponent : global::Xamarin.Forms.ContentView
	{
		public TableOrderingScanningComponent()
		{
			// nameof only supplies the path string, so a context without that property leaves the
			// button with no command.
			this.Content = new global::Xamarin.Forms.StackLayout()
			{
				// The two-value Thickness below gives 34 on the left and right and 88.5 on the top
				// and bottom.
				Spacing = 28,
				Padding = new global::Xamarin.Forms.Thickness(34, 88.5),
				Children =
				{
					new global::Xamarin.Forms.Label() { Style = Styles.LargeHeading }
					.Text(TableOrderingScannerPopupTitle)
					.TextColor(TextPrimary)
					.TextCenterHorizontal()
					,

					new global::Xamarin.Forms.Label() { Style = Styles.SecondarySmallBody }
                    .Text(TableOrderingScannerPopupDescription)
                    .TextColor(TextMedium)
                    .TextCenterHorizontal()
                    ,

					new LinkButton()
					.Bind(LinkButton.CommandProperty, nameof(TableOrderingScannerViewModel.EnterCodeManuallyCommand))
					.Text(TableOrderingScannerPopupButtonText)
					.CenterHorizontal()
				}
			};
		}
	}
}

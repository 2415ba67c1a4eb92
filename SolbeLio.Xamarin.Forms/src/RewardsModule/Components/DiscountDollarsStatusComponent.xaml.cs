/*
 * Shows a member's discount-dollar accrual as a progress bar in a Xamarin.Forms view. Setting the
 * bindable DiscountDollars property runs a change handler that writes points over required points
 * into the bar, while ButtonCommand is only stored for binding.
 */
using SolbeLio.CoreModule.Models;
using NORRATEC.Mvvm.Xamarin.Extensions;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.RewardsModule.Components
{
	public partial class DiscountDollarsStatusComponent : ContentView
    {
        public static readonly BindableProperty DiscountDollarsProperty = BindablePropertyExtensions
            .CreateBindableProperty<DiscountDollarsStatusComponent, SolbeLioMemberDiscountDollars>(view => view.DiscountDollars,
                propertyChanged: tuple => tuple.Item1.OnDiscountDollarsChanged(tuple.Item3));

        public static readonly BindableProperty ButtonCommandProperty = BindablePropertyExtensions
            .CreateBindableProperty<DiscountDollarsStatusComponent, System.Windows.Input.ICommand>(view => view.ButtonCommand);

        public SolbeLioMemberDiscountDollars DiscountDollars
        {
            get => (SolbeLioMemberDiscountDollars) GetValue(DiscountDollarsProperty);
            set => SetValue(DiscountDollarsProperty, value);
        }

        public System.Windows.Input.ICommand ButtonCommand
        {
            get => (System.Windows.Input.ICommand) GetValue(ButtonCommandProperty);
            set => SetValue(ButtonCommandProperty, value);
        }

        public DiscountDollarsStatusComponent()
		{
			// Builds the XAML tree, which supplies the ProgressBar element that the change handler
			// writes to.
			InitializeComponent();
		}

        private void OnDiscountDollarsChanged(SolbeLioMemberDiscountDollars discountDollars)
        {
            if (discountDollars is null)
            {
                // A null value leaves the bar at its last progress.
                return;
            }

            var accrualInfo = discountDollars.AccrualInfo;
            ProgressBar.Progress = (double) (accrualInfo.Points / accrualInfo.RequiredPoints);
        }
	}
}

/*
 * A Xamarin.Forms view that shows a loyalty program's title and status line, rewriting both labels
 * from the new value whenever the bindable LoyaltyProgram property changes.
 */
using System.Linq.Expressions;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.RewardsModule.Components
{
    public partial class RewardsStatusComponent : ContentView
    {
        public SolbeLioLoyaltyProgram? LoyaltyProgram
        {
            get => (SolbeLioLoyaltyProgram)GetValue(LoyaltyProgramProperty);
            set => SetValue(LoyaltyProgramProperty, value);
        }

        /// <summary>
        /// Defaults to null, and its change callback passes on only the new value while discarding
        /// the old one.
        /// </summary>
        public static readonly BindableProperty LoyaltyProgramProperty =
            BindablePropertyExtensions.CreateBindableProperty<RewardsStatusComponent, SolbeLioLoyaltyProgram?>(view => view.LoyaltyProgram, null,
                propertyChanged: ((RewardsStatusComponent view, SolbeLioLoyaltyProgram? oldValue, SolbeLioLoyaltyProgram? newValue) tuple) =>
                    tuple.view.OnLoyaltyProgramChanged(tuple.newValue));

        public RewardsStatusComponent() =>
            InitializeComponent();

        private void OnLoyaltyProgramChanged(SolbeLioLoyaltyProgram? loyaltyProgram)
        {
            // Clearing both labels keeps a previous program's text from staying on screen.
            if (loyaltyProgram is null)
            {
                TitleLabel.Text = string.Empty;
                DescriptionLabel.Text = string.Empty;
                return;
            }

            // A null or empty program name falls back to the resource title.
            TitleLabel.Text = string.IsNullOrEmpty(loyaltyProgram.ProgramName)
                ? TextResources.RewardsStatusTitleText
                : loyaltyProgram.ProgramName;
            // A non-empty message takes precedence over the computed remaining count.
            if (!string.IsNullOrEmpty(loyaltyProgram.Message))
            {
                DescriptionLabel.Text = loyaltyProgram.Message;
                return;
            }

            // With PurchaseQuantity 10 and CurrentCount 7, the value 3 is formatted into the
            // resource text.
            DescriptionLabel.Text = string.Format(TextResources.RewardsStatusToGoText,
                loyaltyProgram.PurchaseQuantity - loyaltyProgram.CurrentCount);
        }
    }
}

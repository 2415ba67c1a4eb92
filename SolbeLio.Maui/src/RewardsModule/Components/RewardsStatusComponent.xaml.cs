/*
 * Fills a title label and a description label from one loyalty program, recomputing both whenever
 * the LoyaltyProgram property changes.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.RewardsModule.Components;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RewardsStatusComponent : ContentView
{
    public static readonly BindableProperty LoyaltyProgramProperty =
        BindablePropertyExtensions.CreateBindableProperty<RewardsStatusComponent, SolbeLioLoyaltyProgram?>(
            view => view.LoyaltyProgram,
            propertyChanged: static tuple => tuple.Item1.OnLoyaltyProgramChanged(tuple.Item3)
        );

    public SolbeLioLoyaltyProgram? LoyaltyProgram
    {
        get => (SolbeLioLoyaltyProgram?)GetValue(LoyaltyProgramProperty);
        set => SetValue(LoyaltyProgramProperty, value);
    }

    public RewardsStatusComponent()
    {
        InitializeComponent();
    }

    private void OnLoyaltyProgramChanged(SolbeLioLoyaltyProgram? loyaltyProgram)
    {
        // A null program blanks both labels, so text from a previously shown program is not left
        // behind.
        if (loyaltyProgram is null)
        {
            TitleLabel.Text = string.Empty;
            DescriptionLabel.Text = string.Empty;
            return;
        }

        // An empty program name falls back to a generic title resource.
        TitleLabel.Text = string.IsNullOrEmpty(loyaltyProgram.ProgramName)
            ? TextResources.RewardsStatusTitleText
            : loyaltyProgram.ProgramName;

        // A non-empty message takes precedence over the computed remaining count.
        if (!string.IsNullOrEmpty(loyaltyProgram.Message))
        {
            DescriptionLabel.Text = loyaltyProgram.Message;
        }
        else
        {
            // The remaining count is PurchaseQuantity minus CurrentCount, e.g. 10 and 7 give 3,
            // formatted into the resource text.
            DescriptionLabel.Text = string.Format(
                TextResources.RewardsStatusToGoText,
                loyaltyProgram.PurchaseQuantity - loyaltyProgram.CurrentCount
            );
        }
    }
}

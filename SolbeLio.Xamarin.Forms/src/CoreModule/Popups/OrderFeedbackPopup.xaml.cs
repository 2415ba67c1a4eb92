/*
 * Shows an order-feedback popup on an OrderFeedbackViewModel, using SubmitButton as the bottom
 * element for safe-area handling.
 */
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Popups;

public partial class OrderFeedbackPopup : SolbeLioPopup<OrderFeedbackViewModel>
{
  protected override Layout BottomElementToApplySafeArea => SubmitButton;

  public OrderFeedbackPopup(
    OrderFeedbackViewModel viewModel,
    IDeviceSpecificServiceXamarin deviceSpecificService)
    : base(viewModel, deviceSpecificService)
  {
    // Builds the XAML-declared content; elements named in that markup are usable only after this
    // call.
    InitializeComponent();
  }
}

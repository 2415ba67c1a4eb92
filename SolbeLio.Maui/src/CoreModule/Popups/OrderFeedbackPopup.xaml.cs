/*
 * Hosts the order feedback view model in a popup whose layout comes from compiled XAML. The
 * constructor hands the view model and device service to the base popup and then builds the
 * markup. SubmitButton is reported as the bottom element for safe-area handling.
 */
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using Microsoft.Maui.Controls.Xaml;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Maui.CoreModule.BaseObjects;

namespace SolbeLio.Maui.CoreModule.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OrderFeedbackPopup : SolbeLioPopup<OrderFeedbackViewModel>
{
    /// <inheritdoc />
    protected override View BottomElementToApplySafeArea => SubmitButton;

    /// <summary>
    ///     Ctor.
    /// </summary>
    /// <param name="viewModel">See <see cref="NorratecPopupBase{TViewModel, TResult}.ViewModel" /></param>
    /// <param name="deviceSpecificService">See <see cref="NorratecPopupBase{TViewModel, TResult}.DeviceSpecificService" /></param>
    public OrderFeedbackPopup(OrderFeedbackViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(
        viewModel, deviceSpecificService)
    {
        // Builds the XAML-defined elements; named fields such as SubmitButton stay unset until
        // this runs.
        InitializeComponent();
    }
}

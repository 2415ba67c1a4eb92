using System.Threading.Tasks;
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.OrderingModule.NavigationModels;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups
{
    /// <summary>
    /// Represents the Xamarin.Forms popup which id used to display the <see cref="MenuFlowViewModel"/>.
    /// </summary>
    public partial class MenuFlowPopup : SolbeLioPopup<MenuFlowViewModel, MenuFlowResultModel>
    {
        #region properties

        /// <summary>
        /// The bottom element that the safe area is applied to, which is the bottom button.
        /// </summary>
        protected override Layout BottomElementToApplySafeArea => BottomButton;

        #endregion

        #region protected methods

        /// <summary>
        /// Notifies the view model that the popup has been shown once the appearing animation has ended.
        /// </summary>
        protected override async Task OnAppearingAnimationEndAsync()
        {
            // Let the base popup finish its own appearing-animation handling before the view model
            // is told the popup is visible, so subscribers never react while the popup is still
            // animating in.
            await base.OnAppearingAnimationEndAsync();

            // Signals the view model only after the animation has ended, so anything observing
            // PopupShownSubject sees the popup fully on screen. The bottom button starts at zero
            // opacity and depends on other code to reveal it.
            ViewModel.PopupShownSubject.OnNext(true);
        }

        #endregion

        #region constructor

        /// <summary>
        /// Initialises a <see cref="MenuFlowPopup"/>
        /// </summary>
        /// <param name="viewModel">
        /// The view model to bind to the popup, which the popup will set as its binding context.
        /// </param>
        /// <param name="deviceSpecificService">
        /// The service used to retrieve device specific information.
        /// </param>
        public MenuFlowPopup(MenuFlowViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService)
            : base(viewModel, deviceSpecificService) =>
          InitializeComponent();

        #endregion
    }
}

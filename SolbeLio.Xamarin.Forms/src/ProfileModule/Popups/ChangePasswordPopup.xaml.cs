/*
 * Password-change popup typed by its view model and result model, passing the view model and
 * device service to the base popup before loading its compiled XAML.
 */
using NORRATEC.Mvvm.Xamarin.Forms;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.ResizeableView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    
    public partial class ChangePasswordPopup : SolbeLioPopup<ChangePasswordViewModel, ChangePasswordResultModel>
    {
        #region Properties

        /// <summary>
        /// HeaderView and ConfirmButton are fields created from the XAML, so they stay null until
        /// InitializeComponent has run.
        /// </summary>
        protected override Layout TopElementToApplySafeArea => this.HeaderView;

        protected override Layout BottomElementToApplySafeArea => this.ConfirmButton;

        #endregion
        
        #region Constructors

        public ChangePasswordPopup(ChangePasswordViewModel viewModel, NORRATEC.Interfaces.Xamarin.IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            // Builds the XAML elements, which are still null while the base constructor runs.
            this.InitializeComponent();
        }

        #endregion
    }
}

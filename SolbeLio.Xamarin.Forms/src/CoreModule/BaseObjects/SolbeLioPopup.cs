using NORRATEC.Interfaces.Xamarin;

using SolbeLio.CoreModule.BaseObjects;

namespace SolbeLio.Xamarin.Forms.CoreModule.BaseObjects
{
    /// <summary>
    /// Abstract class <see cref="SolbeLioPopup{TViewModel}"/>.
    /// </summary>
    /// <typeparam name="TViewModel">Type of the view model.</typeparam>
    public abstract class SolbeLioPopup<TViewModel> : SolbeLioPopupBase<TViewModel, object>
        where TViewModel : SolbeLioPopupViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SolbeLioPopup{TViewModel}"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="deviceSpecificService">Device specific service interface.</param>
        protected SolbeLioPopup(TViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService)
            : base(viewModel, deviceSpecificService)
        { }

        /// <summary>
        /// The view model closes the popup through this page's close handler.
        /// </summary>
        protected override void SetClosePopup()
        {
            ViewModel.ClosePopup = () => OnPopupViewModelClose();
        }

        /// <summary>
        /// Returning true always consumes the back button. The popup closes only through the close
        /// command, and only when ShouldBeClosedOnBackButtonPressed is true.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (ShouldBeClosedOnBackButtonPressed)
            {
                ViewModel.ClosePopupCommand.Execute();
            }

            return true;
        }
    }

    /// <summary>
    /// Abstract class <see cref="SolbeLioPopup{TViewModel,T}"/>.
    /// </summary>
    /// <typeparam name="TViewModel">Type of the view model.</typeparam>
    /// <typeparam name="T">Type of the close property of popup.</typeparam>
    public abstract class SolbeLioPopup<TViewModel, T> : SolbeLioPopupBase<TViewModel, T>
        where TViewModel : SolbeLioPopupViewModelBase<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SolbeLioPopup{TViewModel,T}"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="deviceSpecificService">Device specific service interface.</param>
        protected SolbeLioPopup(TViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService)
            : base(viewModel, deviceSpecificService)
        { }

        protected override void SetClosePopup()
        {
            // The view model's close call is routed straight to the page's close handler, which
            // carries the result of type T.
            ViewModel.ClosePopup = OnPopupViewModelClose;
        }

        /// <summary>
        /// Back is always consumed; closing goes through the view model command when it is allowed.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (ShouldBeClosedOnBackButtonPressed)
            {
                ViewModel.ClosePopupCommand.Execute();
            }

            return true;
        }
    }
}

/*
 * Hosts a web view in a popup, passes each URL it starts navigating to on to the view model, and
 * turns back and forward gestures into steps through the web view's history. The Navigating
 * handler is attached on appearing and detached on disappearing, so the view model hears of
 * navigation only while the popup is shown.
 */
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.CoreModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InternalBrowserPopup : SolbeLioPopup<InternalBrowserViewModel>
    {
        #region Elements

        protected override Layout TopElementToApplySafeArea =>
            this.NavigationPanel;
        #endregion

        #region Constructor

        public InternalBrowserPopup(InternalBrowserViewModel viewModel, NORRATEC.Interfaces.Xamarin.IDeviceSpecificServiceXamarin deviceSpecificService)
                                : base(viewModel, deviceSpecificService)
        {
            this.InitializeComponent();
            // The gesture recognizers come from the XAML, so commands can be assigned only after
            // InitializeComponent has run.
            this.GoBackGestureRecognizer.Command = new Command(this.OnGoBackCommand);
            this.GoForwardGestureRecognizer.Command = new Command(this.OnGoForwardCommand);
        }
        #endregion

        #region Override Methods

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Paired with the removal on disappearing, so repeated showings never stack duplicate
            // handlers.
            this.WebView.Navigating += this.OnWebViewNavigating;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            this.WebView.Navigating -= this.OnWebViewNavigating;
        }
        #endregion

        #region Private Methods

        private void OnWebViewNavigating(object sender, WebNavigatingEventArgs args)
        {
            this.ViewModel.OnNavigating(args.Url);
        }

        private void OnGoBackCommand()
        {
            // Without history, a tap does nothing.
            if (this.WebView.CanGoBack)
            {
                this.WebView.GoBack();
            }
        }

        private void OnGoForwardCommand()
        {
            if (this.WebView.CanGoForward)
            {
                this.WebView.GoForward();
            }
        }
        #endregion
    }
}

/*
 * Popup for a delete-account view model that switches from the delete content to the
 * account-deleted content once the view model reports IsAccountDeleted as true. The constructor
 * builds the XAML, creates the disposable container and then subscribes, so the subscription lives
 * in that container until Dispose releases it.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Rg.Plugins.Popup.Pages;
using SolbeLio.CoreModule.Resources;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NORRATEC.Extensions;
using NORRATEC.Mvvm.Xamarin.BaseObjects;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeleteAccountPopup : SwipeToDismissNorratecPopupPage<DeleteAccountViewModel, DeleteAccountResultModel>, IDisposable
    {
        private readonly CompositeDisposable _disposable;
        private bool _isDisposed;

        public DeleteAccountPopup(DeleteAccountViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            _disposable = new CompositeDisposable();
            
            SubscribeToObservables();
        }

        private void SubscribeToObservables()
        {
            // Only a change that leaves the flag true starts the transition; setting it back to
            // false does nothing.
            ViewModel.GetPropertyChangedObservable(nameof(DeleteAccountViewModel.IsAccountDeleted))
                .Where(_ => ((DeleteAccountViewModel) ViewModel).IsAccountDeleted)
                .AsyncSubscribe(_ => ChangeView())
                .DisposeWith(_disposable);
        }

        private void ChangeView()
        {
            var animation = new Animation();
            
            // The first half fades the delete content out, and its finish callback hides it so it
            // stops taking layout space.
            animation.Add(0, 0.5, new Animation(v => DeleteAccountContent.Opacity = v, DeleteAccountContent.Opacity, 0, 
                null, () => DeleteAccountContent.IsVisible = false));
            
            // The second half resizes MainView to the current laid-out heights of the header plus
            // the deleted content, e.g. 60 and 200 give 260, while fading that content in.
            animation.Add(0.5, 1, new Animation(v => MainView.HeightRequest = v, MainView.Height, HeaderView.Height + AccountDeletedContent.Height));
            animation.Add(0.5, 1, new Animation(v => AccountDeletedContent.Opacity = v, AccountDeletedContent.Opacity, 1));
           
            // The total length is 300 ms, so each half runs for 150 ms at a 16 ms frame rate.
            animation.Commit(this, "ChangeViewAnimation", rate: 16, length: 300, easing: Easing.SinIn);
            
            AccountDeletedSvgLottieControl.IsAnimating = true;
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls return early, so the subscription is disposed only once.
            if (_isDisposed)
            {
                return;
            }
            
            if (disposing)
            {
                _disposable.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}

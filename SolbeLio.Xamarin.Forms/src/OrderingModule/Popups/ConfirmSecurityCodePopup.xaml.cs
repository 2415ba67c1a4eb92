/*
 * Asks for a card security code in a popup. Each change to the entry's text re-runs validation.
 * Text of at least three characters, all numeric, is marked Valid and copied into the view model's
 * SecurityCode. The text subscription is held in a CompositeDisposable that Dispose releases once.
 */
#nullable enable
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using NORRATEC.Extensions;
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.CoreModule.Enums;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmSecurityCodePopup : SolbeLioPopup<ConfirmSecurityCodePopupViewModel,
        ConfirmSecurityCodeResultModel>, IDisposable
    {
        private const int CvvMinLength = 3;
        private bool _isDisposed;
        private readonly CompositeDisposable _disposable;
        private readonly ConfirmSecurityCodePopupViewModel _viewModel;

        protected override Layout TopElementToApplySafeArea => HeaderView;

        protected override Layout BottomElementToApplySafeArea => PayWithCvvConfirmed;

        public ConfirmSecurityCodePopup(
            ConfirmSecurityCodePopupViewModel viewModel,
            IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            InitializeComponent();
            _disposable = new CompositeDisposable();
            _viewModel = viewModel;

            // Subscribing in the constructor ties validation to every text change until the popup
            // is disposed.
            CvvEntry
                .GetPropertyChangedObservable(nameof(CvvEntry.Text))
                .Subscribe(_ => ValidateCvv())
                .DisposeWith(_disposable);
        }

        private void ValidateCvv()
        {
            // The state is reset first, so text that stops passing, such as "12a", ends as None
            // rather than a stale Valid.
            CvvEntry.ValidationState = ValidationState.None;
            
            if (IsLengthValid(CvvEntry.Text, CvvMinLength) && CvvEntry.Text.All(char.IsNumber))
            {
                CvvEntry.ValidationState = ValidationState.Valid;
            }

            // Invalid text never clears SecurityCode, so the view model keeps the last valid
            // value.
            if (CvvEntry.ValidationState == ValidationState.Valid)
            {
                _viewModel.SecurityCode = CvvEntry.Text;
            }
        }

        /// <summary>
        /// Null or empty text fails before Length is read; "123" passes with a minimum of 3.
        /// </summary>
        private static bool IsLengthValid(string entryText, int minLength) =>
            !string.IsNullOrEmpty(entryText) && entryText.Length >= minLength;

        protected virtual void Dispose(bool disposing)
        {
            // Later calls return here, so the subscription is disposed at most once.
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
            GC.SuppressFinalize(this);
        }
    }
}

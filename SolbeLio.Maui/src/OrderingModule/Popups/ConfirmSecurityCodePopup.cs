/*
 * Checks the security code typed into CvvEntry each time its text changes, and writes it to the
 * view model only once it passes. The constructor subscribes to Text changes, and ValidateCvv runs
 * on each one. The required length depends on the view model's card type. The subscription is kept
 * in a CompositeDisposable that is released when the popup is disposed.
 */
using System.Reactive.Disposables;
using SolbeLio.CoreModule.Enums;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Extensions;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.OrderingModule.Popups;

public partial class ConfirmSecurityCodePopup : SolbeLioPopup<ConfirmSecurityCodePopupViewModel, ConfirmSecurityCodeResultModel>
{
    /// <summary>
    /// American Express cards need at least 4 characters and all other card types need at least 3.
    /// </summary>
    private const int CvvMinLength = 3;
    private const int AmexCvvMinLength = 4;

    private readonly CompositeDisposable _disposable;
    private readonly ConfirmSecurityCodePopupViewModel _viewModel;
    private bool _isDisposed;

    protected override View TopElementToApplySafeArea => HeaderView;

    protected override View BottomElementToApplySafeArea => PayWithCvvConfirmed;

    public ConfirmSecurityCodePopup(
        ConfirmSecurityCodePopupViewModel viewModel,
        NORRATEC.Interfaces.IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();

        _disposable = [];
        _viewModel = viewModel;

        CvvEntry.GetPropertyChangedObservable(nameof(CvvEntry.Text))
            .Subscribe(_ => ValidateCvv())
            .DisposeWith(_disposable);
    }

    private void ValidateCvv()
    {
        // The state is reset first so that text that fails the check does not keep an earlier
        // Success.
        CvvEntry.ValidationState = ValidationState.NotValidated;

        // For example, "123" on an American Express card is shorter than 4, so the state stays
        // NotValidated and SecurityCode is left unchanged.
        var minCvvLengthRequired = (_viewModel.CardType == ApiService.DTO.Enums.CreditCardType.AmericanExpress)
            ? AmexCvvMinLength
            : CvvMinLength;

        // Only a lower bound is checked, so longer all-numeric text also passes.
        if(IsLengthValid(CvvEntry.Text, minCvvLengthRequired) &&
            CvvEntry.Text.All(char.IsNumber))
        {
            CvvEntry.ValidationState = ValidationState.Success;
        }

        if(CvvEntry.ValidationState == ValidationState.Success)
        {
            // The view model keeps the last valid code, because failing edits never overwrite it.
            _viewModel.SecurityCode = CvvEntry.Text;
            CvvEntry.UnfocusEntry();
        }
    }

    /// <summary>
    /// Null or empty text returns false before Length is read.
    /// </summary>
    private static bool IsLengthValid(string? entryText, int minLength) =>
        !string.IsNullOrEmpty(entryText) &&
        entryText.Length >= minLength;

    protected override void Dispose(bool disposing)
    {
        // Because of the flag, repeated calls release the subscription only once, while
        // base.Dispose still runs on every call.
        if(!_isDisposed)
        {
            _isDisposed = true;

            if(disposing)
            {
                _disposable.Dispose();
            }
        }
        base.Dispose(disposing);
    }
}

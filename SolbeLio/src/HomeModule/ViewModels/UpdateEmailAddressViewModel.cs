/*
 * Popup view model that shows the member's current email, validates edits as the user types and
 * submits the change. Emissions from the shared member subject fill EmailAddress. Each distinct
 * value resets the state, and after a 500 ms pause a format check and an existence lookup run,
 * with the outcome written to ValidationState. The change command can execute only in the Success
 * state. Both subscriptions are held in a CompositeDisposable that Dispose releases.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using SolbeLio.CommonModule.Enums;
using CommunityToolkit.Mvvm.Input;
using SolbeLio.CoreModule.Enums;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Toolbox;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;

namespace SolbeLio.HomeModule.ViewModels;

public sealed class UpdateEmailAddressViewModel : NorratecPopupViewModelBase, IDisposable
{
    private readonly CompositeDisposable _disposable;
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly SolbeLioMemberSubject _memberSubject;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly IAsyncHelper _asyncHelper;

    private bool _isDisposed;

    /// <summary>
    /// Set only by the existence check and cleared on every new input. It decides which error text
    /// EmailAddressErrorText returns.
    /// </summary>
    private bool _emailAddressExists;
    private string? _emailAddress;
    private ValidationState _validationState;
    private bool _isLoading;

    public string EmailAddressErrorText => _emailAddressExists
        ? TextResources.ChangeEmailPopupEmailExistErrorText
        : TextResources.ChangeEmailPopupEmailNotValidErrorText;

    public string? EmailAddress
    {
        get => _emailAddress;
        set => SetProperty(ref _emailAddress, value);
    }

    public ValidationState ValidationState
    {
        get => _validationState;
        // Moving to Error raises a change for EmailAddressErrorText, so bindings re-read the
        // message. The flag is already set by then, because ValidateEmailAddressAsync sets it
        // before returning Error.
        private set => SetProperty(ref _validationState, value, () =>
        {
            if (value is ValidationState.Error)
                OnPropertyChanged(nameof(EmailAddressErrorText));
        });
    }

    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public ICommand ChangeEmailCommand { get; }

    public UpdateEmailAddressViewModel(IAppNavigationService navigationService, IPopupService popupService,
        ISolbeLioMemberService solbeLioMemberService, SolbeLioMemberSubject memberSubject,
        INotificationToasterManager notificationToasterManager, IAsyncHelper asyncHelper)
        : base(navigationService, popupService)
    {
        _solbeLioMemberService = solbeLioMemberService;
        _memberSubject = memberSubject;
        _notificationToasterManager = notificationToasterManager;
        _asyncHelper = asyncHelper;

        // Collection expression that creates an empty CompositeDisposable to hold both
        // subscriptions.
        _disposable = [];

        // The canExecute delegate reads ValidationState, so the command is allowed only after
        // validation has reached Success.
        ChangeEmailCommand = new AsyncRelayCommand(OnChangeEmailCommandAsync,
            () => ValidationState is ValidationState.Success);

        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        _memberSubject
            .Subscribe(member =>
            {
                // Assigning the property rather than the field raises the change notification that
                // the validation pipeline listens to.
                EmailAddress = member.Email;
            })
            .DisposeWith(_disposable);

        // Typing "a" then "ab" within 500 ms resets the state twice, but only "ab" reaches
        // validation. Blank input stops at the Where and stays NotValidated.
        this
            .GetPropertyChangedObservable("EmailAddress")
            .Select(_ => EmailAddress)
            .DistinctUntilChanged()
            .Do(_ =>
            {
                ValidationState = ValidationState.NotValidated;
                _emailAddressExists = false;
            })
            .Throttle(TimeSpan.FromMilliseconds(500))
            .Where(emailAddress => !string.IsNullOrWhiteSpace(emailAddress))
            .Do(_ =>
            {
                ValidationState = ValidationState.Validating;
            })
            .SelectTask(ValidateEmailAddressAsync, _cancellationToken)
            .Subscribe(validationState =>
            {
                ValidationState = validationState;
            })
            .DisposeWith(_disposable);
    }

    private async Task OnChangeEmailCommandAsync()
    {
        IsLoading = true;

        // The null-forgiving operator holds because the command runs only in Success, which
        // requires non-blank input that passed validation.
        bool operationSucceeded = await _solbeLioMemberService.UpdateEmailAsync(EmailAddress!, _cancellationToken);

        IsLoading = false;

        if (operationSucceeded)
        {
            // The toast is started without awaiting, so ClosePopup runs at once.
            _asyncHelper.FireTaskAndForget(() => 
                _notificationToasterManager.ShowNotificationAsync(ToasterState.Success,
                    TextResources.ChangeEmailPopupSuccessToasterText)
            );
            ClosePopup();
        }
        else
        {
            _asyncHelper.FireTaskAndForget(() =>
                _notificationToasterManager.ShowNotificationAsync(ToasterState.Error,
                    TextResources.GenericErrorText)
            );
        }
    }

    private async Task<ValidationState> ValidateEmailAddressAsync(string emailAddress, CancellationToken cancellationToken)
    {
        if (!RegexMasks.EmailValidationRegex.IsMatch(emailAddress))
            return ValidationState.Error;

        var emailExistsResult = await _solbeLioMemberService.EmailExistsAsync(emailAddress, cancellationToken);

        // If cancellation was requested while the lookup ran, this throws before the flag or the
        // result is set.
        cancellationToken.ThrowIfCancellationRequested();

        if (emailExistsResult.MemberExists)
        {
            // because of sequential task processing I can check and mark the flag like that
            _emailAddressExists = true;
            return ValidationState.Error;
        }

        return ValidationState.Success;
    }

    private void Dispose(bool disposing)
    {
        // The flag ensures repeated Dispose calls release the subscriptions only once.
        if (_isDisposed)
            return;

        if (disposing)
        {
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }
}

/*
 * Implements a change-password popup. The user must type the current password, and it must match
 * the logged user's password, which InitializeAsync loads and also uses to forbid reusing it. A
 * PasswordValidator, owned by this view model, checks the new password, and its validity changes
 * keep CanResetPassword refreshed. A successful change signs the user out, shows a toast and
 * closes the popup with a result that tells the caller the password changed.
 */
using System;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Threading.Tasks;
using System.Windows.Input;
using ApiService.Core.Authentication.Users;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Validators;
using SolbeLio.CoreModule.Validators.Rules.StringRules;
using SolbeLio.ProfileModule.NavigationModels;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.ProfileModule.ViewModels;

public sealed class ChangePasswordViewModel : NorratecPopupViewModelBase<ChangePasswordResultModel>, IInitialize, IDisposable
{
    #region Fields

    private readonly CompositeDisposable _disposable;
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly ISolbeLioAuthService _solbeLioAuthService;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly IAsyncHelper _asyncHelper;

    private bool _isDisposed;
    private string _taskMemberCurrentPassword;
    private string _currentPassword;
    private bool _isLoading;

    #endregion

    #region Properties

    /// <summary>
    /// An empty or whitespace entry counts as correct so that no mismatch shows before typing. For
    /// example, with a stored password "abc", "" gives true and "abd" gives false.
    /// </summary>
    public bool IsCurrentPasswordCorrect => string.IsNullOrWhiteSpace(CurrentPassword) || CurrentPassword == _taskMemberCurrentPassword;

    /// <summary>
    /// Requires a non-empty entry that matches the stored password plus a valid new password, so
    /// the empty case allowed above still blocks the command.
    /// </summary>
    public bool CanResetPassword => IsCurrentPasswordCorrect && !string.IsNullOrEmpty(CurrentPassword) && PasswordValidator.IsValid;

    public PasswordValidator PasswordValidator { get; }

    public string CurrentPassword
    {
        get => _currentPassword;
        set => SetProperty(ref _currentPassword, value, () =>
        {
            OnPropertyChanged(nameof(CanResetPassword));
            OnPropertyChanged(nameof(IsCurrentPasswordCorrect));
        });
    }

    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value, () => OnPropertyChanged(nameof(CanResetPassword)));
    }

    #endregion

    #region Commands

    public ICommand ChangePasswordCommand { get; }

    #endregion

    #region Constructor

    public ChangePasswordViewModel(IAppNavigationService navigationService,
                                   IPopupService popupService,
                                   ISolbeLioMemberService solbeLioMemberService,
                                   ISolbeLioAuthService solbeLioAuthService,
                                   INotificationToasterManager notificationToasterManager,
                                   PasswordValidator passwordValidator,
                                   IAsyncHelper asyncHelper)
        : base(navigationService, popupService)
    {
        _solbeLioMemberService = solbeLioMemberService;
        _solbeLioAuthService = solbeLioAuthService;
        _notificationToasterManager = notificationToasterManager;
        _asyncHelper = asyncHelper;
        PasswordValidator = passwordValidator;
        // The validator is added to _disposable, so disposing this view model also disposes the
        // validator it was given.
        _disposable = new CompositeDisposable
        {
            passwordValidator
        };

        // The command's can-execute delegate reads CanResetPassword.
        ChangePasswordCommand = new AsyncRelayCommand(OnChangePasswordCommandAsync, () => CanResetPassword);
        PasswordValidator
            .IsValidChanged
            .Subscribe(_ => OnPropertyChanged(nameof(CanResetPassword)))
            .DisposeWith(_disposable);
    }

    #endregion

    #region Init

    public async Task InitializeAsync()
    {
        // The cast requires the logged user to be a TaskMember and throws InvalidCastException
        // otherwise. Both the match check and the rule below depend on this field, so it must run
        // before the user can submit.
        TaskMember taskMember = (TaskMember)await _solbeLioAuthService.GetLoggedUserAsync();
        _taskMemberCurrentPassword = taskMember.Password;

        // Forbids a new password equal to the current one. Each call to InitializeAsync adds
        // another instance of this rule.
        PasswordValidator.Rules.Add(new NotEqualRule(_taskMemberCurrentPassword));
    }

    #endregion

    #region Processing

    private async Task OnChangePasswordCommandAsync()
    {
        IsLoading = true;

        // The entered current password and the validator's value are sent together, cancellable
        // through the base class token.
        bool isChanged = await _solbeLioMemberService.ChangePasswordAsync(CurrentPassword, PasswordValidator.Value, _cancellationToken);

        IsLoading = false;

        // On failure, only an error toast is shown and the popup stays open so the user can try
        // again.
        if (!isChanged)
        {
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.ResetPasswordFailedToasterText), AsyncMode.ExceptionLogging);
            return;
        }

        // Sign-out is awaited before the success toast and the close, so the caller receives the
        // result only after the session has ended.
        await _solbeLioAuthService.SignOutAsync();

        _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Success, TextResources.ResetPasswordSuccessfulToasterText), AsyncMode.ExceptionLogging);

        // The true flag is what AccountSettingsViewModel checks to close itself as well.
        ClosePopup(new ChangePasswordResultModel(true));
    }
    #endregion

    #region Disposable

    /// <summary>
    /// Idempotent through _isDisposed. Disposing releases the validator subscription and the
    /// validator itself.
    /// </summary>
    private void Dispose(bool disposing)
    {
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
    #endregion
}

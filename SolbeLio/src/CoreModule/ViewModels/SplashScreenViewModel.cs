/*
 * Drives the launch splash screen and the optional first-run onboarding pages, then moves to the
 * home screen. On a first launch, or when no app settings are cached yet, it waits for the first
 * Internet connectivity. It then loads the introduction pages and the settings together and
 * finishes the splash only if settings arrived. Otherwise it preloads settings in the background
 * and relies on the animation-finished command, or on a 3-second fallback, to finish it. Both
 * finish paths share a single guard. Onboarding is shown when pages exist on a first launch, and
 * every other case clears navigation and opens the home screen.
 */
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using MITAREL.Agnostics.Abstractions;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Common.Abstractions.Enums;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.OrderingModule.ViewModels;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Subjects;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

namespace SolbeLio.CoreModule.ViewModels;

/// <summary>
/// The subscriptions in _disposable outlive the constructor, so Dispose must be called to drop a
/// connectivity wait that is still pending.
/// </summary>
public sealed class SplashScreenViewModel : ShellViewModelBase, IDisposable
{
    private readonly CompositeDisposable _disposable;

    private readonly ISolbeLioLoyaltyAppService _loyaltyAppService;
    private readonly IPlatformService _platformService;
    private readonly IAsyncHelper _asyncHelper;
    private readonly SolbeLioAppSettingsSubject _solbeLioAppSettingsSubject;
    private readonly ISolbeLioAppSettingsService _solbeLioAppSettingsService;

    private bool _isDisposed;
    private bool _isSplashScreenAnimationFinished;
    
    private SplashScreenStyle _splashScreenStyle;

    private bool _isAnimating;

    private IList<SolbeLioIntroductionPage> _introductionPages;
    
    private int _currentPageIndex;

    private ICommand _introductionPageNextCommand;

    private SplashScreenState _state;

    /// <summary>
    /// If IntroductionPages is null, the right side is a null int? and the comparison is false.
    /// With 3 pages, only index 2 is the last step.
    /// </summary>
    public bool IsLastStep => CurrentPageIndex == IntroductionPages?.Count - 1;

    public SplashScreenStyle SplashScreenStyle
    {
        get => _splashScreenStyle;
        private set => SetProperty(ref _splashScreenStyle, value);
    }

    public bool IsAnimating
    {
        get => _isAnimating;
        private set => SetProperty(ref _isAnimating, value);
    }

    public IList<SolbeLioIntroductionPage> IntroductionPages
    {
        get => _introductionPages;
        // IsLastStep is derived from both the pages and the index, so both setters pass a callback
        // that raises its change notification as well.
        private set => SetProperty(ref _introductionPages, value, () => OnPropertyChanged(nameof(IsLastStep)));
    }

    public int CurrentPageIndex
    {
        get => _currentPageIndex;
        set => SetProperty(ref _currentPageIndex, value, () => OnPropertyChanged(nameof(IsLastStep)));
    }

    public ICommand IntroductionPageNextCommand
    {
        get => _introductionPageNextCommand;
        // The setter is public so that the view can supply its own page-advance command for the
        // parallax style.
        set => SetProperty(ref _introductionPageNextCommand, value);
    }

    public SplashScreenState State
    {
        get => _state;
        private set => SetProperty(ref _state, value);
    }

    public ICommand OnSplashAnimationFinishedCommand { get; }

    public ICommand SkipButtonCommand { get; }

    public ICommand CloseCommand { get; }

    public SplashScreenViewModel
    (
        IAppNavigationService navigationService,
        IPopupService popupService,
        ShellViewModelCreatedSubject shellViewModelCreatedSubject,
        ISolbeLioLoyaltyAppService loyaltyAppService,
        IPlatformService platformService,
        IConnectivityChangedSubject connectivityChangedSubject,
        IAsyncHelper asyncHelper,
        SolbeLioAppSettingsSubject solbeLioAppSettingsSubject,
        ISolbeLioAppSettingsService solbeLioAppSettingsService
    ) : base(navigationService, popupService, shellViewModelCreatedSubject)
    {
        _loyaltyAppService = loyaltyAppService;
        _platformService = platformService;
        _asyncHelper = asyncHelper;
        _solbeLioAppSettingsSubject = solbeLioAppSettingsSubject;
        _solbeLioAppSettingsService = solbeLioAppSettingsService;
        
        _disposable = [];

        IsAnimating = true;
        
        OnSplashAnimationFinishedCommand = new AsyncRelayCommand(OnOnSplashAnimationFinishedCommandAsync);
        SkipButtonCommand = new AsyncRelayCommand(OnSkipButtonCommandAsync);
        CloseCommand = new AsyncRelayCommand(OnCloseCommandAsync);

        if (_platformService.IsFirstLaunchEver || _solbeLioAppSettingsSubject.Value == null)
        {
            // The subscription takes only the first Internet value and then completes, so
            // initialization runs once. It uses the base cancellation token, and disposing
            // _disposable removes it if no connectivity ever arrives.
            connectivityChangedSubject
                .FirstAsync(networkAccess => networkAccess == MitarelNetworkAccess.Internet)
                .SubscribeTask((_, ct) => InitializeAsync(ct), _cancellationToken)
                .DisposeWith(_disposable);
        }
        else
        {
            // we trigger the preloading of settings, we don't care when it's happening
            // but the settings must be filled when the first screen with any logic using the settings data is opened
            _asyncHelper.FireTaskAndForget(() => _solbeLioAppSettingsService.GetAppSettingsAsync(CancellationToken.None, true));
            
            // This path starts a timed fallback that finishes the splash even if the view never
            // runs the animation-finished command.
            _asyncHelper.FireTaskAndForget(HandleAnimationFinishedNotCalledBugAsync);
        }
    }

    public override Task OnNavigatedAsync()
    {
        // Preloading is started without being awaited, so navigation completes without waiting on
        // the two popups.
        _asyncHelper.FireAndForget(PreloadHeavyViews, AsyncMode.SkipMarshalling);

        return base.OnNavigatedAsync();
    }

    private async Task OnOnSplashAnimationFinishedCommandAsync()
    {
        // The animation-finished command, the fallback timer and InitializeAsync can all reach
        // this method, and the flag lets only the first call act.
        if (_isSplashScreenAnimationFinished)
        {
            return;
        }

        _isSplashScreenAnimationFinished = true;

        // Onboarding needs both a first launch and at least one page. A first launch with no
        // pages, or any later launch, goes straight to the home screen.
        if (_platformService.IsFirstLaunchEver && !IntroductionPages.IsNullOrEmpty())
        {
            State = SplashScreenState.Onboarding;
            return;
        }
        
        await _navigationService.NavigateToAndClearAsync<HomeViewModel>();
    }

    private async Task OnSkipButtonCommandAsync()
    {
        // On the last page the skip button acts as close. Otherwise, in the parallax style, it
        // delegates to the view-supplied command, which does nothing while unset. In the other
        // styles it advances the index directly.
        if (IsLastStep)
        {
            await OnCloseCommandAsync();
        }
        else if (SplashScreenStyle == SplashScreenStyle.Parallax)
        {
            IntroductionPageNextCommand?.Execute(null);
        }
        else
        {
            CurrentPageIndex += 1;
        }
    }

    private async Task OnCloseCommandAsync()
    {
        await _navigationService.NavigateToAndClearAsync<HomeViewModel>();
    }

    private async Task InitializeAsync(CancellationToken cancellationToken)
    {
        // Both tasks start here and run concurrently, and WhenAll rethrows if either of them
        // fails.
        Task[] initializationTaskList =
        [
            GetIntroductionPagesAsync(cancellationToken),
            _solbeLioAppSettingsService.GetAppSettingsAsync(cancellationToken)
        ];
        
        await Task.WhenAll(initializationTaskList);

        // Only the settings are checked. If they are still missing, the splash is left as it is,
        // and the pages may already be populated.
        if (cancellationToken.IsCancellationRequested || _solbeLioAppSettingsSubject.Value == null)
        {
            return;
        }
        
        // The finish handler changes State and navigates, so it is run through the main-thread
        // helper.
        await _asyncHelper.ExecuteDeferredTaskOnMainThreadAsync(OnOnSplashAnimationFinishedCommandAsync);
    }

    private void PreloadHeavyViews()
    {
        _popupService.PreloadPopup<OrderSummaryViewModel>();
        _popupService.PreloadPopup<OrderConfigViewModel>();
    }

    private async Task GetIntroductionPagesAsync(CancellationToken cancellationToken)
    {
        IReadOnlyCollection<SolbeLioIntroductionPage> introductionPages =
            await _loyaltyAppService.GetIntroductionPagesAsync(cancellationToken);

        // The pages are copied into a list before the style is chosen, so the style always
        // reflects the page set that was just assigned.
        IntroductionPages = introductionPages.ToList();
        ChooseSplashScreenStyle(IntroductionPages);
    }

    private void ChooseSplashScreenStyle(IEnumerable<SolbeLioIntroductionPage> introductionPages)
    {
        // The checks are ordered. A wide background image selects Parallax whatever the pages
        // contain, any page with a non-empty animation selects Animations, and an empty page list
        // falls through to Images.
        if (!string.IsNullOrEmpty(PngPaths.WideOnboardingBackgroundImage))
        {
            SplashScreenStyle = SplashScreenStyle.Parallax;
        }
        else if (introductionPages.Any(introductionPage => !string.IsNullOrEmpty(introductionPage.Animation)))
        {
            SplashScreenStyle = SplashScreenStyle.Animations;
        }
        else
        {
            SplashScreenStyle = SplashScreenStyle.Images;
        }
    }

    private async Task HandleAnimationFinishedNotCalledBugAsync()
    {
        // After 3 seconds the animation is marked stopped and the finish handler is invoked. If
        // the real command already ran, the guard makes this call a no-op.
        var animationTimeoutDelay = TimeSpan.FromSeconds(3);
        await AsyncStatics.DelayAsync(animationTimeoutDelay);
        
        IsAnimating = false;

        await _asyncHelper.ExecuteDeferredTaskOnMainThreadAsync(OnOnSplashAnimationFinishedCommandAsync);
    }

    private void Dispose(bool disposing)
    {
        // Repeated Dispose calls return here, so the subscriptions are disposed at most once.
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
        Dispose(disposing: true);
    }
}

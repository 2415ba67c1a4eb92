/*
 * Tests NavigationService and ShellNavigationService against a real NavigationPage installed as
 * Application.Current's main page. Each test queues pages with Resolving, and QueuePageResolver
 * hands them out in order whenever the service resolves one, so queued pages must match the
 * navigations a test makes. View models keep a list of the calls they receive, which CallsAsync
 * polls, and the flow changes published through the NavigationFlowSubject collect in _flow. The
 * shell test replaces the main page with a Shell and registers its own routes.
 */
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Models;
using MITAREL.Core.Subjects;
using MITAREL.Core.Utilities;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using NORRATEC.Mvvm.Interfaces.Maui.Models;
using NORRATEC.Mvvm.Maui.Services;
using NORRATEC.Mvvm.Subjects;
using NORRATEC.Services.Maui;

namespace Tests.NORRATEC.Services.Maui;

/// <summary>
/// The navigation service works on Application.Current's navigation page, so these tests run one
/// at a time.
/// </summary>
[Collection(nameof(Application.Current))]
public class NavigationServiceTests
{
    /// <summary>
    /// The root page's view model, so a test can check what the service tells the page revealed by
    /// a pop, such as "back navigated".
    /// </summary>
    private readonly TestViewModel _rootViewModel = new();
    private readonly NavigationPage _navigationPage;
    /// <summary>
    /// Every NavigationFlowChange the subject publishes, in order, filled by the subscription made
    /// in the constructor.
    /// </summary>
    private readonly List<NavigationFlowChange> _flow = new();
    /// <summary>
    /// Each page resolve dequeues one page, so a navigation with nothing queued fails inside
    /// Queue.Dequeue.
    /// </summary>
    private readonly Queue<Page> _pagesToResolve = new();
    private readonly NavigationService _navigationService;

    /// <summary>
    /// xUnit builds a new instance per test, so each test starts with a fresh NavigationPage rooted
    /// at a page bound to _rootViewModel.
    /// </summary>
    public NavigationServiceTests()
    {
        var logger = new TestLogger();
        _navigationPage = new NavigationPage(new TestPage<TestViewModel>(_rootViewModel));
        Application.Current = new Application { MainPage = _navigationPage };
        var navigationFlowSubject = new NavigationFlowSubject();
        navigationFlowSubject.Subscribe(_flow.Add);
        _navigationService = new NavigationService(new RecordingViewModelService(), new AsyncHelper(logger), navigationFlowSubject,
            new QueuePageResolver(_pagesToResolve));
    }

    [Fact]
    public async Task Navigating_initializes_the_view_model_pushes_its_page_and_tells_the_flow()
    {
        var viewModel = new TestViewModel();
        var page = Resolving(viewModel);

        // "p" is the navigation parameter; the expected "initialize p" shows it reaching the view
        // model.
        await _navigationService.NavigateByPageAsync<TestViewModel, string>("p");

        Assert.Same(page, _navigationPage.CurrentPage);
        // CallsAsync waits for two calls because some of them run without being awaited.
        Assert.Equal(["initialize p", "navigated"], await CallsAsync(viewModel, 2));
        Assert.Equal(new NavigationFlowChange(typeof(TestPage<TestViewModel>), NavigationFlow.Push), Assert.Single(_flow));
    }

    [Fact]
    public async Task Going_back_pops_the_page_disposes_its_view_model_and_tells_the_revealed_one()
    {
        var viewModel = new TestViewModel();
        Resolving(viewModel);
        await _navigationService.NavigateByPageAsync<TestViewModel>();
        // Waits for initialize and navigated, so the four calls checked after going back start
        // from a known list.
        await CallsAsync(viewModel, 2);

        await _navigationService.GoBackAsync();

        Assert.Equal(_navigationPage.RootPage, _navigationPage.CurrentPage);
        Assert.Equal(["initialize", "navigated", "cancel", "dispose"], await CallsAsync(viewModel, 4));
        Assert.Equal(["back navigated"], await CallsAsync(_rootViewModel, 1));
        Assert.Equal(NavigationFlow.Pop, _flow[^1].Flow);
    }

    [Fact]
    public async Task Going_back_to_a_view_model_removes_every_page_above_it()
    {
        var target = new OtherViewModel();
        // Four view models stacked above the target, each pushed with a page of its own.
        var above = new[] { new TestViewModel(), new TestViewModel(), new TestViewModel(), new TestViewModel() };
        Resolving(target);
        await _navigationService.NavigateByPageAsync<OtherViewModel>();
        foreach (var viewModel in above)
        {
            Resolving(viewModel);
            await _navigationService.NavigateByPageAsync<TestViewModel>();
        }

        await _navigationService.GoBackToSpecifiedPageAsync<OtherViewModel>();

        // Only the root and the target remain, compared through each stack page's BindingContext.
        Assert.Equal([_rootViewModel, target], _navigationPage.Navigation.NavigationStack.Select(page => page.BindingContext));
        foreach (var viewModel in above)
        {
            // Waits for at least three calls per view model, then requires one of them to be
            // dispose.
            Assert.Contains("dispose", await CallsAsync(viewModel, 3));
        }
    }

    [Fact]
    public async Task Going_back_to_the_shown_view_model_keeps_its_page()
    {
        var target = new OtherViewModel();
        var page = Resolving(target);
        await _navigationService.NavigateByPageAsync<OtherViewModel>();

        // Nothing is queued here, so had the service resolved a page, Dequeue would have thrown.
        await _navigationService.GoBackToSpecifiedPageAsync<OtherViewModel>();

        Assert.Same(page, _navigationPage.CurrentPage);
    }

    [Fact]
    public async Task Going_back_to_a_view_model_not_on_the_stack_navigates_to_it()
    {
        var viewModel = new OtherViewModel();
        var page = Resolving(viewModel);

        // The target is not on the stack, so the service resolves and pushes the queued page.
        await _navigationService.GoBackToSpecifiedPageAsync<OtherViewModel>();

        Assert.Same(page, _navigationPage.CurrentPage);
    }

    [Fact]
    public async Task Clearing_the_stack_keeps_only_the_shown_page()
    {
        var shown = Resolving(new TestViewModel());
        await _navigationService.NavigateByPageAsync<TestViewModel>();

        // Removes the root page; its view model receives dispose.
        _navigationService.ClearStack();

        Assert.Equal([shown], _navigationPage.Navigation.NavigationStack);
        Assert.Contains("dispose", _rootViewModel.Calls);
    }

    [Fact]
    public async Task Navigation_needs_a_navigation_page_and_starts_only_once()
    {
        // xUnit's Assert.Throws<Exception> passes only for exactly Exception, not a derived type.
        Assert.Throws<Exception>(() => _navigationService.InitializeNavigation<TestViewModel>());

        // A plain ContentPage gives navigation no NavigationPage; a page is queued so the failure
        // cannot come from an empty queue.
        Application.Current!.MainPage = new ContentPage();
        Resolving(new TestViewModel());
        await Assert.ThrowsAsync<Exception>(() => _navigationService.NavigateByPageAsync<TestViewModel>());
    }

    [Fact]
    public async Task Shell_navigation_initializes_the_target_when_its_route_creates_another_shell_view_model_first()
    {
        var created = new ShellViewModelCreatedSubject();
        var target = new ShellTargetViewModel();
        // Each route reports its view model to created when the shell builds its page; the first
        // route reports a different view model before the target's, the case under test.
        Routing.RegisterRoute("firstShellPage", new CreatingRoute(created, new ShellTestViewModel()));
        Routing.RegisterRoute("targetShellPage", new CreatingRoute(created, target));
        var routes = new RouteService();
        routes.RegisterRoute<ShellTargetPage>("firstShellPage/targetShellPage");
        var pages = new PageResolver(new TestServiceContainer());
        pages.RegisterShellPageMapping<ShellTargetPage, ShellTargetViewModel>();
        // A shell with one content item, given a window on the next line, so shell navigation has
        // something to navigate from.
        Application.Current = new Application { MainPage = new Shell { Items = { new ShellContent { Content = new ContentPage() } } } };
        ((IApplication)Application.Current).CreateWindow(null);

        await new ShellNavigationService(new RecordingViewModelService(), routes, created, pages).NavigateToAsync<ShellTargetViewModel, string>("p");

        // Exactly one call on the target: initialization with the parameter.
        Assert.Equal(["initialize p"], await CallsAsync(target, 1));
    }

    /// <summary>
    /// Queues a page bound to the view model for the next resolve and returns it for Assert.Same.
    /// </summary>
    private Page Resolving<TViewModel>(TViewModel viewModel) where TViewModel : class, IViewModelBase
    {
        var page = new TestPage<TViewModel>(viewModel);
        _pagesToResolve.Enqueue(page);
        return page;
    }

    /// <summary>
    /// The view model's calls once there are as many as expected (some are started without being
    /// waited for).
    /// </summary>
    private static async Task<List<string>> CallsAsync(TestViewModel viewModel, int count)
    {
        // Up to 100 tries of 10 ms, about a second; it then returns whatever has arrived, the live
        // list itself, so a shortfall shows up in the caller's assert.
        for (var attempt = 0; attempt < 100 && viewModel.Calls.Count < count; attempt++)
        {
            await Task.Delay(10);
        }

        return viewModel.Calls;
    }

    private sealed class ShellTargetViewModel : TestViewModel, IShellViewModelBase
    {
        /// <summary>
        /// Reports creation as already done and has no creation step of its own.
        /// </summary>
        public bool ViewModelCreatedCalled => true;
        public void CallViewModelCreated() { }
    }

    /// <summary>
    /// The page type mapped to ShellTargetViewModel and registered on the two-part route.
    /// </summary>
    private sealed class ShellTargetPage : NorratecShellPage<ShellTargetViewModel>;

    /// <summary>
    /// Tells the subject of its view model when the shell creates its page, as a shell page does.
    /// </summary>
    private sealed class CreatingRoute(ShellViewModelCreatedSubject created, IShellViewModelBase viewModel) : RouteFactory
    {
        /// <summary>
        /// Publishes the route's view model to the shared subject before returning a plain page, so
        /// the service sees creations in the order the shell builds them.
        /// </summary>
        public override Element GetOrCreate()
        {
            created.OnNext(viewModel);
            return new ContentPage();
        }

        /// <summary>
        /// Ignores the service provider and behaves like the parameterless overload.
        /// </summary>
        public override Element GetOrCreate(IServiceProvider services) => GetOrCreate();
    }

    /// <summary>
    /// Hands out the queued pages in order.
    /// </summary>
    private sealed class QueuePageResolver(Queue<Page> pages) : IPageResolver
    {
        /// <summary>
        /// Ignores TViewModel and returns whichever page was queued next.
        /// </summary>
        public Page ResolvePage<TViewModel>() where TViewModel : class, IViewModelBase => pages.Dequeue();

        /// <summary>
        /// The other members are not reached through this resolver in these tests, and each throws
        /// NotSupportedException.
        /// </summary>
        public void RegisterShellPageMapping<TPage, TViewModel>() where TPage : Page where TViewModel : class, IShellViewModelBase
            => throw new NotSupportedException();

        public void RegisterPopupMapping<TPopup, TViewModel>() where TPopup : NorratecPopupPageBase where TViewModel : class, IViewModelBase
            => throw new NotSupportedException();

        public Type ResolveShellPageType<TViewModel>() where TViewModel : class, IShellViewModelBase => throw new NotSupportedException();

        public PopupFactoryWrapper GetPopupWrapper<TViewModel>() where TViewModel : class, IViewModelBase => throw new NotSupportedException();
    }
}

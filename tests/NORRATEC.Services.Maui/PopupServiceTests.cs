/*
 * Runs PopupService with a PageResolver over TestServiceContainer, a list-based popup stack, an
 * inline dispatcher, synchronous view model initialization and PopupSemaphoresProvider. Because
 * all of these run on the calling thread, a popup is on the stack as soon as ShowPopupAsync
 * returns its task. Tests close popups through the view model or the service, then check the
 * stack, the push and remove log, the results and the published navigation flow.
 */
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Models;
using MITAREL.Core.Subjects;
using MITAREL.Core.Utilities;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using NORRATEC.Services.Helpers;
using NORRATEC.Services.Maui;
using NORRATEC.Services.Maui.Helpers;

namespace Tests.NORRATEC.Services.Maui;

public class PopupServiceTests
{
    private readonly TestPopupNavigation _navigation = new();
    /// <summary>
    /// Holds each NavigationFlowChange published while popups are pushed and popped.
    /// </summary>
    private readonly List<NavigationFlowChange> _flow = new();
    private readonly TestServiceContainer _container = new();
    private readonly PopupService _popupService;

    public PopupServiceTests()
    {
        var logger = new TestLogger();
        var navigationFlowSubject = new NavigationFlowSubject();
        navigationFlowSubject.Subscribe(_flow.Add);
        var pageResolver = new PageResolver(_container);
        // TestViewModel opens TestPopup; OtherViewModel opens ParallelPopup, which allows several
        // instances.
        pageResolver.RegisterPopupMapping<TestPopup, TestViewModel>();
        pageResolver.RegisterPopupMapping<ParallelPopup, OtherViewModel>();
        _popupService = new PopupService(_navigation, new RecordingViewModelService(), new ImmediateDispatcher(), logger,
            new PopupSemaphoresProvider(logger, navigationFlowSubject, new AsyncHelper(logger)), pageResolver);
    }

    [Fact]
    public async Task A_popup_is_initialized_shown_and_closed_with_its_view_models_result()
    {
        var viewModel = new TestViewModel();
        _container.Add(() => new TestPopup(viewModel));

        // Not awaited, so the test can close the popup while the service waits for its result.
        var showing = _popupService.ShowPopupAsync<TestViewModel, string, string?>("p");
        Assert.IsType<TestPopup>(Assert.Single(_navigation.PopupStack));
        viewModel.ClosePopup!("done");

        Assert.Equal("done", await showing);
        Assert.Empty(_navigation.PopupStack);
        // Parameterless initialization first; the view model is cancelled, then disposed, once the popup is gone.
        Assert.Equal(["initialize", "initialize p", "cancel", "dispose"], viewModel.Calls);
        Assert.Equal(new NavigationFlowChange[] { new(typeof(TestPopup), NavigationFlow.Push), new(typeof(TestPopup), NavigationFlow.Pop) }, _flow);
    }

    [Fact]
    public async Task The_same_popup_with_the_same_parameter_is_not_shown_twice_at_a_time()
    {
        // Three view models serve four show calls: the refused call builds no popup, or the fourth
        // Dequeue would throw on an empty queue.
        var viewModels = new Queue<TestViewModel>([new(), new(), new()]);
        _container.Add(() => new TestPopup(viewModels.Dequeue()));

        var first = _popupService.ShowPopupAsync<TestViewModel, string, string?>("p");
        var refused = _popupService.ShowPopupAsync<TestViewModel, string, string?>("p");
        var other = _popupService.ShowPopupAsync<TestViewModel, string, string?>("q");

        // The duplicate completes at once with null. "q" is still shown, so the type and the
        // parameter together decide what counts as a duplicate.
        Assert.True(refused.IsCompleted);
        Assert.Null(await refused);
        // Index 0 is the bottom of the stack, the popup shown first with "p".
        Assert.Equal(2, _navigation.PopupStack.Count);

        ((TestViewModel)_navigation.PopupStack[0].BindingContext).ClosePopup!("first");
        Assert.Equal("first", await first);
        // Once closed, the same parameter can be shown again.
        var again = _popupService.ShowPopupAsync<TestViewModel, string, string?>("p");
        Assert.Equal(2, _navigation.PopupStack.Count);
        // Popups closed this way hand their callers the default result.
        await _popupService.CloseAllPopupsAsync(animate: false);
        Assert.Null(await again);
        Assert.Null(await other);
    }

    [Fact]
    public async Task A_popup_without_a_parameter_is_shown_once_at_a_time()
    {
        _container.Add(() => new TestPopup(new TestViewModel()));

        var first = _popupService.ShowPopupAsync<TestViewModel, string?>();
        var refused = _popupService.ShowPopupAsync<TestViewModel, string?>();

        Assert.Null(await refused);
        Assert.Single(_navigation.PopupStack);
        // Closes the popup by its view model type.
        await _popupService.ClosePopupAsync<TestViewModel>(animate: false);
        Assert.Null(await first);
        Assert.Empty(_navigation.PopupStack);
    }

    [Fact]
    public async Task A_popup_allowing_parallel_instances_is_shown_as_often_as_asked()
    {
        _container.Add(() => new ParallelPopup(new OtherViewModel()));

        var first = _popupService.ShowPopupAsync<OtherViewModel, string, string?>("p");
        var second = _popupService.ShowPopupAsync<OtherViewModel, string, string?>("p");

        // Both calls with "p" are shown, because the page type carries MultipleParallelInstances.
        Assert.Equal(2, _navigation.PopupStack.Count);
        await _popupService.CloseAllPopupsAsync(animate: false);
        Assert.Null(await first);
        Assert.Null(await second);
    }

    [Fact]
    public async Task Closing_all_popups_removes_the_top_one_first()
    {
        _container.Add(() => new TestPopup(new TestViewModel()));
        _container.Add(() => new ParallelPopup(new OtherViewModel()));
        var bottom = _popupService.ShowPopupAsync<TestViewModel, string?>();
        var top = _popupService.ShowPopupAsync<OtherViewModel, string?>();

        await _popupService.CloseAllPopupsAsync(animate: false);

        // Removal runs from the top of the stack down, the reverse of the push order.
        Assert.Equal(["push TestPopup", "push ParallelPopup", "remove ParallelPopup", "remove TestPopup"], _navigation.Log);
        Assert.Null(await bottom);
        Assert.Null(await top);
    }

    [Fact]
    public async Task Cancelling_the_token_while_a_popup_is_shown_cancels_its_result_and_closes_it()
    {
        _container.Add(() => new TestPopup(new TestViewModel()));
        using var cancellation = new CancellationTokenSource();

        // Awaiting BeginShowPopupAsync yields a delegate; invoking it gives the task of the
        // popup's result, tied to the token.
        var result = (await _popupService.BeginShowPopupAsync<TestViewModel, string?>(cancellation.Token)).Invoke();
        Assert.Single(_navigation.PopupStack);
        // The popup has been shown for a moment when the caller gives up.
        await Task.Delay(200);
        cancellation.Cancel();

        // ThrowsAny also accepts TaskCanceledException, which derives from
        // OperationCanceledException; cancelling also removes the popup.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => result.WaitAsync(TimeSpan.FromSeconds(5)));
        Assert.Empty(_navigation.PopupStack);
    }

    [MultipleParallelInstances]
    private sealed class ParallelPopup(OtherViewModel viewModel) : NorratecPopupPageBase<OtherViewModel, string?>(viewModel)
    {
        protected override void SetClosePopup() => ViewModel.ClosePopup = OnPopupViewModelClose;
    }
}

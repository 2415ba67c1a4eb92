/*
 * Checks the result handling of NorratecPopupPageBase. PageClosingTaskCompletionSource completes
 * on the first close request or a back press; PageClosedTaskCompletionSource completes when the
 * page disappears. A popup removed without a close yields the default result, and showing the page
 * again starts a new pair of results. Popup wires the view model's ClosePopup to the page's
 * handler and places itself in an app window.
 */
using Microsoft.Maui.Controls;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

namespace Tests.NORRATEC.Mvvm.Maui;

// Applications made here become Application.Current: one at a time with the other tests that set it.
[Collection(nameof(Application.Current))]
public class PopupPageTests
{
    /// <summary>
    /// Bounds every wait, so a result that never completes fails the test instead of hanging it.
    /// </summary>
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(5);

    /// <summary>
    /// The page sets IsPopupClosing and HasPopupAppeared; the navigation methods do nothing.
    /// </summary>
    private sealed class PopupViewModel : INorratecPopupViewModel<string>
    {
        public bool IsPopupClosing { get; set; }
        public bool HasPopupAppeared { get; set; }
        public Action<string> ClosePopup { get; set; } = null!;
        public Task OnNavigatedAsync() => Task.CompletedTask;
        public Task OnBackNavigatedAsync() => Task.CompletedTask;
        public void Cancel() { }
    }

    private sealed class Popup : NorratecPopupPageBase<PopupViewModel, string>
    {
        private readonly bool _closesOnBack;

        // As the popup stack shows it: in the window of an app (pages appear only there).
        public Popup(PopupViewModel viewModel, bool closesOnBack = true) : base(viewModel)
        {
            _closesOnBack = closesOnBack;
            Parent = new Window { Parent = new Application() };
        }

        protected override bool ShouldBeClosedOnBackButtonPressed => _closesOnBack;

        /// <summary>
        /// Without this wiring, ClosePopup keeps its null! value and calling it would throw
        /// NullReferenceException.
        /// </summary>
        protected override void SetClosePopup() => ViewModel.ClosePopup = OnPopupViewModelClose;
    }

    [Fact]
    public async Task The_view_models_first_close_is_the_result()
    {
        var viewModel = new PopupViewModel();
        var popup = new Popup(viewModel);
        popup.SendAppearing();

        viewModel.ClosePopup("first");
        // Only the first close counts; the second is ignored.
        viewModel.ClosePopup("second");

        Assert.Equal("first", await popup.PageClosingTaskCompletionSource.Task.WaitAsync(Timeout));
        Assert.True(viewModel.IsPopupClosing);
        // The closed result waits for the page to disappear.
        Assert.False(popup.PageClosedTaskCompletionSource.Task.IsCompleted);

        popup.SendDisappearing();
        Assert.Equal("first", await popup.PageClosedTaskCompletionSource.Task.WaitAsync(Timeout));
    }

    [Fact]
    public async Task A_popup_the_app_removes_unclosed_hands_its_waiting_caller_the_default_result()
    {
        var popup = new Popup(new PopupViewModel());
        popup.SendAppearing();

        // The page disappears with no close, so both results complete with the default value, null
        // for string.
        popup.SendDisappearing();

        Assert.Null(await popup.PageClosingTaskCompletionSource.Task.WaitAsync(Timeout));
        Assert.Null(await popup.PageClosedTaskCompletionSource.Task.WaitAsync(Timeout));
    }

    [Fact]
    public async Task Back_button_closes_with_no_result_only_where_allowed()
    {
        var closing = new Popup(new PopupViewModel());
        // The press is reported as handled in both cases; only ShouldBeClosedOnBackButtonPressed
        // decides whether the closing result completes.
        Assert.True(closing.SendBackButtonPressed());
        Assert.Null(await closing.PageClosingTaskCompletionSource.Task.WaitAsync(Timeout));

        var staying = new Popup(new PopupViewModel(), closesOnBack: false);
        Assert.True(staying.SendBackButtonPressed());
        Assert.False(staying.PageClosingTaskCompletionSource.Task.IsCompleted);
    }

    [Fact]
    public async Task A_reused_popup_gets_new_results_each_time_it_is_shown()
    {
        var viewModel = new PopupViewModel();
        var popup = new Popup(viewModel);
        popup.SendAppearing();
        viewModel.ClosePopup("first");
        popup.SendDisappearing();

        // Appearing again clears IsPopupClosing and replaces the completed closing result, so
        // "second" can become the new one.
        popup.SendAppearing();
        Assert.False(viewModel.IsPopupClosing);
        Assert.False(popup.PageClosingTaskCompletionSource.Task.IsCompleted);
        viewModel.ClosePopup("second");
        Assert.Equal("second", await popup.PageClosingTaskCompletionSource.Task.WaitAsync(Timeout));
    }
}

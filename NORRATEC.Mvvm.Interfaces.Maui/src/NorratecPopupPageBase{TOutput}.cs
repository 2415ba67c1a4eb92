using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

/// <summary>
/// A popup that closes with a result: the closing source gets it when the view model closes the
/// popup, the closed source once the popup has left the screen.
/// </summary>
public abstract class NorratecPopupPageBase<TOutput> : NorratecPopupPageBase, INorratecPopupPage<TOutput>
{
    /// <inheritdoc />
    public TaskCompletionSource<TOutput> PageClosingTaskCompletionSource { get; private set; } = NewResultSource();

    /// <inheritdoc />
    public TaskCompletionSource<TOutput> PageClosedTaskCompletionSource { get; private set; } = NewResultSource();

    /// <inheritdoc />
    public override void SetDefaultClosingResult()
    {
        PageClosingTaskCompletionSource.TrySetResult(default!);
    }

    /// <inheritdoc />
    public override void SetDefaultClosedResult()
    {
        PageClosedTaskCompletionSource.TrySetResult(default!);
    }

    protected override void OnAppearing()
    {
        // A reused popup is shown again: each showing gets its own results.
        if (PageClosingTaskCompletionSource.Task.IsCompleted)
        {
            PageClosingTaskCompletionSource = NewResultSource();
        }

        if (PageClosedTaskCompletionSource.Task.IsCompleted)
        {
            PageClosedTaskCompletionSource = NewResultSource();
        }

        base.OnAppearing();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        // The popup is gone: a caller still waiting for its closing result (the app removed it, e.g.
        // with CloseAllPopupsAsync) gets the default one, and the closed result is the closing one.
        SetDefaultClosingResult();
        var closingTask = PageClosingTaskCompletionSource.Task;
        PageClosedTaskCompletionSource.TrySetResult(closingTask.IsCompletedSuccessfully ? closingTask.Result : default!);
    }

    private static TaskCompletionSource<TOutput> NewResultSource() => new(TaskCreationOptions.RunContinuationsAsynchronously);
}

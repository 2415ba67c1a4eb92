// Stand-in for Mopups: keeps the stack of shown popup pages and runs their show and hide sequence.
using Mopups.Events;
using Mopups.Interfaces;
using Mopups.Pages;

namespace Mopups.Services;

/// <summary>
/// A pushed page gets the app's window as parent, so the window and resources are found through
/// it, and receives Appearing; a removed page receives Disappearing and loses that parent again.
/// </summary>
internal sealed class PopupNavigation : IPopupNavigation
{
    private readonly List<PopupPage> _popupStack = new();
    private readonly Dictionary<PopupPage, Task> _removals = new();

    public event EventHandler<PopupNavigationEventArgs>? Pushed;

    public event EventHandler<PopupNavigationEventArgs>? Popped;

    public IReadOnlyList<PopupPage> PopupStack => _popupStack.ToArray();

    /// <summary>Shown on the main thread, whichever thread asks.</summary>
    public Task PushAsync(PopupPage page, bool animate = true)
        => MainThread.IsMainThread ? PushPageAsync(page, animate) : MainThread.InvokeOnMainThreadAsync(() => PushPageAsync(page, animate));

    private async Task PushPageAsync(PopupPage page, bool animate)
    {
        if (_popupStack.Contains(page))
        {
            throw new InvalidOperationException($"{page.GetType().Name} is already shown.");
        }

        _popupStack.Add(page);
        if (page.Parent is null)
        {
            page.Parent = GetHostElement();
        }

        page.SendAppearing();
        await page.AppearAsync(animate);

        Pushed?.Invoke(this, new PopupNavigationEventArgs(page, animate));
    }

    public Task PopAsync(bool animate = true)
    {
        if (_popupStack.Count == 0)
        {
            throw new InvalidOperationException("No popup page is shown.");
        }

        return RemovePageAsync(_popupStack[^1], animate);
    }

    public async Task PopAllAsync(bool animate = true)
    {
        foreach (var page in Enumerable.Reverse(_popupStack.ToArray()))
        {
            await RemovePageAsync(page, animate);
        }
    }

    /// <summary>
    /// Removed on the main thread, whichever thread asks. A page already being removed is not
    /// removed twice: the second caller waits for the first.
    /// </summary>
    public Task RemovePageAsync(PopupPage page, bool animate = true)
        => MainThread.IsMainThread ? RemovePageHereAsync(page, animate) : MainThread.InvokeOnMainThreadAsync(() => RemovePageHereAsync(page, animate));

    private Task RemovePageHereAsync(PopupPage page, bool animate)
    {
        if (_removals.TryGetValue(page, out var removal))
        {
            return removal;
        }

        if (!_popupStack.Contains(page))
        {
            throw new InvalidOperationException($"{page.GetType().Name} is not shown.");
        }

        removal = RemoveAsync(page, animate);
        if (!removal.IsCompleted)
        {
            _removals[page] = removal;
        }

        return removal;
    }

    public async Task<bool> HandleBackButtonAsync()
    {
        if (_popupStack.Count == 0)
        {
            return false;
        }

        var page = _popupStack[^1];
        if (!page.SendBackButtonPressed())
        {
            await RemovePageAsync(page);
        }

        return true;
    }

    private async Task RemoveAsync(PopupPage page, bool animate)
    {
        try
        {
            await page.DisappearAsync(animate);

            _popupStack.Remove(page);
            page.SendDisappearing();
            page.DisposeAnimation();
            if (page.Parent == GetHostElement())
            {
                page.Parent = null;
            }
        }
        finally
        {
            _removals.Remove(page);
        }

        Popped?.Invoke(this, new PopupNavigationEventArgs(page, animate));
    }

    private static Element? GetHostElement() => Application.Current?.Windows.FirstOrDefault();
}

// Stand-in for Mopups: the stack of popup pages shown above the app.
using Mopups.Events;
using Mopups.Pages;

namespace Mopups.Interfaces;

public interface IPopupNavigation
{
    /// <summary>
    /// Raised after a popup page has been shown.
    /// </summary>
    event EventHandler<PopupNavigationEventArgs>? Pushed;

    /// <summary>
    /// Raised after a popup page has been removed.
    /// </summary>
    event EventHandler<PopupNavigationEventArgs>? Popped;

    /// <summary>
    /// The shown popup pages, the first pushed first; the last is the top one. A snapshot.
    /// </summary>
    IReadOnlyList<PopupPage> PopupStack { get; }

    Task PushAsync(PopupPage page, bool animate = true);

    /// <summary>
    /// Removes the top popup page.
    /// </summary>
    Task PopAsync(bool animate = true);

    /// <summary>
    /// Removes every popup page, the top one first.
    /// </summary>
    Task PopAllAsync(bool animate = true);

    Task RemovePageAsync(PopupPage page, bool animate = true);

    /// <summary>
    /// The phone's back button while popups are shown: the top page gets it first, and is removed
    /// when its OnBackButtonPressed does not handle it. False when no popup is shown, so the back
    /// goes to the app's pages.
    /// </summary>
    Task<bool> HandleBackButtonAsync();
}

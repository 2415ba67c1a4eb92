// Stand-in for Mopups: tells which popup page was pushed or popped.
using Mopups.Pages;

namespace Mopups.Events;

public class PopupNavigationEventArgs : EventArgs
{
    public PopupNavigationEventArgs(PopupPage page, bool isAnimated)
    {
        Page = page;
        IsAnimated = isAnimated;
    }

    public PopupPage Page { get; }

    public bool IsAnimated { get; }
}

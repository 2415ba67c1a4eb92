// Stand-in for Mopups: what a popup animation does around showing and hiding a popup page.
using Mopups.Pages;

namespace Mopups.Animations.Base;

/// <summary>
/// Preparing runs before the page is shown and Disposing after it is gone; Appearing and
/// Disappearing animate the page's content in and out.
/// </summary>
public interface IPopupAnimation
{
    void Preparing(View content, PopupPage page);

    void Disposing(View content, PopupPage page);

    Task Appearing(View content, PopupPage page);

    Task Disappearing(View content, PopupPage page);
}

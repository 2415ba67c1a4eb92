using Mopups.Animations;
using Mopups.Pages;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

namespace NORRATEC.Mvvm.Maui.Implementations;

/// <summary>
/// Move animation that remembers the popup's background colour before it fades, so a swipe can
/// fade it by hand, and that brings an already shown popup back from where a swipe left it.
/// </summary>
public class CustomMoveAnimation : MoveAnimation
{
    public Color OriginalPopupBackgroundColor { get; private set; } = Colors.Transparent;

    public override void Preparing(View content, PopupPage page)
    {
        OriginalPopupBackgroundColor = page.BackgroundColor ?? Colors.Transparent;

        base.Preparing(content, page);
    }

    public override Task Appearing(View content, PopupPage page)
    {
        if (page is not NorratecPopupPageBase { HasAppeared: true })
        {
            return base.Appearing(content, page);
        }

        // A swipe that did not go far enough: slide back to rest and restore the background.
        page.BackgroundColor = OriginalPopupBackgroundColor;

        return content.TranslateToAsync(0, 0, DurationIn, EasingIn);
    }
}

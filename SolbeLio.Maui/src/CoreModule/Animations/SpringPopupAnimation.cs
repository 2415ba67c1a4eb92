/*
 * Animates a Mopups popup. Before it shows, the page is made transparent and the content is moved
 * 400 units down. On appearing, the page fades in over 200 ms while the content springs back to 0
 * over 300 ms. On disappearing, both are reversed in 200 ms.
 */
using Mopups.Animations.Base;
using Mopups.Pages;

namespace SolbeLio.Maui.CoreModule.Animations;

public class SpringPopupAnimation : IPopupAnimation
{
    private const uint ShortDuration = 200;
    private const double YOffset = 400;

    public void Preparing(View content, PopupPage page)
    {
        page.Opacity = 0;
        content.TranslationY = YOffset;
    }

    public void Disposing(View content, PopupPage page)
    {
    }

    public Task Appearing(View content, PopupPage page)
    {
        Task[] tasks =
        [
            page.FadeTo(1, ShortDuration, Easing.SinInOut),
            content.TranslateTo(0, 0, 300, Easing.SpringOut),
        ];
        // The returned task completes only when both the fade and the slide have ended.
        return Task.WhenAll(tasks);
    }

    public Task Disappearing(View content, PopupPage page)
    {
        Task[] tasks =
        [
            page.FadeTo(0, ShortDuration, Easing.SinInOut),
            content.TranslateTo(0, YOffset, ShortDuration, Easing.CubicIn),
        ];
        return Task.WhenAll(tasks);
    }
}

/*
 * Animation helpers that return awaitable tasks, plus a size lookup for Mopups popup pages. Each
 * animation helper passes Animate a transform from progress t to a value and a setter, ticking
 * every 16 ms. It then completes a TaskCompletionSource from Animate's finished callback, so the
 * task's result is the flag that callback receives.
 */
using Mopups.Pages;
using System;

namespace NORRATEC.Mvvm.Maui.Extensions;
public static class ViewExtensions
{
    /// <summary>
    /// Interpolates each RGBA channel linearly; for example t = 0.5 from (1, 0, 0, 1) to (0, 0, 1,
    /// 1) gives (0.5, 0, 0.5, 1). The element is not changed here, and only callback receives each
    /// color.
    /// </summary>
    public static Task<bool> ColorToAsync(this VisualElement self, string name, Color fromColor, Color toColor, Action<Color> callback, uint length = 250U, Easing? easing = null) => ColorAnimationAsync(self, name, t => Color.FromRgba(fromColor.Red + t * (toColor.Red - fromColor.Red), fromColor.Green + t * (toColor.Green - fromColor.Green), fromColor.Blue + t * (toColor.Blue - fromColor.Blue), fromColor.Alpha + t * (toColor.Alpha - fromColor.Alpha)), callback, length, easing);

    public static Task<bool> MarginToAsync(this View self, string name, Thickness toMargin, uint length = 250U, Easing? easing = null)
    {
        easing ??= Easing.Linear;
        // Reads self.Margin on every tick, so the start point moves as the setter writes it:
        // animating Left from 0 to 100, t = 0.1 gives 10, then t = 0.2 gives 10 + 0.2 × 90 = 28,
        // and t = 1 still lands exactly on the target.
        Func<double, Thickness> transform = t => new Thickness(self.Margin.Left + t * (toMargin.Left - self.Margin.Left), self.Margin.Top + t * (toMargin.Top - self.Margin.Top), self.Margin.Right + t * (toMargin.Right - self.Margin.Right), self.Margin.Bottom + t * (toMargin.Bottom - self.Margin.Bottom));
        Action<Thickness> action = h => self.Margin = h;
        var taskCompletionSource = new TaskCompletionSource<bool>();
        self.Animate(name, transform, action, rate: 16U, length: length, easing: easing, finished: (_, c) => taskCompletionSource.SetResult(c));
        return taskCompletionSource.Task;
    }

    private static Task<bool> ColorAnimationAsync(VisualElement element, string name, Func<double, Color> transform, Action<Color> callback, uint length, Easing? easing)
    {
        easing ??= Easing.Linear;
        var taskCompletionSource = new TaskCompletionSource<bool>();
        element.Animate(name, transform, callback, rate: 16U, length: length, easing: easing, finished: (_, c) => taskCompletionSource.SetResult(c));
        return taskCompletionSource.Task;
    }

    /// <summary>
    /// Picks a size for the move direction: the page's height or width when the content is centered
    /// on that axis, otherwise the content's own size, with the keyboard offset added only
    /// vertically. For example, height 300 with KeyboardOffset 40 gives 340. Any other position
    /// throws.
    /// </summary>
    public static double GetContentSize(this View content, PopupPage page, Mopups.Enums.MoveAnimationOptions position) => position switch
    {
        Mopups.Enums.MoveAnimationOptions.Top => content.VerticalOptions.Alignment == LayoutAlignment.Center ? page.Height : content.Height + page.KeyboardOffset,
        Mopups.Enums.MoveAnimationOptions.Bottom => content.VerticalOptions.Alignment == LayoutAlignment.Center ? page.Height : content.Height + page.KeyboardOffset,
        Mopups.Enums.MoveAnimationOptions.Left => content.HorizontalOptions.Alignment == LayoutAlignment.Center ? page.Width : content.Width,
        Mopups.Enums.MoveAnimationOptions.Right => content.HorizontalOptions.Alignment == LayoutAlignment.Center ? page.Width : content.Width,
        _ => throw new ArgumentOutOfRangeException(nameof(position), $"{position} is not supported.")
    };
}

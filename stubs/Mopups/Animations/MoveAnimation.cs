// Stand-in for Mopups: slides a popup's content in from one screen edge and out to another.
using Mopups.Animations.Base;
using Mopups.Enums;
using Mopups.Pages;

namespace Mopups.Animations;

/// <summary>
/// The content starts one page size beyond the PositionIn edge and slides to where it rests; on
/// leaving it slides one page size beyond the PositionOut edge. With HasBackgroundAnimation the
/// page's background fades in from transparent and back out with it.
/// </summary>
public class MoveAnimation : BaseAnimation
{
    private const string BackgroundAnimationName = "MopupsBackgroundAnimation";

    private double _restTranslationX;
    private double _restTranslationY;
    private Color? _backgroundColor;

    public MoveAnimationOptions PositionIn { get; set; } = MoveAnimationOptions.Bottom;

    public MoveAnimationOptions PositionOut { get; set; } = MoveAnimationOptions.Bottom;

    public bool HasBackgroundAnimation { get; set; } = true;

    public override void Preparing(View content, PopupPage page)
    {
        _restTranslationX = content.TranslationX;
        _restTranslationY = content.TranslationY;

        if (HasBackgroundAnimation)
        {
            _backgroundColor = page.BackgroundColor;
            page.BackgroundColor = _backgroundColor?.WithAlpha(0);
        }
    }

    public override void Disposing(View content, PopupPage page)
    {
        content.TranslationX = _restTranslationX;
        content.TranslationY = _restTranslationY;

        if (HasBackgroundAnimation)
        {
            page.BackgroundColor = _backgroundColor;
        }
    }

    public override Task Appearing(View content, PopupPage page)
    {
        var (offsetX, offsetY) = GetOffset(PositionIn, page);
        content.TranslationX = _restTranslationX + offsetX;
        content.TranslationY = _restTranslationY + offsetY;

        return Task.WhenAll(
            content.TranslateToAsync(_restTranslationX, _restTranslationY, DurationIn, EasingIn),
            FadeBackgroundAsync(page, 0, 1, DurationIn, EasingIn));
    }

    public override Task Disappearing(View content, PopupPage page)
    {
        var (offsetX, offsetY) = GetOffset(PositionOut, page);

        return Task.WhenAll(
            content.TranslateToAsync(_restTranslationX + offsetX, _restTranslationY + offsetY, DurationOut, EasingOut),
            FadeBackgroundAsync(page, 1, 0, DurationOut, EasingOut));
    }

    /// <summary>
    /// The offset here is a whole page width or height. Mopups instead moves the content by half
    /// the sum of the content's size and the page's size, which just clears the screen edge from a
    /// centred rest.
    /// </summary>
    private static (double X, double Y) GetOffset(MoveAnimationOptions position, PopupPage page) => position switch
    {
        MoveAnimationOptions.Left => (-page.Width, 0),
        MoveAnimationOptions.Right => (page.Width, 0),
        MoveAnimationOptions.Top => (0, -page.Height),
        MoveAnimationOptions.Bottom => (0, page.Height),
        _ => throw new ArgumentOutOfRangeException(nameof(position), $"{position} is not supported.")
    };

    private Task FadeBackgroundAsync(PopupPage page, double from, double to, uint length, Easing easing)
    {
        if (!HasBackgroundAnimation || _backgroundColor is null)
        {
            return Task.CompletedTask;
        }

        var color = _backgroundColor;
        var completion = new TaskCompletionSource();
        new Animation(share => page.BackgroundColor = color.WithAlpha((float)(color.Alpha * share)), from, to)
            .Commit(page, BackgroundAnimationName, 16, length, easing, (_, _) => completion.TrySetResult());

        return completion.Task;
    }
}

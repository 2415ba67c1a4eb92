// Stand-in for Mopups: durations and easings shared by the popup animations.
using Mopups.Pages;

namespace Mopups.Animations.Base;

/// <summary>
/// DurationIn and EasingIn shape the appearing animation, DurationOut and EasingOut the
/// disappearing one. Durations are in milliseconds.
/// </summary>
public abstract class BaseAnimation : IPopupAnimation
{
    public uint DurationIn { get; set; } = 200;

    public uint DurationOut { get; set; } = 200;

    public Easing EasingIn { get; set; } = Easing.Linear;

    public Easing EasingOut { get; set; } = Easing.Linear;

    public abstract void Preparing(View content, PopupPage page);

    public abstract void Disposing(View content, PopupPage page);

    public abstract Task Appearing(View content, PopupPage page);

    public abstract Task Disappearing(View content, PopupPage page);
}

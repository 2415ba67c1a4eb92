// Stand-in for CommunityToolkit.Maui.Core: an animation run that can be awaited.
namespace CommunityToolkit.Maui.Core.Extensions;

public static class AnimationExtensions
{
    /// <summary>
    /// Commits the animation on owner and completes when it has finished: true when it was
    /// cancelled (aborted or replaced by another of the same name), false when it ran to its end.
    /// </summary>
    public static Task<bool> CommitAsync(this Animation animation, IAnimatable owner, string name, uint rate = 16, uint length = 250, Easing? easing = null)
    {
        var completion = new TaskCompletionSource<bool>();
        animation.Commit(owner, name, rate, length, easing, (_, cancelled) => completion.TrySetResult(cancelled));
        return completion.Task;
    }
}

namespace NORRATEC.Mvvm.Maui.Extensions;

/// <summary>
/// Runs a MAUI <see cref="Animation"/> as a task that completes when the animation has finished.
/// </summary>
public static class AnimationExtensions
{
    /// <summary>
    /// Commits the animation on <paramref name="owner"/> and completes once it has ended: true when it
    /// was cancelled (by another animation of the same name, or by aborting it), false when it ran to
    /// its end. <paramref name="finished"/> runs first, with the final value and the same flag.
    /// </summary>
    public static Task<bool> CommitAsync(
        this Animation animation,
        IAnimatable owner,
        string name = null,
        uint rate = 16,
        uint length = 250,
        Easing easing = null,
        Action<double, bool> finished = null,
        Func<bool> repeat = null)
    {
        var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        animation.Commit(
            owner,
            name ?? Guid.NewGuid().ToString(),
            rate,
            length,
            easing,
            (value, cancelled) =>
            {
                try
                {
                    finished?.Invoke(value, cancelled);
                }
                finally
                {
                    completion.TrySetResult(cancelled);
                }
            },
            repeat);

        return completion.Task;
    }
}

namespace MITAREL.Agnostics.Extensions;

public static class TaskExtensions
{
    /// <summary>
    /// True once the task ran to completion, failed or was cancelled.
    /// </summary>
    public static bool IsFinished(this Task task) => task.IsCompleted;
}

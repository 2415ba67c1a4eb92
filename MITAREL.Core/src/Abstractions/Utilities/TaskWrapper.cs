using System.Runtime.CompilerServices;

namespace MITAREL.Core.Abstractions.Utilities;

/// <summary>
/// The handle of a job that was started and forgotten: the caller may ignore it or await it.
/// </summary>
public readonly struct TaskWrapper
{
    public TaskWrapper(Task task)
    {
        Task = task;
    }

    public Task Task { get; }

    public TaskAwaiter GetAwaiter() => (Task ?? Task.CompletedTask).GetAwaiter();

    public static implicit operator Task(TaskWrapper wrapper) => wrapper.Task ?? Task.CompletedTask;
}

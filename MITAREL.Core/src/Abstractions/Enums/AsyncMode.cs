namespace MITAREL.Core.Abstractions.Enums;

/// <summary>
/// How a fire-and-forget job runs. Callers name the same few ways in several words, so the
/// synonyms share one value: Default starts on the calling thread (views touched from the main
/// thread stay on it) and is not awaited, NewThread runs on the thread pool, MainThread runs on
/// the main (UI) context, Synchronous starts on the calling thread and CapturedContext continues
/// on the caller's context.
/// </summary>
public enum AsyncMode
{
    Default = 0,
    None = Default,
    Automatic = Default,
    FireAndForget = Default,
    ShortRunning = Default,
    Operational = Default,
    ExecuteAsync = Default,
    HandleExceptions = Default,
    ExceptionLogging = Default,
    Safe = Default,
    OnlyOneActionAllowed = Default,
    ConfigureAwaitFalse = Default,
    NoContext = Default,
    NoContextNoAwait = Default,
    Raw = Default,

    NewThread = 4,
    ThreadPool = NewThread,
    Background = NewThread,
    NewTask = NewThread,
    Parallel = NewThread,
    AwaitedOnNewThread = NewThread,
    SkipMarshalling = NewThread,
    NoSynchronizationContext = NewThread,

    MainThread = 1,
    ApplicationDispatcher = MainThread,
    UiConstrained = MainThread,
    ByScreenRefreshOperations = MainThread,
    Primary = MainThread,

    Synchronous = 2,
    AwaitInCurrentThread = Synchronous,
    AwaitedOnCurrentThread = Synchronous,

    CapturedContext = 3,
    ContinueOnCapturedContext = CapturedContext,
    ConfigureAwaitTrue = CapturedContext,
    ReturnToCallingContext = CapturedContext,
}

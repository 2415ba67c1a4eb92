namespace NORRATEC.Mvvm.Interfaces.Enums
{
    /// <summary>
    /// Unknown is zero, so a default value means the state was never set.
    /// </summary>
    public enum ApplicationLifecycle
    {
        Unknown,
        Started,
        Resumed,
        Sleep,

        // Other names the callers use for the same states.
        None = Unknown,
        OnResume = Resumed,
        Active = Resumed,
        Paused = Sleep
    }
}

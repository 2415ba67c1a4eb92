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
        Sleep
    }
}

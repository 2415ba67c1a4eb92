namespace MITAREL.Agnostics.Extensions;

public static class ObjectExtensions
{
    /// <summary>
    /// Runs the action on the object when there is one; nothing happens for null.
    /// </summary>
    public static void TryExecuteAction<T>(this T? obj, Action<T> action)
        where T : class
    {
        if (obj is not null)
        {
            action(obj);
        }
    }
}

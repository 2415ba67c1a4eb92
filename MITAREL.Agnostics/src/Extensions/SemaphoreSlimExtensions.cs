namespace MITAREL.Agnostics.Extensions;

public static class SemaphoreSlimExtensions
{
    /// <summary>
    /// Releases the semaphore; a release beyond its maximum count (nothing was taken) is ignored.
    /// </summary>
    public static void SafeRelease(this SemaphoreSlim semaphore)
    {
        try
        {
            semaphore.Release();
        }
        catch (SemaphoreFullException)
        {
            // Nothing was taken, so there is nothing to release.
        }
    }
}

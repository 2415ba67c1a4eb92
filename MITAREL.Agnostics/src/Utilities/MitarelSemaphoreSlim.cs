namespace MITAREL.Agnostics.Utilities;

/// <summary>
/// A SemaphoreSlim; release it with SafeRelease (MITAREL.Agnostics.Extensions), which tolerates a
/// release when nothing was taken.
/// </summary>
public class MitarelSemaphoreSlim : SemaphoreSlim
{
    public MitarelSemaphoreSlim(int initialCount, int maxCount) : base(initialCount, maxCount)
    {
    }
}

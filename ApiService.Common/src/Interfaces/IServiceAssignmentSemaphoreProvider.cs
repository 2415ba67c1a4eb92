/*
 * Supplies a SemaphoreSlim for a given string key.
 */
using System.Threading;

namespace ApiService.Common.Interfaces
{
    public interface IServiceAssignmentSemaphoreProvider
    {
        SemaphoreSlim GetSemaphore(string key);
    }
}

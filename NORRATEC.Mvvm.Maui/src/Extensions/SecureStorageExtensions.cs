/*
 * Reads secure storage synchronously by running GetAsync on the thread pool and blocking until the
 * value arrives.
 */
using Microsoft.Maui.Storage;

namespace NORRATEC.Mvvm.Maui.Extensions
{
    public static class SecureStorageExtensions
    {
        public static string Get(this ISecureStorage secureStorage, string key)
            => Task.Run(async () => await secureStorage.GetAsync(key)).GetAwaiter().GetResult();
    }
}

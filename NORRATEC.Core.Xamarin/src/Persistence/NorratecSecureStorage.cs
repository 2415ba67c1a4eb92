/*
 * Implements SecureStorageBase by forwarding each call unchanged to the static Xamarin.Essentials
 * SecureStorage, so code written against the abstraction reads and writes the device's secure
 * store. Remove returns the library's own result.
 */
using NORRATEC.Core.Auth;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace NORRATEC.Core.Xamarin.Persistence
{
    public class NorratecSecureStorage:SecureStorageBase
    {
        public override async Task<string> GetAsync(string key)
        {
            return await SecureStorage.GetAsync(key);
        }

        public override async Task SetAsync(string key, string value)
        {
            await SecureStorage.SetAsync(key, value);
        }

        public override bool Remove(string key)
        {
            return SecureStorage.Remove(key);
        }

        public override void RemoveAll()
        {
            SecureStorage.RemoveAll();
        } 
    }
}

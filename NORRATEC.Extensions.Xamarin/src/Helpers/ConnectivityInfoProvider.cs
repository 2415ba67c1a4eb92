/*
 * Reports the current connectivity from Xamarin.Essentials as a map with two entries: the network
 * access state and the name of one connection profile.
 */
namespace NORRATEC.Extensions.Xamarin.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NORRATEC.Interfaces;
    using global::Xamarin.Essentials;

    public sealed class ConnectivityInfoProvider : IConnectivityInfoProvider
    {
        /// <summary>
        /// Built once for the type by mapping each defined ConnectionProfile value to its enum
        /// name, so lookups don't format names on every call.
        /// </summary>
        private static Dictionary<ConnectionProfile, string> ConnectionProfiles { get; } = Enum.GetValues(typeof(ConnectionProfile))
            .Cast<ConnectionProfile>()
            .ToDictionary(x => x, x => Enum.GetName(typeof(ConnectionProfile), x));

        public IDictionary<string, string> GetInfo()
        {
            return new Dictionary<string, string>
            {
                {"ConnectionType", Connectivity.NetworkAccess.ToString()},
                {"ConnectionProfile", GetConnectionProfile()}
            };
        }

        private static string GetConnectionProfile()
        {
            // When several profiles are active, the one with the highest enum value wins; a null
            // or empty profile collection gives "Unknown".
            return Connectivity.ConnectionProfiles != null && Connectivity.ConnectionProfiles.Any()
                ? ConnectionProfiles[Connectivity.ConnectionProfiles.Max()]
                : "Unknown";
        }
    }
}

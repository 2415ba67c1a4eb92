/*
 * Maps a Xamarin.Essentials NetworkAccess value onto the NorratecNetworkAccess member of the same
 * name, one case per value.
 */
namespace NORRATEC.Extensions.Xamarin
{
    using System;
    using NORRATEC.Extensions.Enums;
    using global::Xamarin.Essentials;

    public static class NetworkAccessExtensions
    {
        public static NorratecNetworkAccess ToNorratecNetworkAccess(this NetworkAccess networkAccess)
        {
            switch (networkAccess)
            {
                case NetworkAccess.None:
                    return NorratecNetworkAccess.None;

                case NetworkAccess.Local:
                    return NorratecNetworkAccess.Local;

                case NetworkAccess.ConstrainedInternet:
                    return NorratecNetworkAccess.ConstrainedInternet;

                case NetworkAccess.Internet:
                    return NorratecNetworkAccess.Internet;

                case NetworkAccess.Unknown:
                    return NorratecNetworkAccess.Unknown;

                // A value outside the five listed members, for example an integer cast to
                // NetworkAccess, throws here instead of falling back to Unknown.
                default:
                    throw new ArgumentOutOfRangeException(nameof(networkAccess), $"{networkAccess} is not supported.");
            }
        }
    }
}

using System;
using System.Threading;
using System.Threading.Tasks;

namespace NORRATEC.Interfaces;

/// <summary>
/// The platform's app store, for the store of the given country.
/// </summary>
public interface IPlatformStoreService
{
    Task<Version> GetLatestStoreVersionAsync(string storeCountryIso2Code, CancellationToken cancellationToken);

    Task OpenStoreAsync(string storeCountryIso2Code);
}

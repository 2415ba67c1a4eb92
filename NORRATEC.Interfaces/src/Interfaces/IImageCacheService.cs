using System;
using System.Threading.Tasks;
using NORRATEC.Interfaces.Models;
using MITAREL.PersistentStorage.Abstractions;

namespace NORRATEC.Interfaces;

/// <summary>
/// Images by address, kept on the device; a cached copy is handed out at once and refreshed in
/// the background once expired.
/// </summary>
public interface IImageCacheService
{
    IObservable<UrlImageModel> WhenCachedImageChangedObservable { get; }

    Task<IMitarelCachedFile> GetImageAsync(Uri imageUrl);
}

/*
 * Serves images by URL from two cache tiers: an in-memory ImagesMemoryCache keyed by the URL
 * string, backed by the persistent ICacheService. GetImageAsync returns a fresh cached entry
 * straight away. A missing or expired entry goes through EnsureImageCacheAsync, which holds that
 * URL's semaphore, checks again, and downloads when nothing is cached. Otherwise it returns the
 * expired file at once while a fire-and-forget refresh downloads it again. Downloads are written
 * to persistent storage and merged into the existing memory entry, and subscribers of
 * WhenCachedImageChangedObservable then receive the URL with the new file.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using System;
using System.Threading;
using System.Threading.Tasks;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Subjects;
using MITAREL.Core.Extensions;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;

namespace NORRATEC.Services
{
	public class ImageCacheService : IImageCacheService, IClearCache
	{
		private readonly ICacheService _cacheService;
		private readonly IStreamRequestHandler _streamRequestHandler;
		private readonly UrlSemaphoreProvider _urlSemaphoreProvider;
		private readonly IAsyncHelper _asyncHelper;
		private readonly ImagesMemoryCache _imagesMemoryCache;
		private readonly MitarelSubject<UrlImageModel> _cachedImageUpdatedSubject;

		public ImageCacheService(
			ICacheService cacheService,
			IStreamRequestHandler streamRequestHandler,
			UrlSemaphoreProvider urlSemaphoreProvider,
			IAsyncHelper asyncHelper,
			ImagesMemoryCache imagesMemoryCache)
		{
			_cacheService = cacheService;
			_streamRequestHandler = streamRequestHandler;
			_urlSemaphoreProvider = urlSemaphoreProvider;
			_asyncHelper = asyncHelper;
			_imagesMemoryCache = imagesMemoryCache;
			_cachedImageUpdatedSubject = new MitarelSubject<UrlImageModel>();
			ClearCacheReason = ClearCacheReason.ExpiredFile;
		}

		public ClearCacheReason ClearCacheReason { get; }

		public IObservable<UrlImageModel> WhenCachedImageChangedObservable => _cachedImageUpdatedSubject;

		public async Task<IMitarelCachedFile> GetImageAsync(Uri imageUrl)
		{
			var cachedImage = GetCachedImage(imageUrl);

			return cachedImage is null || cachedImage.IsExpired
				? await EnsureImageCacheAsync(imageUrl)
				: cachedImage;
		}

		public void ClearCache()
		{
			// Only expired files in persistent storage are removed. Entries already in memory
			// stay.
			_cacheService.DeleteExpiredFiles();
		}

		private IMitarelCachedFile GetCachedImage(Uri imageUrl)
		{
			// On a memory miss the persistent entry is loaded and stored in memory. A null from
			// storage is not stored, so the next call asks storage again.
			if (!_imagesMemoryCache.TryGetValue(imageUrl.ToString(), out var cachedFile))
			{
				cachedFile = _cacheService.GetCachedFile(imageUrl);
				AddOrUpdateToMemoryCache(imageUrl, cachedFile);
			}

			return cachedFile;
		}

		private async Task<IMitarelCachedFile> EnsureImageCacheAsync(Uri imageUrl)
		{
			var semaphore = _urlSemaphoreProvider.GetSemaphore(imageUrl);
			await semaphore.WaitAsync();

			try
			{
				// Checked again under the semaphore because another caller may have downloaded the
				// image while this one waited.
				var cachedFile = GetCachedImage(imageUrl);

				if (cachedFile is null)
					return await DownloadImageAsync(imageUrl);

				// IsDownloading stops a second refresh from starting. The caller gets the stale
				// file immediately instead of waiting.
				if (cachedFile.IsExpired && !cachedFile.IsDownloading)
					RefreshCachedFileInBackground(imageUrl, cachedFile);

				return cachedFile;
			}
			finally
			{
				semaphore.Release();
			}
		}

		private IMitarelCachedFile AddOrUpdateToMemoryCache(Uri url, IMitarelCachedFile cachedFile)
		{
			if (cachedFile is null)
				return null;

			// When the URL already has an entry, its instance is kept and updated in place, so
			// earlier holders see the new data. Only then is the file rewritten and the change
			// event raised.
			return _imagesMemoryCache.AddOrUpdate(url.ToString(), cachedFile, (_, existingFile) =>
			{
				if (!ReferenceEquals(existingFile, cachedFile))
				{
					existingFile.UpdateData(cachedFile);
					_cacheService.UpdateFile(cachedFile);
					_cachedImageUpdatedSubject.OnNext(new UrlImageModel(url, cachedFile));
				}

				return existingFile;
			});
		}

		private void RefreshCachedFileInBackground(Uri imageUrl, IMitarelCachedFile cachedFile)
		{
			// Set while the semaphore is still held, so a concurrent caller that rechecks sees the
			// refresh as running.
			cachedFile.IsDownloading = true;

			_asyncHelper.FireTaskAndForget(
				() => RefreshCachedFileAsync(imageUrl, cachedFile),
				AsyncMode.Synchronous);
		}

		private async Task<IMitarelCachedFile> RefreshCachedFileAsync(Uri imageUrl, IMitarelCachedFile cachedFile)
		{
			try
			{
				return await DownloadImageAsync(imageUrl);
			}
			finally
			{
				// Cleared even when the download throws, so a later request can start another
				// refresh.
				cachedFile.IsDownloading = false;
			}
		}

		private async Task<IMitarelCachedFile> DownloadImageAsync(Uri imageUrl)
		{
			// Not cancellable. A null result makes a first-time request return null to
			// GetImageAsync.
			using var downloadResult = await _streamRequestHandler.GetAsync(imageUrl, CancellationToken.None);

			return downloadResult is null
				? null
				: CacheDownloadResult(downloadResult);
		}

		private IMitarelCachedFile CacheDownloadResult(IMitarelDownloadResult downloadResult)
		{
			var dataStream = downloadResult.UseDataStream(ds => ds);
			var cachedFile = _cacheService.CacheFile(downloadResult.Url, dataStream);

			return AddOrUpdateToMemoryCache(downloadResult.Url, cachedFile);
		}
	}
}

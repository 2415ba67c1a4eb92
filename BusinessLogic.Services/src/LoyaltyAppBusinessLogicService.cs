using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using BusinessLogic.Shared.LoyaltyAppBusinessLogic.Models;
using LocalStorageService.DTO.LoyaltyApp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.PersistentStorage.Abstractions;

namespace BusinessLogic.Services;

/// <summary>
/// Class for managing business logic for Loyalty App
/// </summary>
public class LoyaltyAppBusinessLogicService : ILoyaltyAppBusinessLogicService
{
    private readonly ILoyaltyAppService _loyaltyAppService;
    private readonly IImageService _imageService;
    private readonly IMitarelLogger _logger;
    private readonly ICacheService _cacheService;

    /// <summary>
    /// Sets dependent services on constructor
    /// </summary>
    /// <param name="loyaltyAppService">Service  <see cref="ILoyaltyAppService"/> with methods for loyalty app</param>
    /// <param name="imageService">Service <see cref="IImageService"/> with methods for images</param>
    /// <param name="logger">Base logger <see cref="IMitarelLogger"/></param>
    /// <param name="cacheService">Cache service <see cref="ICacheService"/></param>
    public LoyaltyAppBusinessLogicService(ILoyaltyAppService loyaltyAppService, IImageService imageService, IMitarelLogger logger, ICacheService cacheService)
    {
        _loyaltyAppService = loyaltyAppService;
        _imageService = imageService;
        _logger = logger;
        _cacheService = cacheService;
    }

    /// <summary>
    /// Get IntroductionPages asynchronously
    /// </summary>
    /// <param name="cancellationToken">Cancellation token <see cref="CancellationToken"/></param>
    /// <param name="backgroundImageWidth">Background image width</param>
    /// <param name="backgroundImageHeight">Background image height</param>
    /// <returns cref="ServiceResult{T}">Service result dto <see cref="ServiceResult{T}"/> with result dto <see cref="IEnumerable{T}"/></returns>
    public async Task<ServiceResult<IEnumerable<IntroductionPageBusinessModel>>> GetIntroductionPagesAsync(CancellationToken cancellationToken, int? backgroundImageWidth = null, int? backgroundImageHeight = null)
    {
        var introductionPagesServiceResult = await _loyaltyAppService.GetIntroductionPagesAsync(cancellationToken, LoyaltyAppContentStatusType.Active);
        
        if (introductionPagesServiceResult.Exception != null)
        {
            // Any backend exception ends the call before any image is downloaded or written to
            // disk.
            return new ServiceResult<IEnumerable<IntroductionPageBusinessModel>>(introductionPagesServiceResult.ResponseCode, introductionPagesServiceResult.Exception);
        }

        var steps = new List<IntroductionPageBusinessModel>();

        // A missing response or item list is treated as zero pages and still returns the backend
        // response code with an empty list.
        if (introductionPagesServiceResult.Response?.Items is not null)
        {
            // Each page's image is fetched and saved concurrently, so one slow download delays the
            // whole list but does not serialise the others. A page whose image fails comes back as
            // null rather than throwing, so one bad page cannot fail the whole call.
            var tasks = introductionPagesServiceResult.Response.Items.ToList().ConvertAll(page => GetIntroductionPageImagesAsync(page, backgroundImageWidth, backgroundImageHeight, cancellationToken));
            var newIntroductionSteps = await Task.WhenAll(tasks);
            // Pages without a usable image are dropped here, so the result can hold fewer pages
            // than the backend returned, and is empty if every download failed.
            steps.AddRange(newIntroductionSteps.Where(image => image is not null));
        }
        
        // Concurrent completion order is arbitrary, so the display order is restored from
        // DisplayIndex before returning.
        return new ServiceResult<IEnumerable<IntroductionPageBusinessModel>>(steps.OrderBy(x => x.DisplayIndex), introductionPagesServiceResult.ResponseCode);
    }

    public void UpdatePromotion<T>(T reward) where T : CacheableLocalLoyaltyAppPromotionModel
    {
        _cacheService.Update(reward);
    }

    /// <summary>
    /// Get social media settings asynchronously
    /// </summary>
    /// <param name="cancellationToken">Cancellation token <see cref="CancellationToken"/></param>
    /// <typeparam name="T">Model which inherits <see cref="LoyaltyAppSocialMediaSettingsModel"/></typeparam>
    /// <returns cref="ServiceResult{T}">Service result dto <see cref="ServiceResult{T}"/> with result value  <see cref="IEnumerable{T}"/></returns>
    public async Task<ServiceResult<IEnumerable<T>>> GetSocialMediaSettingsAsync<T>(CancellationToken cancellationToken) where T : LoyaltyAppSocialMediaSettingsModel
    {
        var socialNetworkLinksServiceResult = await _loyaltyAppService.GetSocialMediaSettingsAsync(cancellationToken);
        // Cast throws on enumeration if an item is not actually a T, and because it is deferred,
        // that happens when the caller iterates rather than here. A null response is passed on as
        // null together with the code, message and exception.
        return new ServiceResult<IEnumerable<T>>(socialNetworkLinksServiceResult.Response?.Cast<T>(), socialNetworkLinksServiceResult.ResponseCode, socialNetworkLinksServiceResult.Message, socialNetworkLinksServiceResult.Exception);
    }

    /// <summary>
    /// Get order types for specific location number 
    /// </summary>
    /// <param name="locationNo">Location number</param>
    /// <param name="cancellationToken">Cancellation token <see cref="CancellationToken"/></param>
    /// <typeparam name="T">Model which inherits <see cref="LoyaltyAppOrderType"/></typeparam>
    /// <returns cref="ServiceResult{T}">Service result dto <see cref="ServiceResult{T}"/> with result value  <see cref="IEnumerable{T}"/></returns>
    public async Task<ServiceResult<IEnumerable<T>>> GetOrderTypesAsync<T>(int locationNo, CancellationToken cancellationToken) where T : LoyaltyAppOrderType
    {
        var orderTypesServiceResult = await _loyaltyAppService.GetOrderTypesAsync(locationNo, cancellationToken);
        // Same deferred cast as for social media settings: items must really be instances of T, or
        // iteration throws.
        return new ServiceResult<IEnumerable<T>>(orderTypesServiceResult.Response?.Cast<T>(), orderTypesServiceResult.ResponseCode, orderTypesServiceResult.Message, orderTypesServiceResult.Exception);
    }

    /// <summary>
    /// Add new entry to contact form
    /// </summary>
    /// <param name="contactModel">Contact form entry model <see cref="ContactFormEntryModel"/></param>
    /// <returns cref="ServiceResult{T}">Service result dto <see cref="ServiceResult{T}"/> with response value bool</returns>
    public async Task<ServiceResult<bool>> AddContactFormEntryAsync(ContactFormEntryModel contactModel)
    {
        return await _loyaltyAppService.AddContactFormEntryAsync(contactModel);
    }

    /// <summary>
    /// Get loyalty app reasons asynchronously
    /// </summary>
    /// <typeparam name="T">Model which inherits <see cref="CacheableLocalLoyaltyAppContactFormReasonModel"/></typeparam>
    /// <param name="cancellationToken">Cancellation token <see cref="CancellationToken"/></param>
    /// <param name="forceUpdate"><b>true</b> if data should be force updated, otherwise <b>false</b></param>
    /// <returns cref="ServiceResult{T}">Service result dto <see cref="ServiceResult{T}"/> with result value <see cref="IEnumerable{T}"/></returns>
    public async Task<ServiceResult<IEnumerable<T>>> GetLoyaltyAppReasonsAsync<T>(CancellationToken cancellationToken, bool forceUpdate = false) where T : CacheableLocalLoyaltyAppContactFormReasonModel
    {
        async Task<ServiceResult<IEnumerable<TLocal>>> GetContactFormReasonsFromBackend<TLocal>() where TLocal : CacheableLocalLoyaltyAppContactFormReasonModel
        {
            var reasonsServiceResult = await _loyaltyAppService.GetLoyaltyAppReasonsAsync(cancellationToken);
            if (reasonsServiceResult.Exception != null)
            {
                return new ServiceResult<IEnumerable<TLocal>>(reasonsServiceResult.ResponseCode, reasonsServiceResult.Exception);
            }

            var reasonsResult = reasonsServiceResult.Response;
            if (reasonsResult != null)
            {
                // Add reasons to cache
                var localReasons = reasonsResult
                    .Select(x => new CacheableLocalLoyaltyAppContactFormReasonModel(x)) // Convert entity to local entity
                    .Select(x => (TLocal)Activator.CreateInstance(typeof(TLocal), x)) // Convert local entity to subclass - can't use implicit/explicit conversion because of generic constraints
                    .ToList();

                // Only reasons from a successful backend call reach the cache; a failed call
                // leaves the cache untouched.
                _cacheService.Add(localReasons);

                return new ServiceResult<IEnumerable<TLocal>>(localReasons, reasonsServiceResult.ResponseCode);
            }

            // A null response is returned as an empty list and nothing is cached, so the next call
            // without forceUpdate goes to the backend again.
            return new ServiceResult<IEnumerable<TLocal>>(new List<TLocal>().AsReadOnly(), reasonsServiceResult.ResponseCode);
        }

        if (forceUpdate)
        {
            // The cache is cleared before the backend call, so if that call fails the cache stays
            // empty and the following normal call retries the backend.
            _cacheService.Delete<T>();
            return await GetContactFormReasonsFromBackend<T>();
        }

        var existingReasons = _cacheService.Get<T>().ToList();

        // An empty cache is read as "never loaded", so a backend that legitimately has no reasons
        // is queried on every call.
        if (!existingReasons.Any())
        {
            return await GetContactFormReasonsFromBackend<T>();
        }

        // Cached results carry no response code from the backend.
        return new ServiceResult<IEnumerable<T>>(existingReasons);
    }

    /// <summary>
    /// Get all loyalty programs for application
    /// </summary>
    /// <typeparam name="T">Model which inherits <see cref="LoyaltyProgramAppAssignmentModel"/></typeparam>
    /// <param name="cancellationToken">Cancellation token <see cref="CancellationToken"/></param>
    /// <returns cref="ServiceResult{T}">Service result dto <see cref="ServiceResult{T}"/> with result value <see cref="IEnumerable{T}"/></returns>
    public async Task<ServiceResult<IEnumerable<T>>> GetLoyaltyProgramsAsync<T>(CancellationToken cancellationToken) where T : LoyaltyProgramAppAssignmentModel
    {
        var loyaltyProgramsServiceResult = await _loyaltyAppService.GetLoyaltyProgramsAsync(cancellationToken);
        // Same deferred cast: every item must really be a T, or the caller's iteration throws.
        return new ServiceResult<IEnumerable<T>>(loyaltyProgramsServiceResult.Response?.Cast<T>(), loyaltyProgramsServiceResult.ResponseCode, loyaltyProgramsServiceResult.Message, loyaltyProgramsServiceResult.Exception);
    }
    
    /// <summary>
    /// The file is named by the page id with no extension, so the same page overwrites its earlier
    /// image rather than keeping copies.
    /// </summary>
    private static string SaveImage(string id, byte[] bArray)
    {
        // get the path of that directory
        var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "IntroductionPageImages");

        // create the directory if it does not exist.
        Directory.CreateDirectory(path);

        // concatenate the file name to the directory path
        var imagePath = Path.Combine(path, id);

        // create the file stream.
        using var fStream = new FileStream(imagePath, FileMode.Create);
        // The whole array is written in one call, and FileMode.Create truncates any existing file
        // first, so an old image never leaves trailing bytes.
        var numBytesToWrite = bArray.Length;

        // write the bytes to the file
        fStream.Write(bArray, 0, numBytesToWrite);
        // The returned path is absolute and points into the user's documents folder on this
        // device.
        return imagePath;
    }

    /// <summary>
    /// Get IntroductionPageImages asynchronously
    /// </summary>
    /// <param name="page"><see cref="LoyaltyAppIntroductionPageModel"/> object</param>
    /// <param name="backgroundImageWidth">Background image width</param>
    /// <param name="backgroundImageHeight">Background image height</param>
    /// <param name="cancellationToken">Cancellation token <see cref="CancellationToken"/></param>
    /// <returns><see cref="IntroductionPageBusinessModel"/> with the saved image path, or <b>null</b> if the image could not be loaded</returns>
    private async Task<IntroductionPageBusinessModel> GetIntroductionPageImagesAsync(LoyaltyAppIntroductionPageModel page, int? backgroundImageWidth, int? backgroundImageHeight, CancellationToken cancellationToken)
    {
        // Every failure, including cancellation, a download error or a file error, is logged and
        // turned into a null result, so the caller just skips the page.
        try
        {
            var imageServiceResult = await _imageService.GetIntroductionPageImagesAsync(page.Id, cancellationToken, backgroundImageWidth, backgroundImageHeight);
            if (imageServiceResult.Exception != null)
            {
                _logger.Error(imageServiceResult.Exception);
            }
            else if (imageServiceResult.Response is { } paginatedList && paginatedList.Items.FirstOrDefault() is { } item)
            {
                var myHttpClient = new HttpClient();
                await using var stream = await myHttpClient.GetStreamAsync(item);
                using var memoryStream = new MemoryStream();
                // The stream is buffered fully in memory before anything is written, so a failed
                // download never leaves a partial file on disk.
                await stream.CopyToAsync(memoryStream, cancellationToken);
                var bufferBuilder = memoryStream.ToArray();
                var imagePath = SaveImage(page.Id.ToString(), bufferBuilder);

                // DisplayIndex is narrowed to int here; the ordering in GetIntroductionPagesAsync
                // uses this converted value.
                return new IntroductionPageBusinessModel(page.Id, (int)page.DisplayIndex, page.Title, page.Text, imagePath);
            }
        }
        catch (Exception e)
        {
            _logger.Error(e);
        }

        return null;
    }
}

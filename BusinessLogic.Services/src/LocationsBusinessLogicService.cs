/*
 * Serves location lists and opening hours through a local cache, calling the remote location
 * service only on a cache miss, a forced refresh, or (for opening hours) a change in request
 * parameters. Fetched locations are wrapped in the requested cacheable model type and added to the
 * cache. If the fetch succeeded, each location is then filled in place with its distance from the
 * device and, optionally, an image URL, and re-saved to the cache one by one. Opening hours are
 * cached per model type, together with the location number, date and duration they were fetched
 * for.
 */
using ApiService.Common.DTO;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using LocalStorageService.DTO.Location;
using NORRATEC.Extensions;
using NORRATEC.Interfaces.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.PersistentStorage.Abstractions;

namespace BusinessLogic.Services
{
    public class LocationsBusinessLogicService : ILocationsBusinessLogicService
    {
        private readonly ILocationService _locationService;
        private readonly NORRATEC.Interfaces.IGeoLocationService _geoLocationService;
        private readonly IImageService _imageService;
        private readonly IMitarelLogger _logger;
        private readonly ICacheService _cacheService;
        /// <summary>
        /// Holds, for each opening-hours model type, the (location, date, duration) key its cached
        /// entries were fetched for; one entry per type, so only the latest request per type is
        /// remembered.
        /// </summary>
        private readonly ConcurrentDictionary<Type, (int LocationNo, DateTime? Date, DurationEnum Duration)> _openingHoursCacheKeys = new();

        public LocationsBusinessLogicService(
                            ILocationService locationService,
                            NORRATEC.Interfaces.IGeoLocationService geoLocationService,
                            IImageService imageService,
                            IMitarelLogger logger,
                            ICacheService cacheService)
        {
            _locationService = locationService;
            _geoLocationService = geoLocationService;
            _imageService = imageService;
            _logger = logger;
            _cacheService = cacheService;
        }

        public async Task<ServiceResult<IEnumerable<T>>> GetAllLocationsAsync<T>(CancellationToken cancellationToken, bool includeImage = false, bool forceUpdate = false) where T : CacheableLocalOnlineOrderingLocationModel
        {
            // Fetches and caches fresh locations, then enriches the same objects that were added
            // to the cache. A failed fetch result is returned untouched with no enrichment.
            static async Task<ServiceResult<IEnumerable<TLocal>>> UpdateCacheLocalAndGetLocations<TLocal>(LocationsBusinessLogicService service, CancellationToken cancellationToken, bool includeImage) where TLocal : CacheableLocalOnlineOrderingLocationModel
            {
                var locations = await GetServiceLocations<TLocal>(service, cancellationToken);

                if (locations.Exception == null)
                {
                    if (await service._geoLocationService.HasGeolocationPermissionsAsync())
                    {
                        // Waits for the first position the observable emits; the cancellation
                        // token can end this wait.
                        var currentPosition = await service._geoLocationService.ObserveCurrentLocation().ToTask(cancellationToken);

                        foreach (var location in locations.Response)
                        {
                            // Failures are caught per location and logged, so one bad item does
                            // not stop the remaining locations from getting distances.
                            try
                            {
                                location.Distance = GetDistandePosToLocation<T>(location, currentPosition);
                                service._cacheService.Update(location);
                            }
                            catch (Exception ex)
                            {
                                service._logger.Error(ex);
                            }
                        }
                    }

                    if (includeImage)
                    {
                        // Requests images for all locations in a single call and materializes the
                        // result, because it is searched once per location below.
                        var imagesResult = (await service._imageService.GetLocationsImageAsync(locations.Response.Select(x => x.LocationNo), cancellationToken)).ToList();

                        foreach (var location in locations.Response)
                        {
                            try
                            {
                                // Takes the first image whose ParentId equals the location number;
                                // if there is no match, or the URL is null, Image becomes null.
                                location.Image = imagesResult.FirstOrDefault(x => x.Image.ParentId == location.LocationNo)?.Image.ImageUrl?.ToString();
                                service._cacheService.Update(location);
                            }
                            catch (Exception ex)
                            {
                                service._logger.Error(ex);
                            }
                        }
                    }

                    return locations;
                }

                return locations;
            }

            // Each raw location becomes a base cacheable model, which is then passed to TLocal's
            // constructor through Activator. TLocal therefore needs a public constructor accepting
            // that base model, or the call throws at runtime. The list is added to the cache
            // before it is returned.
            static async Task<ServiceResult<IEnumerable<TLocal>>> GetServiceLocations<TLocal>(LocationsBusinessLogicService service, CancellationToken cancellationToken) where TLocal : CacheableLocalOnlineOrderingLocationModel
            {
                var locationsResult = await service._locationService.GetLocationsAsync(cancellationToken);
                if (locationsResult.Exception is not null)
                {
                    return new ServiceResult<IEnumerable<TLocal>>(locationsResult.ResponseCode, locationsResult.Exception);
                }

                if (locationsResult.Response is not null)
                {
                    var items = locationsResult.Response.Select(x => new CacheableLocalOnlineOrderingLocationModel(x)).Select(x => (TLocal)Activator.CreateInstance(typeof(TLocal), x));
                    var listOfLocations = items.ToList();

                    service._cacheService.Add(listOfLocations);
                    return new ServiceResult<IEnumerable<TLocal>>(listOfLocations, locationsResult.ResponseCode);
                }
                else
                {
                    // A null response with no exception yields an empty read-only list with the
                    // service's response code, and nothing is added to the cache.
                    return new ServiceResult<IEnumerable<TLocal>>(new List<TLocal>().AsReadOnly(), locationsResult.ResponseCode);
                }
            }

            if (forceUpdate)
            {
                // Removes every cached item of T so that the refetch replaces rather than adds to
                // them.
                _cacheService.Delete<T>();
                return await UpdateCacheLocalAndGetLocations<T>(this, cancellationToken, includeImage);
            }
            else
            {
                var cachedItems = _cacheService.Get<T>().ToList();

                // An empty cache counts as a miss and triggers a remote fetch.
                if (!cachedItems.Any())
                {
                    return await UpdateCacheLocalAndGetLocations<T>(this, cancellationToken, includeImage);
                }
                else
                {
                    // A cache hit is returned without a response code, unlike the fetched paths.
                    return new ServiceResult<IEnumerable<T>>(cachedItems);
                }
            }
        }

        public async Task<ServiceResult<IEnumerable<T>>> GetLocationOpeningHoursAsync<T>(int locationNo, CancellationToken cancellationToken, DateTime? date = null, DurationEnum duration = default, bool forceUpdate = false) where T : CacheableLocalOpeningHoursModel
        {
            // Mirrors the location fetch but reads the response's Items collection. TLocal must
            // have a constructor taking CacheableLocalOpeningHoursModel, and a null response gives
            // an uncached empty list.
            static async Task<ServiceResult<IEnumerable<TLocal>>> UpdateCacheLocalAndGetLocationOpeningHoursAsync<TLocal>(LocationsBusinessLogicService service, int locationNo, CancellationToken cancellationToken, DateTime? date = null, DurationEnum duration = default) where TLocal : CacheableLocalOpeningHoursModel
            {
                var locationResult = await service._locationService.GetLocationOpeningHoursAsync(locationNo, cancellationToken, date, duration);

                if (locationResult.Exception is not null)
                {
                    return new ServiceResult<IEnumerable<TLocal>>(locationResult.ResponseCode, locationResult.Exception);
                }

                if (locationResult.Response is not null)
                {
                    var items = locationResult.Response.Items.Select(x => new CacheableLocalOpeningHoursModel(x)).Select(x => (TLocal)Activator.CreateInstance(typeof(TLocal), x));
                    var listOfLocations = items.ToList();

                    service._cacheService.Add(listOfLocations);
                    return new ServiceResult<IEnumerable<TLocal>>(listOfLocations, locationResult.ResponseCode);
                }
                else
                {
                    return new ServiceResult<IEnumerable<TLocal>>(new List<TLocal>().AsReadOnly(), locationResult.ResponseCode);
                }
            }

            var cacheKey = (locationNo, date, duration);
            // The tuple comparison checks all three parts. For example, if the stored key for T is
            // (12, null, default) and the call asks for location 15, the key becomes (15, null,
            // default), the cached items of T are deleted, and the hours are refetched.
            if (forceUpdate || !_openingHoursCacheKeys.TryGetValue(typeof(T), out var cachedKey) || cachedKey != cacheKey)
            {
                // The key is recorded before the fetch, so a failed fetch leaves a matching key
                // with an empty cache. The next identical request then refetches through the
                // empty-cache branch below.
                _openingHoursCacheKeys[typeof(T)] = cacheKey;
                _cacheService.Delete<T>();
                return await UpdateCacheLocalAndGetLocationOpeningHoursAsync<T>(this, locationNo, cancellationToken, date, duration);
            }
            else
            {
                var cachedItems = _cacheService.Get<T>().ToList();

                // The cache holds hours for the last requested location, date and duration only;
                // a request for any other refreshes it above.
                if (!cachedItems.Any())
                {
                    return await UpdateCacheLocalAndGetLocationOpeningHoursAsync<T>(this, locationNo, cancellationToken, date, duration);
                }
                else
                {
                    return new ServiceResult<IEnumerable<T>>(cachedItems);
                }
            }
        }

        /// <summary>
        /// Returns the distance from the given position to the location, or null when the location
        /// lacks usable coordinates; a null latitude or longitude is read as 0.
        /// </summary>
        internal static double? GetDistandePosToLocation<T>(CacheableLocalOnlineOrderingLocationModel location, NorratecPosition currentPosition) where T : CacheableLocalOnlineOrderingLocationModel
        {
            var latitude = location.Latitude.GetValueOrDefault();
            var longitude = location.Longitude.GetValueOrDefault();

            // Zero in either coordinate is treated as missing. For example, latitude 0 with
            // longitude 10 gives null rather than a distance.
            if (latitude != 0d && longitude != 0d)
            {
                return currentPosition.GetDistanceToTarget(new NorratecPosition { Latitude = latitude, Longitude = longitude }, true);
            }

            return null;
        }
    }
}

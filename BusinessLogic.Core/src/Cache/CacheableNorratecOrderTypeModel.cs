/*
 * Caches an order type together with its future ordering window, pickup time, ordering time info,
 * pickup time schema, location time zone and message on arrival setup. Two constructors copy
 * exactly the same eleven fields, one from the concrete NorratecOrderTypeModel and one from
 * INorratecOrderTypeModel. A field added to the class must therefore be added to both. The
 * parameterless constructor is only for the cache store.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.OnlineOrder.MessageOnArrival;
using BusinessLogic.Core.Models;
using BusinessLogic.Interfaces.FutureOrdering;
using MITAREL.PersistentStorage.Abstractions;

namespace BusinessLogic.Core.Cache
{
    public class CacheableNorratecOrderTypeModel : CacheableItem
    {
        public int Id { get; set; }

        public string Description { get; set; }

        public bool IsEnabledForFutureOrdering { get; set; }

        /// <summary>
        /// Both day bounds are nullable and copied as-is. Neither constructor checks that the
        /// minimum is not above the maximum, or that the bounds are set when future ordering is
        /// enabled.
        /// </summary>
        public int? FutureOrderingMinDaysAhead { get; set; }

        public int? FutureOrderingMaxDaysAhead { get; set; }

        public OrderTypeCategory Category { get; set; }

        public int? PickupTime { get; set; }

        /// <summary>
        /// Assigned by reference from the source rather than materialized into a list. If the
        /// source hands over a deferred sequence, it is enumerated only when this property is read
        /// or serialized.
        /// </summary>
        public IEnumerable<LocationOrderingTimeInfoModel> OrderingTimeInfo { get; set; }

        public AvailablePickupTimeSchemaModel AvailablePickupTimeSchema { get; set; }

        /// <summary>
        /// Kept as the raw identifier string from the source, with no time zone lookup while
        /// caching.
        /// </summary>
        public string LocationTimeZoneId { get; set; }

        public MessageOnArrivalSetupModel MessageOnArrival { get; set; }

        /// <summary>
        /// LiteDB constructor (Do not use).
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecOrderTypeModel()
        {
        }

        public CacheableNorratecOrderTypeModel(NorratecOrderTypeModel orderType)
        {
            Id = orderType.Id;
            Description = orderType.Description;
            IsEnabledForFutureOrdering = orderType.IsEnabledForFutureOrdering;
            FutureOrderingMinDaysAhead = orderType.FutureOrderingMinDaysAhead;
            FutureOrderingMaxDaysAhead = orderType.FutureOrderingMaxDaysAhead;
            Category = orderType.Category;
            PickupTime = orderType.PickupTime;
            AvailablePickupTimeSchema = orderType.AvailablePickupTimeSchema;
            OrderingTimeInfo = orderType.OrderingTimeInfo;
            LocationTimeZoneId = orderType.LocationTimeZoneId;
            MessageOnArrival = orderType.MessageOnArrival;
        }

        /// <summary>
        /// Performs the same field copy as the constructor above, for callers that hold only the
        /// interface.
        /// </summary>
        public CacheableNorratecOrderTypeModel(INorratecOrderTypeModel orderType)
        {
            Id = orderType.Id;
            Description = orderType.Description;
            IsEnabledForFutureOrdering = orderType.IsEnabledForFutureOrdering;
            FutureOrderingMinDaysAhead = orderType.FutureOrderingMinDaysAhead;
            FutureOrderingMaxDaysAhead = orderType.FutureOrderingMaxDaysAhead;
            Category = orderType.Category;
            PickupTime = orderType.PickupTime;
            AvailablePickupTimeSchema = orderType.AvailablePickupTimeSchema;
            OrderingTimeInfo = orderType.OrderingTimeInfo;
            LocationTimeZoneId = orderType.LocationTimeZoneId;
            MessageOnArrival = orderType.MessageOnArrival;
        }
    }
}

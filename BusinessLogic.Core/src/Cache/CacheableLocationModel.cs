/*
 * A location's contact, position, time zone and ordering settings, copied flat from a
 * LocationModelBase into a type that derives from CacheableItem. The parameterless constructor
 * only serves the serializer. The other constructor copies each field one for one, swaps null
 * collections for empty read-only lists, and wraps each order type in
 * CacheableNorratecOrderTypeModel. Both constructors are protected, so only derived types can
 * create instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models;
using BusinessLogic.Interfaces.FutureOrdering;
using JetBrains.Annotations;
using NORRATEC.Interfaces.Models;
using MITAREL.PersistentStorage.Abstractions;

namespace BusinessLogic.Core.Cache
{
    public class CacheableLocationModel : CacheableItem
    {
        public int LocationNo { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string LocationNotes { get; set; }
        public NorratecPosition Position { get; set; }
        public string Address { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string PhoneNumber { get; set; }
        public string EmailAddress { get; set; }
        public string TimeZoneId { get; set; }
        public string Suburb { get; set; }

        public IEnumerable<LocationOrderingTimeInfoModel> OrderingTimeInfo { get; set; }
        public System.TimeSpan ClosingTimeBuffer { get; set; }
        public OnlineOrderingStatus OnlineOrderingStatus { get; set; }
        public int? FutureOrderingMinDaysAhead { get; set; }
        public int? FutureOrderingMaxDaysAhead { get; set; }
        public System.TimeSpan OrderAheadBuffer { get; set; }
        public int? PickupTime { get; set; }
        public IEnumerable<CacheableNorratecOrderTypeModel> OrderTypes { get; set; }
        public AvailablePickupTimeSchemaModel AvailablePickupTimeSchema { get; set; }

        [Obsolete("For LiteDB serialization purposes only")]
        protected CacheableLocationModel() { }

        /// <summary>
        /// A null argument fails at the first property read with a NullReferenceException, because
        /// the NotNull annotation only guides analysis tools and does no runtime check.
        /// </summary>
        protected CacheableLocationModel([NotNull] LocationModelBase locationModelBase)
        {
            LocationNo = locationModelBase.LocationNo;
            Name = locationModelBase.Name;
            Description = locationModelBase.Description;
            LocationNotes = locationModelBase.LocationNotes;
            Position = locationModelBase.Position;
            Address = locationModelBase.Address;
            PostCode = locationModelBase.PostCode;
            City = locationModelBase.City;
            PhoneNumber = locationModelBase.PhoneNumber;
            EmailAddress = locationModelBase.EmailAddress;
            TimeZoneId = locationModelBase.TimeZoneId;
            Suburb = locationModelBase.Suburb;
            // Putting an empty read-only list in place of a null source means readers can
            // enumerate OrderingTimeInfo without a null check.
            OrderingTimeInfo = locationModelBase.OrderingTimeInfo ?? new List<LocationOrderingTimeInfoModel>().AsReadOnly();
            ClosingTimeBuffer = locationModelBase.ClosingTimeBuffer;
            OnlineOrderingStatus = locationModelBase.OnlineOrderingStatus;
            FutureOrderingMinDaysAhead = locationModelBase.FutureOrderingMinDaysAhead;
            FutureOrderingMaxDaysAhead = locationModelBase.FutureOrderingMaxDaysAhead;
            OrderAheadBuffer = locationModelBase.OrderAheadBuffer;
            PickupTime = locationModelBase.PickupTime;
            AvailablePickupTimeSchema = locationModelBase.AvailablePickupTimeSchema;
            // Select is deferred, so until something materializes it, each pass over OrderTypes
            // builds fresh wrappers from the source sequence. A null source falls through the
            // null-conditional to an empty read-only list.
            OrderTypes = locationModelBase.OrderTypes?.Select(orderType => new CacheableNorratecOrderTypeModel(orderType))
                       ?? new List<CacheableNorratecOrderTypeModel>().AsReadOnly();
        }
    }
}

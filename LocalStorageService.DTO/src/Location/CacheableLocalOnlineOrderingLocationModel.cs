/*
 * Holds a locally cacheable copy of an online-ordering location: address and contact data, codes,
 * coordinates, ordering status and timing, and tag and ordering-time collections. The constructor
 * that takes an OnlineOrderingLocationModel fills most properties from the source, and the
 * parameterless one lets LiteDB rebuild stored entries. Values are stored as given, with no
 * conversion or validation.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Tags;
using System;
using System.Collections.Generic;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.Location
{
    public class CacheableLocalOnlineOrderingLocationModel : CacheableItem
    {
        public int LocationNo { get; set; }

        public int? VenueNo { get; set; }

        public string LocationDescription { get; set; }

        public string StreetAddress { get; set; }

        public bool LocationMELLANIAIsActive { get; set; }

        public int EOIPriceLevelID { get; set; }

        public string LocationCode { get; set; }

        public string LocationEmail { get; set; }

        public string LocationPhone { get; set; }

        public string GLCode { get; set; }

        public string VenueGLID { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public string PostCode { get; set; }

        /// <summary>
        /// Latitude and Longitude are nullable, so a location without coordinates stores null
        /// rather than zero.
        /// </summary>
        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public string TimeZoneId { get; set; }

        public string LocationFriendlyName { get; set; }

        public string LocationNotes { get; set; }

        public string MerchantID { get; set; }

        public string GooglePlacesID { get; set; }

        public string ExternalLocationID { get; set; }

        public string SAPCustomerID { get; set; }

        public OnlineOrderingStatus OnlineOrderingStatus { get; set; }

        public string Suburb { get; set; }

        public int? TableLayoutId { get; set; }

        /// <summary>
        /// IsOpenNow is the value the source held at copy time; it is never recalculated here, so
        /// the cached value can go stale as time passes.
        /// </summary>
        public bool IsOpenNow { get; set; }

        public int MinimumPickupTime { get; set; }

        public IEnumerable<LocationOrderingTimeInfoModel> OrderingTimeInfo { get; set; }

        public IEnumerable<VenueTagModel> VenueTags { get; set; }

        public IEnumerable<LocationTagModel> LocationTags { get; set; }

        /// <summary>
        /// FutureOrderingMinDaysAhead, FutureOrderingMaxDaysAhead, OrderTypes, VirtualLocations,
        /// Distance and Image are not assigned by the copying constructor. They stay null unless
        /// set after construction or restored from storage.
        /// </summary>
        public int? FutureOrderingMinDaysAhead { get; set; }

        public int? FutureOrderingMaxDaysAhead { get; set; }

        public IEnumerable<TerminalLocationOrderTypeModel> OrderTypes { get; set; }

        public IEnumerable<VirtualLocationBusinessModel> VirtualLocations { get; set; }

        public double? Distance { get; set; }

        public string Image { get; set; }

        /// <summary>
        /// Marked Obsolete so that direct use is flagged; it lets the serializer create an empty
        /// instance and leaves every property at its default.
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalOnlineOrderingLocationModel() { }

        /// <summary>
        /// Copies the scalar values and hands over the OrderingTimeInfo, VenueTags and LocationTags
        /// sequences by reference, so the source and the cached item share them. A null model
        /// throws on the first property read.
        /// </summary>
        public CacheableLocalOnlineOrderingLocationModel(OnlineOrderingLocationModel model)
        {
            LocationNo = model.LocationNo;
            VenueNo = model.VenueNo;
            LocationDescription = model.LocationDescription;
            StreetAddress = model.StreetAddress;
            LocationMELLANIAIsActive = model.LocationMELLANIAIsActive;
            EOIPriceLevelID = model.EOIPriceLevelID;
            LocationCode = model.LocationCode;
            LocationEmail = model.LocationEmail;
            LocationPhone = model.LocationPhone;
            GLCode = model.GLCode;
            VenueGLID = model.VenueGLID;
            State = model.State;
            Country = model.Country;
            PostCode = model.PostCode;
            Latitude = model.Latitude;
            Longitude = model.Longitude;
            TimeZoneId = model.TimeZoneId;
            LocationFriendlyName = model.LocationFriendlyName;
            LocationNotes = model.LocationNotes;
            MerchantID = model.MerchantID;
            GooglePlacesID = model.GooglePlacesID;
            ExternalLocationID = model.ExternalLocationID;
            SAPCustomerID = model.SAPCustomerID;
            OnlineOrderingStatus = model.OnlineOrderingStatus;
            Suburb = model.Suburb;
            TableLayoutId = model.TableLayoutId;
            IsOpenNow = model.IsOpenNow;
            MinimumPickupTime = model.MinimumPickupTime;
            OrderingTimeInfo = model.OrderingTimeInfo;
            VenueTags = model.VenueTags;
            LocationTags = model.LocationTags;
        }
    }
}

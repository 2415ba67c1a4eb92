/*
 * Snapshot of a NorratecAddressModel that can be kept in persistent storage: it extends
 * CacheableItem and holds each address field as a settable property. The copying constructor fills
 * it from a live model, and the parameterless one lets LiteDB create an empty instance and then
 * set the properties it reads back.
 */
using System;
using BusinessLogic.Interfaces.Models;
using NORRATEC.Interfaces.Models;
using MITAREL.PersistentStorage.Abstractions;

namespace BusinessLogic.Interfaces.Cache
{
    /// <summary>
    /// Stored copy of a <see cref="NorratecAddressModel" />, every field kept as it is.
    /// </summary>
    public class CacheableNorratecAddressModel : CacheableItem
    {
        public long? Id { get; set; }
        public string ProvidedAddressId { get; set; }
        public string FormattedAddress { get; set; }
        public long? MemberId { get; set; }
        public string AddressName { get; set; }
        public string Street { get; set; }
        public string Building { get; set; }
        public string Unit { get; set; }
        public string City { get; set; }
        public string Postcode { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public NorratecPosition Position { get; set; }
        public string ExtraDropOffInstructions { get; set; }
        /// <summary>
        /// IsDefault is not nullable, so an instance made by the empty constructor starts as false
        /// until storage sets it.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// LiteDB constructor (Do not use).
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecAddressModel()
        {
        }

        /// <summary>
        /// Copies every field of the model one to one, and a null model throws
        /// NullReferenceException on the first read. A field added to this class must also be
        /// assigned here, or stored copies will keep it at its default.
        /// </summary>
        public CacheableNorratecAddressModel(NorratecAddressModel addressModel)
        {
            Id = addressModel.Id;
            ProvidedAddressId = addressModel.ProvidedAddressId;
            FormattedAddress = addressModel.FormattedAddress;
            MemberId = addressModel.MemberId;
            AddressName = addressModel.AddressName;
            Street = addressModel.Street;
            Building = addressModel.Building;
            Unit = addressModel.Unit;
            City = addressModel.City;
            Postcode = addressModel.Postcode;
            Country = addressModel.Country;
            State = addressModel.State;
            Position = addressModel.Position;
            ExtraDropOffInstructions = addressModel.ExtraDropOffInstructions;
            IsDefault = addressModel.IsDefault;
        }
    }
}

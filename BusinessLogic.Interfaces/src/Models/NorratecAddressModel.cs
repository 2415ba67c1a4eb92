/*
 * Holds one delivery address that can be built from four sources: an address-suggestion response,
 * a validate-address response, a member's saved delivery address, or a cached copy. Location
 * fields are read-only once constructed, while the unit, address name, building and drop-off
 * instructions stay editable and are set through SetProperty from the NotifyPropertyChanged base.
 * Each constructor fills only what its source carries, so the set of null properties shows where
 * the model came from.
 */
using ApiService.DTO.AddressProvider;
using ApiService.DTO.Member;
using BusinessLogic.Interfaces.Cache;
using NORRATEC.Interfaces.Models;
using MITAREL.Agnostics.BaseObjects;

namespace BusinessLogic.Interfaces.Models
{
    public class NorratecAddressModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the four editable properties, written only through SetProperty.
        /// </summary>
        private string _unit;
        private string _addressName;
        private string _building;
        private string _extraDropOffInstructions;

        /// <summary>
        /// Id and MemberId are only set from a saved member address or a cached copy, and stay null
        /// for suggested or validated addresses.
        /// </summary>
        public long? Id { get; }
        public long? MemberId { get; }
        /// <summary>
        /// The provider's address id, set only from a suggestion or a cached copy.
        /// </summary>
        public string ProvidedAddressId { get; }
        public string FormattedAddress { get; }
        public string Street { get; }
        public string City { get; }
        public string Postcode { get; }
        public string Country { get; }
        public string State { get; }
        public NorratecPosition Position { get; }
        /// <summary>
        /// Set only from a saved member address or a cached copy; otherwise false.
        /// </summary>
        public bool IsDefault { get; }
        public string Unit
        {
            get => _unit;
            set => SetProperty(ref _unit, value);
        }

        public string AddressName
        {
            get => _addressName;
            set => SetProperty(ref _addressName, value);
        }

        public string Building
        {
            get => _building;
            set => SetProperty(ref _building, value);
        }

        public string ExtraDropOffInstructions
        {
            get => _extraDropOffInstructions;
            set => SetProperty(ref _extraDropOffInstructions, value);
        }

        /// <summary>
        /// Copies the structured parts and coordinates of a suggestion; StructuredAddress and its
        /// Geolocation are dereferenced without checks, so a null there throws
        /// NullReferenceException.
        /// </summary>
        public NorratecAddressModel(AddressSuggestionResponse addressSuggestion)
        {
            ProvidedAddressId = addressSuggestion.AddressId;
            FormattedAddress = addressSuggestion.FormattedAddress;
            Street = addressSuggestion.StructuredAddress.Street;
            Building = addressSuggestion.StructuredAddress.BuildingNumber;
            Unit = addressSuggestion.StructuredAddress.Unit;
            City = addressSuggestion.StructuredAddress.City;
            Postcode = addressSuggestion.StructuredAddress.Postcode;
            Country = addressSuggestion.StructuredAddress.Country;
            State = addressSuggestion.StructuredAddress.State;
            Position = new NorratecPosition(
                addressSuggestion.StructuredAddress.Geolocation.Latitude,
                addressSuggestion.StructuredAddress.Geolocation.Longitude);
        }

        /// <summary>
        /// Same mapping as the suggestion constructor except that ProvidedAddressId is not copied,
        /// so a validated address carries no provider id.
        /// </summary>
        public NorratecAddressModel(ValidateAddressResponse addressSuggestion)
        {
            FormattedAddress = addressSuggestion.FormattedAddress;
            Street = addressSuggestion.StructuredAddress.Street;
            Building = addressSuggestion.StructuredAddress.BuildingNumber;
            Unit = addressSuggestion.StructuredAddress.Unit;
            City = addressSuggestion.StructuredAddress.City;
            Postcode = addressSuggestion.StructuredAddress.Postcode;
            Country = addressSuggestion.StructuredAddress.Country;
            State = addressSuggestion.StructuredAddress.State;
            Position = new NorratecPosition(
                addressSuggestion.StructuredAddress.Geolocation.Latitude,
                addressSuggestion.StructuredAddress.Geolocation.Longitude);
        }

        /// <summary>
        /// Has no formatted text or provider id, so FormattedAddress and ProvidedAddressId stay
        /// null.
        /// </summary>
        public NorratecAddressModel(MemberDeliveryAddressResponseModel addressResponse)
        {
            Id = addressResponse.Id;
            MemberId = addressResponse.MemberId;
            AddressName = addressResponse.Name;
            Street = addressResponse.Street;
            Building = addressResponse.BuildingNumber;
            Unit = addressResponse.Unit;
            State = addressResponse.State;
            City = addressResponse.City;
            Country = addressResponse.Country;
            Postcode = addressResponse.Postcode;
            // Missing coordinates fall back to 0 through GetValueOrDefault, so an address without
            // a latitude gets Position 0 on that axis rather than null.
            Position = new NorratecPosition(
                addressResponse.Latitude.GetValueOrDefault(),
                addressResponse.Longitude.GetValueOrDefault());
            ExtraDropOffInstructions = addressResponse.ExtraDropOffInstructions;
            IsDefault = addressResponse.IsDefault;
        }

        /// <summary>
        /// Restores every property of this class from the cached form, including the editable ones,
        /// which pass through SetProperty like the other constructors.
        /// </summary>
        public NorratecAddressModel(CacheableNorratecAddressModel cachedModel)
        {
            Id = cachedModel.Id;
            ProvidedAddressId = cachedModel.ProvidedAddressId;
            FormattedAddress = cachedModel.FormattedAddress;
            MemberId = cachedModel.MemberId;
            AddressName = cachedModel.AddressName;
            Street = cachedModel.Street;
            Building = cachedModel.Building;
            Unit = cachedModel.Unit;
            City = cachedModel.City;
            Postcode = cachedModel.Postcode;
            Country = cachedModel.Country;
            State = cachedModel.State;
            Position = cachedModel.Position;
            ExtraDropOffInstructions = cachedModel.ExtraDropOffInstructions;
            IsDefault = cachedModel.IsDefault;
        }
    }
}

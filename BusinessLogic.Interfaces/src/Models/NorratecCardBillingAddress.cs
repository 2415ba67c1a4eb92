/*
 * Immutable card billing address that insists on a postal code and a street; the record gives
 * value equality over its six properties.
 */
using System;

namespace BusinessLogic.Interfaces.Models
{
    public record NorratecCardBillingAddress
    {
        /// <summary>
        /// Short form for when only postal code and street are known; the other four parts become
        /// string.Empty rather than null.
        /// </summary>
        public NorratecCardBillingAddress(string postalCode, string street)
            : this(string.Empty, string.Empty, string.Empty, postalCode, street, string.Empty)
        {
        }

        public NorratecCardBillingAddress(string countryIso2Code, string stateOrProvince, string city, string postalCode,
            string street, string houseNumber)
        {
            // Only postal code and street are checked: null or "" throws ArgumentException, while
            // the other parts are stored as given, null included.
            if (string.IsNullOrEmpty(postalCode))
            {
                throw new ArgumentException("postalCode must be set");
            }

            if (string.IsNullOrEmpty(street))
            {
                throw new ArgumentException("street must be set");
            }

            CountryIso2Code = countryIso2Code;
            StateOrProvince = stateOrProvince;
            City = city;
            PostalCode = postalCode;
            Street = street;
            HouseNumber = houseNumber;
        }

        public string CountryIso2Code { get; }
        public string StateOrProvince { get; }
        public string City { get; }
        public string PostalCode { get; }
        public string Street { get; }
        public string HouseNumber { get; }
    }
}

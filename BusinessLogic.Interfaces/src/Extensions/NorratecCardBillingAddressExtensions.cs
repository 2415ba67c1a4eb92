/*
 * Converts a card billing address model into the API CardBillingAddress DTO, copying its six
 * fields as they are.
 */
using ApiService.DTO.CreditCard;

namespace BusinessLogic.Interfaces.Extensions;

public static class NorratecCardBillingAddressExtensions
{
    public static CardBillingAddress ToDto(this Models.NorratecCardBillingAddress norratecCardBillingAddress)
    {
        // A field added to either type must be assigned here too, or the DTO leaves it unset.
        return new CardBillingAddress
        {
            City = norratecCardBillingAddress.City,
            Street = norratecCardBillingAddress.Street,
            CountryIso2Code = norratecCardBillingAddress.CountryIso2Code,
            HouseNumber = norratecCardBillingAddress.HouseNumber,
            PostalCode = norratecCardBillingAddress.PostalCode,
            StateOrProvince = norratecCardBillingAddress.StateOrProvince
        };
    }
}

/*
 * The immutable result of a country choice, holding the country text and its code exactly as
 * passed in.
 */
namespace SolbeLio.CoreModule.NavigationModels;

public readonly struct CountrySelectionResultModel
{
    public string Country { get; }
    public string CountryCode { get; }
    
    public CountrySelectionResultModel(string country, string countryCode)
    {
        Country = country;
        CountryCode = countryCode;
    }
}

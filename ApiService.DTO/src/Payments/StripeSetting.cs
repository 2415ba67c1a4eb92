/*
 * Payment settings pairing an API key with a currency code.
 */
namespace ApiService.DTO.Payments;

public class StripeSetting
{
	public string ApiKey { get; set; }
	public string CurrencyCode { get; set; }
}

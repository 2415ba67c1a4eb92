/*
 * Builds and sends the Stripe token creation request, a post to the tokens segment under the v1
 * base URL with the given string under the pk_token key.
 */
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using BusinessLogic.Interfaces.PaymentProviders;
using Flurl;

namespace BusinessLogic.Services.PaymentProviders.Stripe;

public class StripeTokenService(IRequestHandler requestHandler) : IStripeTokenService
{
    public const string BaseUrl = "https://api.stripe.com/v1";

    public PostRequestInfo<string> PostTokenRequestInfo(string token)
        => new(BaseUrl.AppendPathSegment("tokens"), new Dictionary<string, string> { ["pk_token"] = token });

    /// <summary>
    /// The raw response string is returned inside the ServiceResult without parsing.
    /// </summary>
    public async Task<ServiceResult<string>> PostTokenAsync(string token)
        => await requestHandler.ExecuteAsync<string>(PostTokenRequestInfo(token));
}

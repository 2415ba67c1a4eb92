/*
 * Adds the configured Stripe API key as an OAuth bearer token to outgoing requests whose host
 * matches the Stripe API host, and passes requests to any other host through unchanged.
 */
using ApiService.Core.Interfaces;
using ApiService.Services.Subjects;
using Flurl;
using Flurl.Http;

namespace BusinessLogic.Services.PaymentProviders.Stripe;

public sealed class StripeAuthenticator(LoyaltyAppSubject loyaltyAppSubject) : IAuthenticator
{
    public string Host { get; } = new Url("https://api.stripe.com/v1").Host;

    public Task<IFlurlRequest> AuthenticateAsync(IFlurlRequest request, string? serializedData = null)
    {
        if (!request.Url.Host.Equals(Host, StringComparison.InvariantCultureIgnoreCase))
        {
            return Task.FromResult(request);
        }

        // A missing loyalty app value or missing Stripe settings both give null here and end in
        // the exception below.
        var stripePubKey = loyaltyAppSubject.Value?.AppSettings.DefaultStripeSettings?.ApiKey;

        if (stripePubKey == null)
            throw new InvalidOperationException("Stripe API key is not configured.");

        return Task.FromResult(request.WithOAuthBearerToken(stripePubKey));
    }
}

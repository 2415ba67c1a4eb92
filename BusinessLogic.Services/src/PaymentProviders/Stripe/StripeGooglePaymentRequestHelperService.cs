/*
 * Extends the base Google Pay request parameters with Stripe gateway entries, reading the Stripe
 * key from the loyalty app settings after awaiting them.
 */
using System.Text.Json.Nodes;
using ApiService.Interfaces;

namespace BusinessLogic.Services.PaymentProviders.Stripe;

public class StripeGooglePaymentRequestHelperService(ILoyaltyAppAssignment loyaltyAppAssignment) : GooglePaymentRequestHelperService
{
    protected override async Task<JsonObject> GetParametersAsync(NORRATEC.Interfaces.IGooglePayConfiguration config)
    {
        // CancellationToken.None means this wait cannot be cancelled from here.
        var settings = await loyaltyAppAssignment.WaitForLoyaltyAppAsync(CancellationToken.None);

        var parameters = await base.GetParametersAsync(config);
        parameters["stripe:version"] = "2022-11-15";
        parameters["stripe:publishableKey"] = settings.AppSettings.DefaultStripeSettings!.ApiKey;
        return parameters;
    }
}

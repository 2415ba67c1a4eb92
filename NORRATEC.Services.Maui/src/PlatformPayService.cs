/*
 * Gets payment tokens and readiness answers from Google Pay on Android. For a purchase, a helper
 * builds the payment data request JSON for the total, and the JSON goes to a separate activity.
 * The token comes back through a task completion source that the activity completes. The readiness
 * check sends a ready-to-pay request, built by the same helper, to a wallet client.
 */
using System.Text.Json.Nodes;
using Android.Content;
using Android.Gms.Wallet;
using NORRATEC.Interfaces;
using NORRATEC.Services.Maui.Platforms.Android.Helpers;
using Microsoft.Maui.ApplicationModel;
using Newtonsoft.Json.Linq;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace NORRATEC.Services.Maui;

public class PlatformPayService : IPlatformPayService
{
    private IGooglePayConfiguration _googlePayConfiguration;
    private IGooglePaymentRequestHelperService _googlePaymentRequestHelperService;

    public PlatformPayService(IGooglePayConfiguration googlePayConfiguration, IGooglePaymentRequestHelperService googlePaymentRequestHelperService)
    {
        _googlePayConfiguration = googlePayConfiguration;
        _googlePaymentRequestHelperService = googlePaymentRequestHelperService;
    }

    public async Task<Interfaces.Models.PlatformPay.PlatformPaymentToken?> GetPlatformPaymentTokenAsync(Interfaces.Models.PlatformPay.PlatformPaymentPurchaseRequest paymentPurchaseRequest)
    {
        // A null result from authorization becomes a null token rather than a wrapped empty one.
        var googlePayToken = await AuthorizePaymentAsync(paymentPurchaseRequest.Total);

        return googlePayToken is not null
            ? new Interfaces.Models.PlatformPay.PlatformPaymentToken(new Interfaces.Models.PlatformPay.NorratecGooglePayToken(googlePayToken))
            : null;
    }

    public async Task<bool> CanMakePaymentAsync()
    {
        // The client is built with the configured test-mode flag and disposed when the method
        // returns.
        using var mWalletClient = GoogleWalletHelper.GetPaymentClient(_googlePayConfiguration.IsTestModeEnabled);

        var googlePayRequest = await _googlePaymentRequestHelperService.GetReadyToPayRequestAsync(_googlePayConfiguration) as JsonObject;
        var isReadyToPayRequest = IsReadyToPayRequest.FromJson(googlePayRequest!.ToString());
        using var isReady = await mWalletClient.IsReadyToPayAsync(isReadyToPayRequest);

        return isReady.BooleanValue();
    }

    private async Task<string?> AuthorizePaymentAsync(decimal totalToPay)
    {
        var onPaymentDataLoadedTaskCompletionSource = new TaskCompletionSource<string>();
        // Stored on the activity type before the activity starts, so the activity can complete
        // this source with its result; the await below has no timeout.
        GooglePayActivity.OnPaymentDataLoadedTaskCompletionSource = onPaymentDataLoadedTaskCompletionSource;

        using var paymentActivityIntent = new Intent(Platform.CurrentActivity, typeof(GooglePayActivity));

        var paymentDataRequestJson = await _googlePaymentRequestHelperService.GetPaymentDataRequestAsync(totalToPay, _googlePayConfiguration) as JsonObject;
        paymentActivityIntent.PutExtra("paymentDataRequestJson", paymentDataRequestJson!.ToString());
        paymentActivityIntent.PutExtra("isTestModeEnabled", _googlePayConfiguration.IsTestModeEnabled);
        
        // The result does not come back from this call; it arrives through the completion source
        // awaited next.
        Platform.CurrentActivity!.StartActivityForResult(paymentActivityIntent, 991);

        var authTokenString = await onPaymentDataLoadedTaskCompletionSource.Task;
        
        // A null or empty string from the activity yields null without any JSON parsing.
        if (authTokenString.IsNullOrEmpty())
        {
            return null;
        }
        
        var parsedGoogleAuthToken = JObject.Parse(authTokenString);
        // Reads the token nested under paymentMethodData.tokenizationData; if that path is absent,
        // SelectToken returns null and so does this method.
        var token = parsedGoogleAuthToken.SelectToken("paymentMethodData.tokenizationData.token");

        return token?.ToString();
    }
}

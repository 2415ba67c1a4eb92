/*
 * Gets a Google Pay payment token and checks whether Google Pay is available, using configuration
 * resolved once at construction. A token request builds payment data JSON for the total, launches
 * GooglePayActivity with it, and awaits a TaskCompletionSource held in a static field of
 * GooglePayActivity. The returned JSON is then searched for the tokenization token, which is
 * deserialized into payment data and wrapped in a PlatformPaymentToken.
 */
using System.Threading.Tasks;
using Android.Gms.Wallet;
using NORRATEC.Android.Shared.Helpers;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models.PlatformPay;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.Json;
using Xamarin.Essentials;
using IntentExtra = Android.Content.Intent;
using NORRATEC.Extensions;

namespace NORRATEC.Android.Shared.Services
{
    /// <summary>
    /// Service for handling platform payments
    /// </summary>
    public sealed class PlatformPayService : IPlatformPayService
    {
        private readonly IGooglePayConfiguration _googlePayConfiguration;

        /// <summary>
        /// Constructor
        /// </summary>
        public PlatformPayService()
        {
            _googlePayConfiguration = NORRATEC.Extensions.Fundamentals.ServiceProvider.ResolveService<IGooglePayConfiguration>();

        }



        /// <summary>
        /// Gets a platform payment token
        /// </summary>
        /// <param name="paymentPurchaseRequest">Payment purchase request containing the total to pay</param>
        public async Task<PlatformPaymentToken> GetPlatformPaymentTokenAsync(
            PlatformPaymentPurchaseRequest paymentPurchaseRequest)
        {
            var paymentDataAsStringValue =
                await
                    AuthorizePaymentAsync(paymentPurchaseRequest.Total);


            var googlePayToken = GetGooglePayToken(paymentDataAsStringValue); 

            // When the response has no token at that path, an empty PlatformPaymentToken is
            // returned instead of an error.
            return googlePayToken.HasValue
                ? new PlatformPaymentToken(googlePayToken.Value)
                : new PlatformPaymentToken();
        }

        /// <summary>
        /// Determines whether or not the user can make payment using the platform pay method
        /// </summary>
        public async Task<bool> CanMakePaymentAsync()
        {
            using var paymentsClient =
                GoogleWalletHelper.GetPaymentClient(isTestModeEnabled: _googlePayConfiguration.IsTestModeEnabled);
            using var request = GooglePaymentRequestHelper.GetReadyToPayRequest(_googlePayConfiguration);

            // The ready-to-pay JSON object is converted through its string form into the wallet
            // request type.
            var isReadyToPayJson =
                IsReadyToPayRequest.FromJson(request.ToString());

            using var result = await paymentsClient
                .IsReadyToPayAsync(isReadyToPayJson);

            return result.BooleanValue();
        }

        private  async Task<string> AuthorizePaymentAsync(decimal totalToPay)
        {
            // The completion source is stored before the activity starts so the result can be
            // delivered to it; each call overwrites the stored source.
            var tcs = new TaskCompletionSource<string>();

            GooglePayActivity.OnPaymentDataLoadedTaskCompletionSource = tcs;

            using var intent = new IntentExtra(context: Xamarin.Essentials.Platform.CurrentActivity,
                typeof(GooglePayActivity));
           
            using var paymentDataRequest =
                GooglePaymentRequestHelper.GetPaymentDataRequest(totalToPay, _googlePayConfiguration);

            // The request JSON and the test-mode flag travel to GooglePayActivity as intent extras
            // under these keys.
            intent.PutExtra("paymentDataRequestJson", paymentDataRequest.ToString());
            intent.PutExtra("isTestModeEnabled", _googlePayConfiguration.IsTestModeEnabled);


            Xamarin.Essentials
                .Platform.CurrentActivity
                .StartActivityForResult(intent, 991);

            // This await ends only when the stored completion source receives a result or an
            // exception.
            return await tcs.Task;
        }

   

        private static NorratecGooglePayToken? GetGooglePayToken(string paymentInfoJson)
        {
            // JObject.Parse throws on text that is not JSON, and that error reaches the caller of
            // GetPlatformPaymentTokenAsync.
            var obj = JObject.Parse(paymentInfoJson);

            var token = obj.SelectToken("paymentMethodData.tokenizationData.token");

            if (token is null)
            {
                return null;
            }

            var stringToken = token.ToString();

            // The token value is itself JSON, so it is deserialized into payment data while its
            // raw string is kept alongside.
            return new NorratecGooglePayToken(JsonConvert.DeserializeObject<NorratecGooglePayPaymentData>(token.ToString()), stringToken);
        }
    }
}

/*
 * Runs a Google Pay payment sheet in its own activity and hands the result back through a static
 * task completion source. OnCreate reads the request JSON and test-mode flag from the intent,
 * OpenGooglePay starts the sheet, and its answer returns in OnActivityResult. Every exit path goes
 * through CloseActivity, which completes the shared task with the payment JSON or null and then
 * finishes the activity.
 */
using Android.Content;
using Android.Gms.Wallet;
using Android.Runtime;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using Java.Interop;
using NORRATEC.Android.Shared.Helpers;
using System.Threading.Tasks;
using Xamarin.Essentials;
using AndroidResult = Android.App.Result;
using AndroidApp = Android.App;
using AndroidFragmentApp = AndroidX.Fragment.App;

namespace NORRATEC.Android.Shared
{
    [AndroidApp.Activity(Theme = "@style/GooglePayActivityTheme", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Locked, MainLauncher = false)]
    public class GooglePayActivity : AndroidFragmentApp.FragmentActivity
    {
        private const int LoadPaymentDataRequestCode = 991;

        /// <summary>
        /// The caller awaits this, so it has to be assigned before the activity starts, because
        /// CloseActivity completes it. TrySetResult ignores any completion after the first.
        /// </summary>
        public static TaskCompletionSource<string> OnPaymentDataLoadedTaskCompletionSource { get; set; }

        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var payRequest = this.Intent?.GetStringExtra("paymentDataRequestJson");
            // Because of the null-conditional this is a nullable bool that is null only when
            // Intent is null; a missing extra gives false.
            var isTestModeEnabled = this.Intent?.GetBooleanExtra("isTestModeEnabled", false);

            if (payRequest == null || isTestModeEnabled == null)
            {
                CloseActivity();
                return;
            }

            OpenGooglePay(payRequest, (bool)isTestModeEnabled);
        }

        protected override void OnActivityResult(int requestCode, AndroidApp.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == LoadPaymentDataRequestCode)
            {
                // -1 is Android's OK result; canceled or failed results fall through and close
                // with null.
                if ((int)resultCode == -1)
                {
                    var paymentInfo = PaymentData.GetFromIntent(data);

                    var paymentDataJson = paymentInfo.ToJson();
                    CloseActivity(paymentDataJson);
                    return;
                }
            }

            CloseActivity();
        }

        private static void OpenGooglePay(string payRequest, bool isTestModeEnabled)
        {
            var paymentsClient = GoogleWalletHelper.GetPaymentClient(isTestModeEnabled);
            var paymentDataRequest = PaymentDataRequest.FromJson(payRequest);
            // The request code lets OnActivityResult pick out this sheet's answer, which is
            // delivered to Platform.CurrentActivity.
            AutoResolveHelper.ResolveTask(paymentsClient.LoadPaymentData(paymentDataRequest), Platform.CurrentActivity, LoadPaymentDataRequestCode);
        }

        private void CloseActivity(string paymentInfo = null)
        {
            OnPaymentDataLoadedTaskCompletionSource.TrySetResult(paymentInfo);
            Finish();
        }
    }
}

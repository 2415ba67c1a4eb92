/*
 * Shows a Google Pay payment sheet and hands its result back to waiting code through a static
 * TaskCompletionSource. The launching code sets OnPaymentDataLoadedTaskCompletionSource, then
 * starts the activity with a JSON payment request and a test-mode flag as intent extras. OnCreate
 * loads the payment data and lets AutoResolveHelper show the sheet, and its outcome returns
 * through OnActivityResult under request code 991. Both the early exit in OnCreate and
 * OnActivityResult complete the source, with the payment data JSON on success or null otherwise,
 * and finish the activity.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Tasks;
using Android.Gms.Wallet;
using Android.OS;
using AndroidX.Fragment.App;
using Microsoft.Maui.ApplicationModel;
using MITAREL.Agnostics.Abstractions.Logging;
using NORRATEC.Services.Maui.Platforms.Android.Helpers;
using Activity = Android.App.Activity;

namespace NORRATEC.Services.Maui;

[Activity(Theme = "@style/GooglePayActivityTheme", ScreenOrientation = ScreenOrientation.Locked, MainLauncher = false)]
public class GooglePayActivity : FragmentActivity
{
	public static TaskCompletionSource<string> OnPaymentDataLoadedTaskCompletionSource { get; set; }

	public const int PaymentActivityRequestResultCode = 991;

	protected override void OnCreate(Bundle savedInstanceState)
	{
		base.OnCreate(savedInstanceState);

		var paymentRequest = Intent?.GetStringExtra("paymentDataRequestJson");
		var isTestModeEnabled = Intent?.GetBooleanExtra("isTestModeEnabled", false);

		// Without a request JSON the sheet is never shown, and the waiting caller receives null.
		if (paymentRequest is null || isTestModeEnabled is null)
		{
			CloseActivity();
			return;
		}

		OpenGooglePay(paymentRequest, isTestModeEnabled.Value);
	}

	protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
	{
		base.OnActivityResult(requestCode, resultCode, data);

		if (requestCode == PaymentActivityRequestResultCode && resultCode == Result.Ok)
		{
			var test = PaymentData.GetFromIntent(data).ToJson();
			CloseActivity(test);
		}
		else
		{
			CloseActivity();
		}
	}

	private void OpenGooglePay(string payRequest, bool isTestModeEnabled)
	{
		var paymentsClient = GoogleWalletHelper.GetPaymentClient(isTestModeEnabled);
		var paymentDataRequest = PaymentDataRequest.FromJson(payRequest);
		var task = paymentsClient.LoadPaymentData(paymentDataRequest);

		task.AddOnFailureListener(new FailListener());
		AutoResolveHelper.ResolveTask(task, Platform.CurrentActivity, PaymentActivityRequestResultCode);
	}

	private void CloseActivity(string paymentInfo = null)
	{
		// TrySetResult ignores a second completion; the property must be set before the activity
		// is launched.
		OnPaymentDataLoadedTaskCompletionSource.TrySetResult(paymentInfo);
		Finish();
	}

	private class FailListener : Java.Lang.Object, IOnFailureListener
	{
		public void OnFailure(Java.Lang.Exception e)
		{
			// Failures that require a resolution are not logged; every other failure is logged as
			// a warning.
			if (e is Android.Gms.Common.Apis.ResolvableApiException { StatusCode: Android.Gms.Common.Apis.CommonStatusCodes.ResolutionRequired })
			{
				return;
			}
			MitarelStaticLogger.Warning(e);
		}
	}
}

/*
 * Builds a Google Pay payments client for the app context, choosing the test or production wallet
 * environment from a flag.
 */
using Android.Gms.Wallet;
using Microsoft.Maui.ApplicationModel;

namespace NORRATEC.Services.Maui.Platforms.Android.Helpers;

public static class GoogleWalletHelper
{
    public static PaymentsClient GetPaymentClient(bool isTestModeEnabled)
    {
        // The options wrapper is disposed when the method returns, after GetPaymentsClient has
        // used it to build the client.
        using var walletOptions = GetWalletOptions(isTestModeEnabled);

        return WalletClass.GetPaymentsClient(Platform.AppContext, walletOptions);
    }

    private static WalletClass.WalletOptions GetWalletOptions(bool isTestModeEnabled)
    {
        return new WalletClass.WalletOptions.Builder()
            .SetEnvironment(isTestModeEnabled ? WalletConstants.EnvironmentTest : WalletConstants.EnvironmentProduction)
            .Build();
    }
}

// Stand-in for the Android implementation of IPlatformPayService (NORRATEC.Services.Maui's PlatformPayService, Google Pay): no wallet on this machine, so it cannot pay and every payment ends cancelled (no token).
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models.PlatformPay;

namespace AndroidServices;

public class PlatformPayService : IPlatformPayService
{
    public Task<PlatformPaymentToken?> GetPlatformPaymentTokenAsync(PlatformPaymentPurchaseRequest paymentPurchaseRequest)
        => Task.FromResult<PlatformPaymentToken?>(null);

    public Task<bool> CanMakePaymentAsync() => Task.FromResult(false);
}

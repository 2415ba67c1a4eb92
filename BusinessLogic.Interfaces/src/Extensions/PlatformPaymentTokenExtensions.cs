/*
 * Builds a payment request from a purchase total and whichever wallet token is present, or null if
 * neither is.
 */
using BusinessLogic.Interfaces.Models;
using NORRATEC.Interfaces.Models.PlatformPay;

namespace BusinessLogic.Interfaces.Extensions
{
  public static class PlatformPaymentTokenExtensions
  {
    public static NorratecPaymentRequestModel? ToNorratecPaymentRequestModel(this PlatformPaymentToken platformPaymentToken, PlatformPaymentPurchaseRequest purchaseRequest)
    {
      // Apple Pay is checked first, so it wins when both tokens are set.
      if (platformPaymentToken.ApplePayToken is { } norratecApplePayToken)
      {
        return new(purchaseRequest.Total, norratecApplePayToken);
      }
      else if (platformPaymentToken.GooglePayToken is { } norratecGooglePayToken)
      {
        return new(purchaseRequest.Total, norratecGooglePayToken);
      }

      return null;
    }
  }
}

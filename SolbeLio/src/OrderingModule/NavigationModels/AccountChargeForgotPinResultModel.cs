/*
 * Navigation result telling the caller whether a forgot-PIN request was sent.
 */
namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct AccountChargeForgotPinResultModel
{
    public bool ForgotPinSent { get; }


    public AccountChargeForgotPinResultModel(bool forgotPinSent)
    {
        ForgotPinSent = forgotPinSent;
    }
}

/*
 * Navigation result carrying only whether the account-charge PIN step succeeded.
 */
namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct AccountChargePinResultModel
{
    public bool IsSuccess { get; }


    public AccountChargePinResultModel(bool isSuccess)
    {
        IsSuccess = isSuccess;
    }
}

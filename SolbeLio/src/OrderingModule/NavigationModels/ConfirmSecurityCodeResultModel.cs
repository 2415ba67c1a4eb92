/*
 * Result of security-code confirmation. Callers must handle a null SecurityCode.
 */
namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct ConfirmSecurityCodeResultModel
{
    public string? SecurityCode { get; }


    public ConfirmSecurityCodeResultModel(string? securityCode)
    {
        SecurityCode = securityCode;
    }
}

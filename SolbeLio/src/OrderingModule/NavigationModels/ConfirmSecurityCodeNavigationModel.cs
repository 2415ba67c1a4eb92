/*
 * Input for the security-code confirmation screen: the card's display name and card type, both
 * fixed at construction.
 */
using ApiService.DTO.Enums;

namespace SolbeLio.OrderingModule.NavigationModels;

public class ConfirmSecurityCodeNavigationModel
{
    public string CardDisplayName { get; }
    public CreditCardType CardType { get; }


    public ConfirmSecurityCodeNavigationModel(string cardDisplayName, CreditCardType cardType)
    {
        CardDisplayName = cardDisplayName;
        CardType        = cardType;
    }
}

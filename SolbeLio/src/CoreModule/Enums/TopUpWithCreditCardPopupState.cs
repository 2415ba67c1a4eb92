/*
 * States of the credit card top-up popup; SelectAmount is the default 0.
 */
namespace SolbeLio.CoreModule.Enums;

public enum TopUpWithCreditCardPopupState
{
    SelectAmount = 0,
    EnterAmount = 1,
    SelectCard = 2,
    AddCard = 3
}

/*
 * Two card popup views; AddNewCardView is zero and so the default.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum ChooseCardPopupState
{
    AddNewCardView,
    ChooseCardView
}

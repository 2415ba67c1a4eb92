/*
 * Two popup states; CardsListView is zero and so the default.
 */
namespace SolbeLio.ProfileModule.Enums;

public enum MyCardsPopupState
{
    CardsListView,
    AddNewCardView
}

/*
 * Two popup states; Cart is zero and so the default.
 */
namespace SolbeLio.OrderingModule.Enums
{
    public enum OrderSummaryPopupState
    {
        Cart,
        Checkout
    }
}

/*
 * Returns an entered promo code with the order recalculated for it. The order may be null and,
 * unlike the code, can be replaced after construction.
 */
using ApiService.DTO.OnlineOrder;

namespace SolbeLio.OrderingModule.NavigationModels;

public class AddPromoCodeResultModel
{
    public string PromoCode { get; }

    public OnlineOrderBusinessModel? RecalculatedOrder { get; set; }


    public AddPromoCodeResultModel(string promoCode, OnlineOrderBusinessModel? recalculatedOrder)
    {
        PromoCode       = promoCode;
        RecalculatedOrder = recalculatedOrder;
    }
}

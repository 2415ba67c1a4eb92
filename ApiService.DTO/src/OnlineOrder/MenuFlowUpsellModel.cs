/*
 * Upsell products offered for the menu flow given by UpsellMenuFlowId.
 */
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder;

public class MenuFlowUpsellModel
{
	public int UpsellMenuFlowId { get; set; }

	public IEnumerable<MenuFlowUpsellProductModel> AvailableUpsellProducts { get; set; }
}

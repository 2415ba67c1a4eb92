/*
 * Copies a scheduled menu-flow price from the product DTO into read-only properties; a missing
 * discount becomes 0.
 */
using ApiService.DTO.Product;

namespace BusinessLogic.Core.Models
{
  public class NorratecScheduledPriceModel
  {
    public int MenuFlowId { get; }

    public string Name { get; }

    public decimal ScheduledPrice { get; }

    public decimal OriginalPrice { get;  }

    public decimal DiscountAmount { get;  }

    public NorratecScheduledPriceModel(ScheduledPriceDetails scheduleDetails)
    {
      MenuFlowId = scheduleDetails.MenuflowID;
      Name = scheduleDetails.MenuFlowName;
      ScheduledPrice = scheduleDetails.ScheduledPrice;
      OriginalPrice = scheduleDetails.OriginalPrice;
      // A null DiscountAmount is stored as 0, so callers never see null.
      DiscountAmount = scheduleDetails.DiscountAmount.GetValueOrDefault(0);
    }

  }
}

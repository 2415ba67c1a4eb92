/*
 * Summary row for one active online order in a listing: id and sale name, the added, ordered and
 * pick-up times, location, device, optional clerk, product and menu flow count, totals and two
 * refund flags.
 */
using System;

namespace ApiService.DTO.OnlineOrder;

public class ActiveOnlineOrdersModel
{
    public int Id { get; set; }

    public string SaleName { get; set; }

    public DateTime AddedDate { get; set; }

    public DateTime PickUpDate { get; set; }

    public DateTime OrderedDate { get; set; }

    public int LocationNo { get; set; }

    public string LocationFriendlyName { get; set; }

    public string DeviceId { get; set; }

    /// <summary>
    /// Nullable, so a row can carry no clerk.
    /// </summary>
    public int? ClerkId { get; set; }

    public int TotalProductAndMenuFlowCount { get; set; }

    /// <summary>
    /// Return total excluding tax
    /// </summary>
    public decimal TotalSaleEx { get; set; }

    /// <summary>
    /// return total including tax
    /// </summary>
    public decimal TotalSale { get; set; }

    public bool HasRefundedItems { get; set; }

    public bool IsRefundOrder { get; set; }
}

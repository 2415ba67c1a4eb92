/*
 * Filters and paging for a query of active online orders. Because this is a struct, a default
 * instance has null collections and strings and no OrderId or ClerkId.
 */
using System.Collections.Generic;
using ApiService.DTO.Args;
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder;

public struct ActiveOnlineOrdersRequestModel
{
    public IEnumerable<int> LocationNumbers { get; set; }

    public string SaleName { get; set; }

    public long? OrderId { get; set; }

    public string DeviceId { get; set; }

    public long? ClerkId { get; set; }

    public IEnumerable<OnlineOrderStatus> Statuses { get; set; }

    public PagingArgs PagingArgs { get; set; }
}

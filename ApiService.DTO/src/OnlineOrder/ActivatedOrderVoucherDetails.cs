/*
 * Describes a voucher after it is activated on an online order: its name, code, ids, mode and
 * type, plus the added product PLUs, an optional activated menu flow, and an order-level or
 * item-level discount.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder;

public class ActivatedOrderVoucherDetails
{
    public string VoucherName { get; set; }
    public string VoucherCode { get; set; }
    public long? ActivatedEntityId { get; set; }
    public int VoucherId { get; set; }
    public long? VoucherIssueId { get; set; }
    public VoucherMode Mode { get; set; }
    public IEnumerable<long> AddedVoucherProductsPLUs { get; set; }
    public int? ActivatedMenuFlow { get; set; }
    public OnlineOrderDiscount ActivatedOrderDiscount { get; set; }
    public OnlineOrderItemDiscount ActivatedItemDiscount { get; set; }
    public VoucherTypeEnum VoucherType { get; set; }
}

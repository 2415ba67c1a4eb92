/*
 * One menu flow on a loyalty app transaction, with its name, description and notes, its Total,
 * TotalGross, TotalTax and DiscountValue, and the products it contains.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Transactions;

public class LoyaltyAppTransactionMenuFlow {
    public int MenuFlowId { get; set; }
    public string CustomerFriendlyName { get; set; }
    public string MenuFlowDescription { get; set; }
    public string Notes { get; set; }
    public decimal Total { get; set; }
    public decimal TotalGross { get; set; }
    public decimal TotalTax { get; set; }
    public decimal DiscountValue { get; set; }
    public IEnumerable<LoyaltyAppTransactionProduct> MenuFlowProducts { get; set; }
}

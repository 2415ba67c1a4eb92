/*
 * One product line in a loyalty app transaction: ids, display texts, a float quantity, and Total,
 * TotalGross, TotalTax and DiscountValue amounts.
 */
namespace ApiService.DTO.Transactions;

public class LoyaltyAppTransactionProduct {
    public long ProductID { get; set; }
    public long PLU { get; set; }
    public string POSDisplay { get; set; }
    public string ProductDescription { get; set; }
    public float Quantity { get; set; }
    public decimal Total { get; set; }
    public decimal TotalGross { get; set; }
    public decimal TotalTax { get; set; }
    public decimal DiscountValue { get; set; }
}

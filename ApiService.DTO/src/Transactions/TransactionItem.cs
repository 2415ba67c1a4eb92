/*
 * One line of a transaction: item, product and PLU ids, float quantity, amounts, cost and menu
 * flow data.
 */
namespace ApiService.DTO.Transactions;

public class TransactionItem {
    public long ItemID { get; set; }
    public long ProductID { get; set; }
    public long PLU { get; set; }
    public float Quantity { get; set; }
    public decimal Total { get; set; }
    public decimal TotalGross { get; set; }
    public decimal TotalTax { get; set; }
    public decimal DiscountValue { get; set; }
    public short MenuFlowID { get; set; }
    public decimal Cost { get; set; }
    /// <summary>
    /// Nullable, unlike MenuFlowID, which is a plain short and always holds a value.
    /// </summary>
    public short? MenuFlowActivationIndex { get; set; }
}

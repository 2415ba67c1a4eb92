/*
 * A past transaction as shown in the loyalty app. It holds the id, location names and address,
 * totals, date, barcode, order and receipt numbers, and the products and menu flows in the sale.
 */
using System;
using System.Collections.Generic;

namespace ApiService.DTO.Transactions;

public class LoyaltyAppTransactionModel {
    public long TransactionId { get; set; }
    public int LocationNo { get; set; }
    public string LocationFriendlyName { get; set; }
    public string LocationDescription { get; set; }
    public string LocationNotes { get; set; }
    public string LocationStreetAddress { get; set; }
    public string LocationSuburb { get; set; }
    public string LocationState { get; set; }
    public string LocationPostCode { get; set; }
    public decimal Total { get; set; }
    public decimal TotalGross { get; set; }
    public decimal TaxTotal { get; set; }
    public DateTime Date { get; set; }
    public string Barcode { get; set; }
    /// <summary>
    /// A nullable double, so a transaction may have no order number.
    /// </summary>
    public double? OrderNumber { get; set; }
    public int ReceiptNumber { get; set; }
    public IEnumerable<LoyaltyAppTransactionProduct> TransactionProducts { get; set; }
    public IEnumerable<LoyaltyAppTransactionMenuFlow> TransactionMenuFlows { get; set; }
}

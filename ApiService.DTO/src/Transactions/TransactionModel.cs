/*
 * A full transaction record: ids, terminal, venue and location, date, clerk, totals and sale type,
 * line items and an editable flag. It also holds member details, points, bump time, an external
 * clerk id and an optional order type.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Transactions;

public class TransactionModel {
    public long TransactionId { get; set; }
    public int ReceiptNo { get; set; }
    public string TerminalName { get; set; }
    public long TerminalNo { get; set; }
    public string VenueName { get; set; }
    public string Location { get; set; }
    public int LocationNo { get; set; }
    public DateTime Date { get; set; }
    public string Clerk { get; set; }
    public long ClerkId { get; set; }

    public decimal Total { get; set; }

    public SaleType SaleType { get; set; }

    public decimal TotalGross { get; set; }
    public decimal TaxTotal { get; set; }
    public IEnumerable<TransactionItem> TransactionItems { get; set; }
    public bool IsEditable { get; set; }

    public long MemberId { get; set; }
    public long MemberCardNumber { get; set; }
    public string Barcode { get; set; }
    /// <summary>
    /// Points and BumpedTimeInSeconds are floats, unlike the decimal money totals.
    /// </summary>
    public float Points { get; set; }
    public float BumpedTimeInSeconds { get; set; }
    public string ExternalClerkId { get; set; }
    /// <summary>
    /// Nullable, so a transaction may carry no order type.
    /// </summary>
    public int? OrderTypeID { get; set; }
}

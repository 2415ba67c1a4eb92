/*
 * One payment on an order: provider, amount, external transaction id, paid time, account type and
 * state, plus optional card details and reference strings.
 */
using System;
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder;

public class LocalPaymentModel
{
    public PaymentProvider PaymentProvider { get; set; }

    public decimal Value { get; set; }

    public string ExternalTransactionId { get; set; }

    public DateTime PaidDate { get; set; }
    public string AccountType { get; set; }
    public LocalPaymentState State { get; set; }

    public CreditCardType? CardType { get; set; }
    /// <summary>
    /// Held as an int, so last digits such as 0042 are stored as 42 and need padding to four places
    /// for display.
    /// </summary>
    public int? Last4Digits { get; set; }
    public string RRN { get; set; }
    public string TID { get; set; }
}

/*
 * One account charge transaction on an online order, identified by a Guid, with its status,
 * amount, creation time, account provider and a user-facing error message.
 */
using System;
using ApiService.DTO.Enums;
using Newtonsoft.Json;

namespace ApiService.DTO.OnlineOrder;

public class OnlineOrderAccountChargeTransactionModel
{
    public Guid TransactionId { get; set; }
    
    public OrderTransactionStatus TransactionStatus { get; set; }

    public decimal Amount { get; set; }
    
    public string UserFriendlyErrorMessage { get; set; }   
    
    public DateTime CreatedDate { get; set; }
    
    public AccountProviderType AccountProvider { get; set; }
}

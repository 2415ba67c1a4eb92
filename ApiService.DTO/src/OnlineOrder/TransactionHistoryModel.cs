/*
 * Groups transactions by kind into three lists: payment provider, online order account charge and
 * pay-by-points. Each list is nullable independently of the others.
 */
namespace ApiService.DTO.OnlineOrder;

public class TransactionHistoryModel
{
    public IEnumerable<PaymentProviderTransaction>? PaymentProviderTransactions { get; set; }
    public IEnumerable<OnlineOrderAccountChargeTransactionModel>? OnlineOrderAccountChargeTransactions { get; set; }
    public IEnumerable<OnlineOrderPayByPointsTransaction>? OnlineOrderPayByPointsTransactions { get; set; }
}

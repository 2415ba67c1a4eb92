using System;
using System.Threading.Tasks;
using ApiService.DTO.AccountProvider;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// Account-provider operations kept apart from the payment business logic.
  /// </summary>
  public interface IAccountProviderBusinessLogic
  {
    /// <summary>
    /// Adds balance to an Accounting Provider account.
    /// </summary>
    [Obsolete("Please use the TopUpWithCardAsync from the IPaymentBusinessLogic instead")]
    Task<bool> TopUpAsync(CreditCardAccountTopUpBusinessModel payload);
  }
}

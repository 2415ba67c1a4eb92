using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.DTO.CreditCard;
using BusinessLogic.Interfaces.Models;
using MITAREL.Agnostics.Abstractions.Flow;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// The member's saved cards: list, add (tokenized with the payment provider) and remove.
  /// </summary>
  public interface ICreditCardBusinessLogic
  {
    /// <summary>
    /// Gets the member's saved cards
    /// </summary>
    Task<Result<IEnumerable<CreditCardBusinessModel>, Error>> GetCreditCardsAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Exchanges the card details for the payment provider's card token
    /// </summary>
    /// <param name="locationNo">(Optional) Location whose gateway settings apply</param>
    Task<Result<string, Error>> TokenizeCardAsync(NorratecCardModel cardModel, int? locationNo, CancellationToken cancellationToken);

    /// <summary>
    /// Tokenizes the card and saves it to the member
    /// </summary>
    Task<Result<CreditCardBusinessModel, Error>> AddCreditCardAsync(NorratecCardModel cardModel, int? locationNo, CancellationToken cancellationToken);

    /// <summary>
    /// Removes a saved card
    /// </summary>
    Task<bool> RemoveCreditCardAsync(long creditCardId);
  }
}

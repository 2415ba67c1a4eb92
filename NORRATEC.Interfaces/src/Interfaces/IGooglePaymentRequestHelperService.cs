using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace NORRATEC.Interfaces;

/// <summary>
/// Builds the JSON requests of the Google Pay API.
/// </summary>
public interface IGooglePaymentRequestHelperService
{
    /// <summary>
    /// The IsReadyToPayRequest: which cards and authentication methods are allowed.
    /// </summary>
    Task<JsonNode> GetReadyToPayRequestAsync(IGooglePayConfiguration configuration);

    /// <summary>
    /// The PaymentDataRequest for the given total.
    /// </summary>
    Task<JsonNode> GetPaymentDataRequestAsync(decimal totalToPay, IGooglePayConfiguration configuration);
}

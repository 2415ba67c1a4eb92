namespace ApiService.DTO.OnlineOrder.MessageOnArrival;

/// <summary>
/// One piece of information the customer is asked for on arrival.
/// </summary>
public class MessageOnArrivalDetailToCollectModel
{
    public int Id { get; set; }

    /// <summary>
    /// Name that's presented on the app
    /// </summary>
    public string CustomerFriendlyName { get; set; } = default!;

    /// <summary>
    /// Description that appears under 'Name' on the app
    /// </summary>
    public string? CustomerFriendlyDescription { get; set; }

    /// <summary>
    /// Name displayed in the Kms window
    /// </summary>
    public string KmsName { get; set; } = default!;

    /// <summary>
    /// Used for clerk display purpose only
    /// </summary>
    public MessageOnArrivalType DataType { get; set; }

    /// <summary>
    /// Sort position of this detail among the others.
    /// </summary>
    public int DisplayIndex { get; set; }

    /// <summary>
    /// Required flag tells the KMS that it should enforce the clerk
    /// input on this particular message detail, otherwise shows it
    /// as optional detail to collect
    /// </summary>
    public bool IsRequired { get; set; }

    /// <summary>
    /// Only affect the availability on app
    /// </summary>
    public int[] OrderTypesIDs { get; set; } = default!;
}

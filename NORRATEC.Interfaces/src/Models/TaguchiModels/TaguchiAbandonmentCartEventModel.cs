namespace NORRATEC.Interfaces.Models.TaguchiModels;

/// <summary>
/// The data of an abandoned cart (sent as a cart abandonment event); serialized to JSON as the event's data.
/// </summary>
public sealed record TaguchiAbandonmentCartEventModel;

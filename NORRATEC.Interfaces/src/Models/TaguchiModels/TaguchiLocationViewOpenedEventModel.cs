namespace NORRATEC.Interfaces.Models.TaguchiModels;

/// <summary>
/// The data of an opened location view (sent as a view event); serialized to JSON as the event's data.
/// </summary>
public sealed record TaguchiLocationViewOpenedEventModel;

namespace NORRATEC.Interfaces;

/// <summary>
/// A change of the cart's content, with the number of items in the cart after it.
/// </summary>
public interface ICartChangedArgs
{
    int TotalCount { get; }
}

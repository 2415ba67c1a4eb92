/*
 * Minimal product view: name, id, optional category and quantity.
 */
namespace BusinessLogic.Core.Interfaces
{
    public interface INorratecProduct
    {
        string Name { get; }
        long Id { get; }
        long? CategoryId { get; }
        int Quantity { get; }
    }
}

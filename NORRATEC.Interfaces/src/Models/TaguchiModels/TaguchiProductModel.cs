namespace NORRATEC.Interfaces.Models.TaguchiModels;

/// <summary>
/// A cart line as Taguchi (marketing) receives it: the product or menu flow id, its value, how many
/// and what kind of line it is.
/// </summary>
public class TaguchiProductModel
{
    public TaguchiProductModel(long productId, decimal value, int quantity, TaguchiCartItemType type)
    {
        ProductId = productId;
        Value = value;
        Quantity = quantity;
        Type = type;
    }

    public long ProductId { get; }

    public decimal Value { get; }

    public int Quantity { get; }

    public TaguchiCartItemType Type { get; }
}

/*
 * Struct linking a product id to one modifier's id and name.
 */
namespace ApiService.DTO.Product;

public struct ProductModifier
{
    public long ProductId { get; set; }
    public int ModifierId { get; set; }
    public string Modifier { get; set; }
}

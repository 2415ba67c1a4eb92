/*
 * Basic product details held in a struct, so each assignment copies the id, PLU and text fields.
 */
namespace ApiService.DTO.Product;

public struct ProductModel
{
    public long ProductId { get; set; }

    public string Name { get; set; }

    public long PLU { get; set; }

    public string ProductDescription { get; set; }

    public string POSDisplay { get; set; }

    public string ProductInformation { get; set; }

    public string ProductNotes { get; set; }
}

/*
 * Id and description pair used to look up a product category.
 */
namespace ApiService.DTO.Product;

public class ProductCategoryLookupModel
{
    public int Id { get; set; }
    public string Description { get; set; }
}

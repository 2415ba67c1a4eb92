/*
 * Master product category with a description and three GL code fields.
 */
namespace ApiService.DTO.Product;

public class ProductMasterCategoryModel
{
    public int Id { get; set; }
    public string Description { get; set; }
    public string GlCode { get; set; }
    public string SecondaryGlCode { get; set; }
    public string ThirdGlCode { get; set; }
}

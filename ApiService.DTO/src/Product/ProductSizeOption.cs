/*
 * One size choice for a product, with size and serving text, product name, ids, price, exclusion
 * state, availability and energy data.
 */
using ApiService.DTO.Energy;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Product;

public class ProductSizeOption
{
    public string SizeName { get; set; }
    public string ServingSizeText { get; set; }
    public string ProductName { get; set; }
    [Newtonsoft.Json.JsonProperty("PLU")]
    public long Plu { get; set; }
    public long ProductId { get; set; }

    public long OriginalProductId { get; set; }
    public decimal Price { get; set; }
    /// <summary>
    /// Obsolete in favour of EnergyModel, so each use is flagged at build time, and new code reads
    /// EnergyModel instead.
    /// </summary>
    [System.Obsolete("Please use EnergyModel instead")]
    public decimal? Kilojoules { get; set; }
    public ProductExclusionState ExclusionState { get; set; }

    public ProductSizingOptionAvailability SizingOptionAvailability { get; set; }

    public EnergyModel EnergyModel { get; set; }
}

/*
 * A product lookup result: ids, category, optional price, display names, and both a single Barcode
 * and a Barcodes collection.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Product;

public class ProductLookupModel
{
    public long Id { get; set; }
    public long PLU { get; set; }
    public int CategoryId { get; set; }
    public decimal? Price { get; set; }
    public string DisplayName { get; set; }
    public string Barcode { get; set; }
    public IEnumerable<string> Barcodes { get; set; }
    public string PosDisplayName { get; set; }
}

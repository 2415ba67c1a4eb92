/*
 * A restriction over sets of categories, families and products, with an optional minimum and
 * maximum quantity and a customer-facing name and description.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Product;

public class ProductRestriction
{
    public IEnumerable<long> CategoryIds { get; set; }
    public IEnumerable<int> FamilyIds { get; set; }
    public IEnumerable<long> ProductIds { get; set; }
    public int? MinQty { get; set; }
    public int? MaxQty { get; set; }
    public string CustomerFriendlyName { get; set; }
    public string CustomerFriendlyDescription { get; set; }
}

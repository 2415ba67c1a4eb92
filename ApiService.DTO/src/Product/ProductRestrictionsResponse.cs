/*
 * Wraps the collection of product restrictions returned to a caller.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Product;

public class ProductRestrictionsResponse
{
    public IEnumerable<ProductRestriction> Restrictions  { get; set; }
}

/*
 * Copies a ProductRestriction DTO into a read-only model with product and category id lists, a
 * display name and optional minimum and maximum quantities, all set once by the constructor.
 */
using ApiService.DTO.Product;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic.Core.Models.Cart
{
    public class NorratecProductRestriction
    {
        public IReadOnlyList<long> ProductIds { get; }

        public IReadOnlyList<long> CategoryIds { get; }

        public string CustomerFriendlyName { get; }

        public int? MinimumQuantity { get; }

        public int? MaximumQuantity { get; }

        public NorratecProductRestriction(ProductRestriction productRestriction)
        {
            // A null id collection in the DTO becomes an empty list, so readers of ProductIds and
            // CategoryIds never need a null check.
            ProductIds = productRestriction.ProductIds?.ToList() ?? new List<long>(0);
            CategoryIds = productRestriction.CategoryIds?.ToList() ?? new List<long>(0);
            CustomerFriendlyName = productRestriction.CustomerFriendlyName;
            MinimumQuantity = productRestriction.MinQty;
            MaximumQuantity = productRestriction.MaxQty;
        }
    }
}

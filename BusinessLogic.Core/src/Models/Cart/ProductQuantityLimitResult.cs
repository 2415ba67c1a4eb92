/*
 * Holds the outcome of a quantity limit check: status, limit type, product and restriction, all
 * set once.
 */
using BusinessLogic.Core.Interfaces;

namespace BusinessLogic.Core.Models.Cart
{
    public class ProductQuantityLimitResult
    {
        public QuantityLimitStatus Status { get; }

        public QuantityLimitType Type { get; }

        public INorratecProduct Product { get; }

        public NorratecProductRestriction ProductRestriction { get; }

        public string Message { get; }

        /// <summary>
        /// Arguments come as status, restriction, type, product, which is not the property order.
        /// </summary>
        public ProductQuantityLimitResult(QuantityLimitStatus status, NorratecProductRestriction productRestriction, QuantityLimitType type, INorratecProduct product)
        {
            Status = status;
            ProductRestriction = productRestriction;
            Type = type;
            Product = product;
        }
    }
}

/*
 * Keeps the ProductId and Plu of one size choice, copied unchanged from the API size option.
 */
#nullable enable
using ApiService.DTO.Product;

namespace SolbeLio.OrderingModule.Models.OnlineMenu
{
	public class OnlineMenuItemSizeOption
	{
		public long ProductId { get; }
		public long Plu { get; }

		public OnlineMenuItemSizeOption(ProductSizeOption productSizeOption)
		{
			ProductId = productSizeOption.ProductId;
			Plu = productSizeOption.Plu;
		}
	}
}

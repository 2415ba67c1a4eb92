/*
 * Adapts a dashboard tile and an optional virtual brand into an IProductToDisplay whose Type is
 * fixed to ForYou. Without a brand, the colour and badge stay null, only the first tile image is
 * used, and dietary tags are mapped lazily into DietaryTag objects.
 */
using System.Drawing;
using ApiService.DTO.Dietary;
using ApiService.DTO.LoyaltyApp;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Interfaces;

namespace SolbeLio.HomeModule.DesignModels;

public class ForYouSectionTileDesignModel : IProductToDisplay
{
	public long? MenuFlowId { get; }
	public long? ProductId { get; }//The Official ProductId of the Item
	public string CustomerFriendlyName { get; }
	public Color? IconColor { get; }
	public Uri? Image { get; }
	public Uri? IconImage { get; }
	public IEnumerable<DietaryTag> DietaryTags { get; }
	public ProductToDisplayType Type { get; } = ProductToDisplayType.ForYou;

	public ForYouSectionTileDesignModel(LoyaltyAppDashboardForYouSectionTileModel tileModel, SolbeLioVirtualBrand? virtualBrand)
	{
		CustomerFriendlyName = tileModel.CustomerFriendlyName;
		// Both ternaries only copy the nullable value through unchanged.
		MenuFlowId = tileModel.MenuFlowId is null ? default(long?) : tileModel.MenuFlowId;
		ProductId = tileModel.ProductId is null ? default(long?) : tileModel.ProductId;
		IconColor = virtualBrand?.BrandColor;
		IconImage = virtualBrand?.BadgeImage;
		Image = tileModel.Images?.FirstOrDefault()?.ImageUrl;

		// A null tag list becomes an empty sequence, so consumers never see null here.
		DietaryTags = tileModel.DietaryTags?.Select(loyaltyAppDietaryTag => new DietaryTag
		{
			Id = loyaltyAppDietaryTag.Id,
			Name = loyaltyAppDietaryTag.Name,
			CustomerFriendlyIconText = loyaltyAppDietaryTag.CustomerFriendlyIconText
		}) ?? Enumerable.Empty<DietaryTag>();
	}
}

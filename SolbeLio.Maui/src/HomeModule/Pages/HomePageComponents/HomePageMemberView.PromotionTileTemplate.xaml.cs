/*
 * Builds the item template for the member home page's promotion tiles. Each tile binds its title,
 * description and list image URL from its promotion item and passes that item as its command
 * parameter.
 */
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.HomeModule.Components.Promotion;
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageMemberView
{
	private static DataTemplate CreatePromotionTileTemplate()
	{
		return new DataTemplate(() =>
		{
			var promotionTile = new PromotionTile();
			promotionTile.SetBinding(PromotionTile.TitleProperty, nameof(SolbeLioPromotion.Title));
			promotionTile.SetBinding(PromotionTile.DescriptionProperty, nameof(SolbeLioPromotion.Description));
			promotionTile.SetBinding(PromotionTile.ImageProperty, "ListImage.Url");
			// The tile's binding context is the promotion, so the tap command is taken from the
			// nearest ancestor HomeViewModel binding context.
			promotionTile.SetBinding(PromotionTile.CommandProperty, new Binding(nameof(HomeViewModel.PromotionTappedCommand), source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
			promotionTile.SetBinding(PromotionTile.CommandParameterProperty, ".");
			return promotionTile;
		});
	}
}

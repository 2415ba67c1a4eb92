#pragma warning disable CS1591
#pragma warning disable CS1573

using CommunityToolkit.Maui.Markup;
using Microsoft.Maui.Controls.Shapes;
using Color = Microsoft.Maui.Graphics.Color;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
	public partial record CardRewardItemTile(
		Style ItemTextStyle,
		Color ItemTextColor,
		Style PriceTextStyle,
		Color PriceTextColor,
		Color FreeProductPriceTextColor,
		Style DescriptionTextStyle,
		Color DescriptionTextColor,
		Color RedeemedRewardsBackgroundColor,
		Style RedeemedRewardsTextStyle,
		Color RedeemedRewardsTextColor,
		Style RedeemedRewardsItemTextStyle,
		Color RedeemedRewardsItemTextColor,
		Style ItemQuantityTextStyle,
		Color ItemQuantityTextColor,
		Color BorderColor);
}
#pragma warning restore CS1591
#pragma warning restore CS1573

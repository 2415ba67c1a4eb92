#pragma warning disable CS1591
#pragma warning disable CS1573

using CommunityToolkit.Maui.Markup;
using SolbeLio.Maui.CoreModule.Resources;
using Microsoft.Maui.Controls.Markup;
using Microsoft.Maui.Controls.Shapes;
using SolbeLio.Core.Interfaces;
using Typography = SolbeLio.Maui.CoreModule.Resources.Typography;
using SolbeLio.BusinessLogic.Core;
using SolbeLio.Maui.ApplicationModule;
using Color = Microsoft.Maui.Graphics.Color;
using SolbeLio.Core;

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

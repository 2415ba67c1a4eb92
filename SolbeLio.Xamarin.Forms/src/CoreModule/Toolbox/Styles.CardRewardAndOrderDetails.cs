using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

public abstract partial record Styles
{
    public partial record OrderDetailsComponentStyle(Color BackgroundColor, DropShadow Shadow,
        Style? TitleTextStyle, Color TitleTextColor, Color BorderColor,
        Style? DiscountTextStyle, Color DiscountTextColor,
        Style? SubtotalTextStyle, Color SubtotalTextColor,
        Style? TipTextStyle, Color TipTextColor,
        Style? PointsRedeemedTextStyle, Color PointsRedeemedTextColor,
        Style? TotalTextStyle, Color TotalTextColor,
        Style? TotalPointsTextStyle, Color TotalPointsTextColor, Color TotalPointsErrorTextColor,
        Style? TotalToPayTextStyle, Color TotalToPayTextColor, Color TotalToPayErrorTextColor,
        Style? PaidWithTextStyle, Color PaidWithTextColor,
        Style? SurchargeTextStyle, Color SurchargeTextColor);
}

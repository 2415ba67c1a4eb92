using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Text;

using Color = Microsoft.Maui.Graphics.Color;

namespace SolbeLio.Maui.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        public partial record MenuFlowPageContainerStyle(Color CollapsedHeaderUnselectedPageIndicatorBackgroundColor,
                                                Color CollapsedHeaderSelectedPageIndicatorBackgroundColor,
                                                Style CollapsedHeaderPageIndicatorTextStyle,
                                                Color CollapsedHeaderPageIndicatorTextColor,
                                                Style CollapsedHeaderTitleTextStyle,
                                                Color CollapsedHeaderTitleTextColor,
                                                Style CollapsedHeaderFriendlyNameTextStyle,
                                                Color CollapsedHeaderFriendlyNameTextColor,
                                                Style CollapsedHeaderSelectedProductsTextStyle,
                                                Color CollapsedHeaderSelectedProductsTextColor,
                                                Color ExpandedHeaderIndicatorBackgroundColor,
                                                Style ExpandedHeaderPageIndicatorTextStyle,
                                                Color ExpandedHeaderPageIndicatorTextColor,
                                                Color ExpandedHeaderPageIndicatorCompletedTextColor,
                                                Color ExpandedHeaderPageIndicatorBackgroundColor,
                                                Color ExpandedHeaderPageIndicatorCompletedBackgroundColor,
                                                Style ExpandedHeaderTitleTextStyle,
                                                Color ExpandedHeaderTitleTextColor,
                                                Style ExpandedHeaderSelectionIndicatorTextStyle,
                                                Color ExpandedHeaderSelectionIndicatorTextColor,
                                                Color ExpandedHeaderSelectionIndicatorBackgroundColor,
                                                Color ExpandedHeaderSelectionIndicatorCompletedBackgroundColor,
                                                Style ExpandedHeaderLeftToChooseTextStyle,
                                                Color ExpandedHeaderLeftToChooseTextColor,
                                                Color AddIconButtonBackgroundColor,
                                                Color AddIconButtonColor,
                                                Shadow AddIconButtonShadow,
                                                Color DividingLineColor);
    }
}

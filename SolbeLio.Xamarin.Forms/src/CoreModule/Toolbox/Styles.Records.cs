using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    /// <summary>
    /// Each design we create has likely at least slightly varied styles. This class encapsulates the different
    /// style types we can use in the app.
    /// 
    /// </summary>
    public abstract partial record Styles
    {
        /// <summary>
        /// A style for the progress bar at top of inbox cards.
        /// </summary>
        /// <param name="FilledColor">Fill color of the first line. Goes to 100 percent.</param>
        /// <param name="RewardFilledColor">Fill color of the second line. Goes from 100% to 150%</param>
        /// <param name="EmptyColor">Empty color. That's the background.</param>
        /// <param name="ThumbColor">Border color of the thumb.</param>
        /// <param name="Shadow">Shadow color of the thumb.</param>
        /// <param name="IconStyle">Styling of the icon shown at the center of the progress bar.</param>
        public record ProgressBarStyle(
            Color FilledColor,
            Color RewardFilledColor,
            Color EmptyColor,
            Color ThumbColor,
            DropShadow Shadow,
            Style IconStyle);
        
        /// <summary>
        /// A style that is shown when the restaurant is closed, especially for pickup orders.
        /// Shown in inbox cards.
        /// </summary>
        /// <param name="OpenColor">Color if currently open.</param>
        /// <param name="ClosedColor">Color if currently closed.</param>
        /// <param name="ClosingSoonColor">Color if currently open but will close soon.</param>
        /// <param name="FontColor">Font color.</param>
        /// <param name="TextStyle">Font style for text.</param>
        public record OpeningStatusIndicatorStyle(
            Color OpenColor, 
            Color ClosedColor,
            Color ClosingSoonColor,
            Color FontColor,
            Style TextStyle);
        
        /// <summary>
        /// A style banner that is used when we can't show any online orders in the inbox. Explains why.
        /// </summary>
        /// <param name="BackgroundColor">Banner color.</param>
        /// <param name="FontColor">Font color.</param>
        /// <param name="TextStyle">Text font style.</param>
        public record NoOnlineOrdersBannerStyle(
            Color BackgroundColor,
            Color FontColor,
            Style TextStyle);
        
        /// <summary>
        /// A stye for badges showing if the order if for pickup or delivery.
        /// Shown in inbox cards and order details.
        /// </summary>
        /// <param name="BackgroundColor">Badge color.</param>
        /// <param name="FontColor">Text color.</param>
        /// <param name="TextStyle">Text font style.</param>
        public record OrderTypeTagStyle(
            Color BackgroundColor,
            Color FontColor,
            Style TextStyle);

        /// <summary>
        /// A styel for Yelp dietary tag badgees.
        /// </summary>
        /// <param name="BackgroundColor">Badge Color.</param>
        /// <param name="FontColor">Text color.</param>
        /// <param name="TextStyle">Text font style.</param>
        public record DietaryTagBadgeStyle(
            Color BackgroundColor,
            Color FontColor,
            Style TextStyle);

        /// <summary>
        /// A style for the New badge shown in inbox cards for new, incoming orders.
        /// </summary>
        /// <param name="BackgroundColor">Badge color.</param>
        /// <param name="FontColor">Text color.</param>
        /// <param name="TextStyle">Text font style.</param>
        public record NewBadgeStyle(
            Color BackgroundColor,
            Color FontColor,
            Style TextStyle);

        /// <summary>
        /// A style used for a card frame (like an inbox card) that has a text badge like the countdown badge.
        /// </summary>
        /// <param name="BackgroundColor">Badge color.</param>
        /// <param name="FontColor">Text color.</param>
        /// <param name="TextStyle">Text font style.</param>
        public record TextBadgeStyle(
            Color BackgroundColor,
            Color FontColor,
            Style TextStyle);
        
        /// <summary>
        /// A style used for icon badges. For example, a card frame (like an inbox card) that has a text badge like the countdown badge.
        /// </summary>
        /// <param name="BorderColor">Border color of the icon badge.</param>
        /// <param name="Shadow">Shadow of the circle overlay.</param>
        public record IconBadgeStyle(
            Color BorderColor,
            DropShadow Shadow);
    }
}

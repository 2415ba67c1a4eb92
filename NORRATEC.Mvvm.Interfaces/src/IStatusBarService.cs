using System.Drawing;
using NORRATEC.Mvvm.Interfaces.Enums;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// GetHeight returns a double. If statusBarColor is null, no colour is supplied and only the
    /// content style is passed. On iOS, the content style takes effect only when
    /// UIViewControllerBasedStatusBarAppearance is false.
    /// </summary>
    public interface IStatusBarService
    {
        /// <summary>
        /// Gets Status Bar height
        /// </summary>
        double GetHeight();

        /// <summary>
        /// Hide Status Bar if visible
        /// </summary>
        void HideStatusBar();

        /// <summary>
        /// Show Status Bar if hidden
        /// </summary>
        void ShowStatusBar();

        /// <summary>
        /// Set status bar content color style.
        /// Note: For iOS apps, UIViewControllerBasedStatusBarAppearance must be set to false for this property to work
        /// </summary>
        void SetStatusBarContentColorStyle(ColorStyle contentColorStyle, Color? statusBarColor = null);
    }
}

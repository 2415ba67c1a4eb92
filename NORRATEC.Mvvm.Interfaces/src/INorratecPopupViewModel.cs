using System;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Use this form for popups with no result. The generic form passes the result through
    /// ClosePopup instead.
    /// </summary>
    public interface INorratecPopupViewModel : INorratecCommonPopupViewModel
    {
        /// <summary>
        /// This is called when you want to start the close popup animation
        /// and subsequently pop the popup stack on the navigation service
        /// </summary>
        Action ClosePopup { get; set; }
    }

    /// <summary>
    /// Not derived from the non-generic form, so a popup view model implements one close signature
    /// or the other.
    /// </summary>
    public interface INorratecPopupViewModel<TOutput> : INorratecCommonPopupViewModel
    {
        /// <summary>
        /// This is called when you want to start the close popup animation
        /// and subsequently pop the popup stack on the navigation service
        /// </summary>
        Action<TOutput> ClosePopup { get; set; }
    }
}

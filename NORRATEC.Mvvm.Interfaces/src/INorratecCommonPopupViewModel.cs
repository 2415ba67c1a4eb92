namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Both flags are settable by anyone holding the view model, so the page and the view model
    /// must agree on who updates them.
    /// </summary>
    public interface INorratecCommonPopupViewModel : IViewModelBase
    {
        /// <summary>
        /// Set this property to true in OnBackNavigatedAsync() or Cancel() to
        /// prevent sequential back navigations.
        /// </summary>
        bool IsPopupClosing { get; set; }

        /// <summary>
        /// This can be used to check if the popup is closing or has closed already
        /// </summary>
        bool HasPopupAppeared { get; set; }
    }
}

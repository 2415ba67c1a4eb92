using System;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Unlike INorratecPage, shell pages are IDisposable, so whoever discards one must dispose it.
    /// </summary>
    public interface INorratecShellPage<out TViewModel> : IDisposable
        where TViewModel : class, IShellViewModelBase
    {
        /// <summary>
        /// View model
        /// </summary>
        TViewModel ViewModel { get; }
    }
}

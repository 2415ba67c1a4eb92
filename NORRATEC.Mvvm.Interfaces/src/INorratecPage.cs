/*
 * Exposes a page's view model; out lets it be used as INorratecPage<IViewModelBase>.
 */
namespace NORRATEC.Mvvm.Interfaces
{
    public interface INorratecPage<out TViewModel>
        where TViewModel : class, IViewModelBase
    {
        /// <summary>
        /// View model
        /// </summary>
        TViewModel ViewModel { get; }
    }
}

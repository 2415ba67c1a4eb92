/*
 * Forward and back navigation callbacks plus cancellation for page view models.
 */
using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IViewModelBase
    {
        Task OnNavigatedAsync();

        Task OnBackNavigatedAsync();

        void Cancel();
    }
}

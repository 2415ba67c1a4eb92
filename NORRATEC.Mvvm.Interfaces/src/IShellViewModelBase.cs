/*
 * Lifecycle members that shell navigation calls on a view model.
 */
using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IShellViewModelBase
    {
        bool ViewModelCreatedCalled { get; }

        Task OnNavigatedAsync();

        void Cancel();

        void CallViewModelCreated();
    }
}

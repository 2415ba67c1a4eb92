/*
 * Navigation contract keyed by view model type rather than by page type.
 */
using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface INavigationService
    {
        void InitializeNavigation<TViewModel>() where TViewModel : class, IViewModelBase;

        /// <summary>
        /// The TParam overloads require IInitializeWith&lt;TParam&gt;, so the parameter passed must
        /// match the type the view model accepts to initialize.
        /// </summary>
        public void InitializeNavigation<TViewModel, TParam>(TParam initializeParameter) where TViewModel : class, IViewModelBase, IInitializeWith<TParam>;

        Task NavigateByPageAsync<TViewModel>() where TViewModel : class, IViewModelBase;

        Task NavigateByPageAsync<TViewModel, TParam>(TParam initializeParameter)
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>;

        Task GoBackAsync();

        public Task GoBackToSpecifiedPageAsync<TViewModel>()
            where TViewModel : class, IViewModelBase;

        public Task GoBackToRootAsync();

        void ClearStack();
    }
}

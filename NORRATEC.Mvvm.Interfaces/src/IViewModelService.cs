/*
 * Initializes a view model through IInitialize or IInitializeWith<TParam>, returning a TaskWrapper
 * instead of a Task.
 */
using MITAREL.Core.Abstractions.Utilities;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IViewModelService
    {
        /// <summary>
        /// The constraint needs only IInitializeWith&lt;TParam&gt;, not IViewModelBase.
        /// </summary>
        TaskWrapper InitializeViewModel<TViewModel, TParam>(TViewModel viewModel, TParam parameter)
            where TViewModel : class, IInitializeWith<TParam>;

        TaskWrapper InitializeViewModel<TViewModel>(TViewModel viewModel)
            where TViewModel : class, IInitialize;
    }
}

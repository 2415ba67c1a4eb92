/*
 * Starts view-model initialization by passing a deferred call to InitializeAsync to the injected
 * IAsyncHelper's FireTaskAndForget, and returns the TaskWrapper it produces. One overload passes a
 * parameter through IInitializeWith<TParam>. The other calls the parameterless IInitialize form.
 */
using NORRATEC.Mvvm.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Utilities;

namespace NORRATEC.Mvvm.Services
{
    public class ViewModelService : IViewModelService
    {
        #region Private Fields
        private readonly IAsyncHelper _asyncHelper;
        #endregion

        #region Public Constructors

        public ViewModelService(IAsyncHelper asyncHelper)
        {
            _asyncHelper = asyncHelper;
        }

        #endregion

        #region Public Methods

        #region Method: InitializeViewModel(...)
        public TaskWrapper InitializeViewModel<TViewModel, TParam>(TViewModel viewModel, TParam parameter) where TViewModel : class, IInitializeWith<TParam>
        {
            // The call sits inside a lambda, so the helper invokes InitializeAsync rather than
            // this method.
            return _asyncHelper.FireTaskAndForget(() => viewModel.InitializeAsync(parameter));
        }

        public TaskWrapper InitializeViewModel<TViewModel>(TViewModel viewModel) where TViewModel : class, IInitialize
        {
            return _asyncHelper.FireTaskAndForget(() => viewModel.InitializeAsync());
        }
        #endregion

        #endregion
    }
}

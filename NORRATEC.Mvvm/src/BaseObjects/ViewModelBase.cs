/*
 * Abstract view-model base adding nothing itself; it forwards navigation and popup services to
 * ViewModelCommonBase.
 */
using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Mvvm.BaseObjects
{
    public abstract class ViewModelBase : ViewModelCommonBase, IViewModelBase
    {
        /// <summary>
        /// Protected, so only derived view models construct it.
        /// </summary>
        protected ViewModelBase(IAppNavigationService navigationService, IPopupService popupService) :
            base(navigationService, popupService)
        {
        }
    }
}

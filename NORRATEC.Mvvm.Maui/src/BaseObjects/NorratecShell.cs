/*
 * Base shell that gets its view model from the service container, initialises tab view models and
 * publishes navigation changes. The constructor subscribes to the shell view model creation
 * stream. Each created view model whose type is one of the derived shell's tab types and that
 * implements IInitialize is initialised through the view model service. After each navigation the
 * shell publishes the current page type as a destination and, when the page is a shell page,
 * starts its view model's OnNavigatedAsync without waiting.
 */
using System.Reactive.Linq;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Maui.Extensions;
using NORRATEC.Mvvm.Subjects;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Models;
using MITAREL.Core.Extensions;
using MITAREL.DependencyInjection.Abstractions;

namespace NORRATEC.Mvvm.Maui.BaseObjects;

public abstract class NorratecShell<TViewModel> : Shell
    where TViewModel : class, IShellViewModelBase
{
    private readonly INavigationFlowSubject _navigationFlowSubject;
    private readonly IAsyncHelper _asyncHelper;

    /// <summary>
    /// Cached tab types, filled on the first read of TabViewModelsTypes.
    /// </summary>
    private IEnumerable<Type>? _tabViewModelsTypes;

    public TViewModel ViewModel
    {
        // Yields null if BindingContext has been set to an object of another type.
        get { return (BindingContext as TViewModel)!; }
        private set { BindingContext = value; }
    }

    protected NorratecShell()
    {
        _navigationFlowSubject = MitarelServiceProvider.Get<INavigationFlowSubject>();
        _asyncHelper = MitarelServiceProvider.Get<IAsyncHelper>();
        ViewModel = MitarelServiceProvider.ServiceContainer.ResolveShellViewModel<TViewModel>();

        IViewModelService viewModelService = MitarelServiceProvider.Get<IViewModelService>();
        
        // TabViewModelsTypes is read inside the filter, so the abstract GetTabViewModelsTypes runs
        // on the first created view model rather than in this constructor.
        MitarelServiceProvider.Get<ShellViewModelCreatedSubject>()
            .Where(viewModel => TabViewModelsTypes.Contains(viewModel.GetType()))
            .OfType<IInitialize>()
            .AsyncSubscribe(viewModel => viewModelService.InitializeViewModel(viewModel));
    }

    protected override void OnNavigated(ShellNavigatedEventArgs args)
    {
        base.OnNavigated(args);

        _navigationFlowSubject.OnNext(new NavigationFlowChange(Current.CurrentPage.GetType(), NavigationFlow.Destination));

        if (Current.CurrentPage is INorratecShellPage<IShellViewModelBase> shellPage)
        {
            _asyncHelper.FireTaskAndForget(shellPage.ViewModel.OnNavigatedAsync, AsyncMode.AwaitedOnCurrentThread, nameof(OnNavigated));
        }
    }

    protected abstract IEnumerable<Type> GetTabViewModelsTypes();

    protected IEnumerable<Type> TabViewModelsTypes => _tabViewModelsTypes ??= GetTabViewModelsTypes();
}

using System.Windows.Input;
using SolbeLio.CoreModule.ViewModels;

namespace SolbeLio.OrderingModule.Interfaces;

/// <summary>
/// Marking interface used to obtain one of the types used for DI, despite multiple implementations.
/// </summary>
public interface ISetLocationViewModel
{
    /// <summary>
    /// Command that triggers location permission request.
    /// </summary>
    public ICommand EnableLocationServicesCommand { get; }
    /// <summary>
    /// Command for picking a different store.
    /// </summary>
    public ICommand ChangeStoreCommand { get; }
}

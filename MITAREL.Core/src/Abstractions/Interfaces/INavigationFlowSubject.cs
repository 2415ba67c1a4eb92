using MITAREL.Core.Abstractions.Models;

namespace MITAREL.Core.Abstractions.Interfaces;

/// <summary>
/// Tells which pages the user is entering and leaving; services that report on the user's way
/// through the app depend on it.
/// </summary>
public interface INavigationFlowSubject : IMitarelSubject<NavigationFlowChange>
{
    void Push(Type pageType);

    void Pop(Type pageType);
}

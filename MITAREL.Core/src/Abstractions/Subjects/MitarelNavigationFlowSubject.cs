using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Models;

namespace MITAREL.Core.Abstractions.Subjects;

/// <summary>
/// Publishes each page entered (Push) and left (Pop) to its observers.
/// </summary>
public class MitarelNavigationFlowSubject : MitarelSubject<NavigationFlowChange>, INavigationFlowSubject
{
    public void Push(Type pageType) => OnNext(new NavigationFlowChange(pageType, NavigationFlow.Push));

    public void Pop(Type pageType) => OnNext(new NavigationFlowChange(pageType, NavigationFlow.Pop));
}

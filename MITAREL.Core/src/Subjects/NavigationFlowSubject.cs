using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Models;
using MITAREL.Core.Abstractions.Subjects;

namespace MITAREL.Core.Subjects;

/// <summary>
/// Tells its observers each page pushed, popped or navigated to, as it happens.
/// </summary>
public class NavigationFlowSubject : MitarelSubject<NavigationFlowChange>, INavigationFlowSubject
{
    public void Push(Type pageType) => OnNext(new NavigationFlowChange(pageType, NavigationFlow.Push));

    public void Pop(Type pageType) => OnNext(new NavigationFlowChange(pageType, NavigationFlow.Pop));
}

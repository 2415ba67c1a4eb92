using MITAREL.Core.Abstractions.Enums;

namespace MITAREL.Core.Abstractions.Models;

/// <summary>
/// One step of the user's way through the app: the page type and whether it was entered or left.
/// </summary>
public class NavigationFlowChange
{
    public NavigationFlowChange(Type pageType, NavigationFlow flow)
    {
        PageType = pageType;
        Flow = flow;
    }

    public Type PageType { get; }

    public NavigationFlow Flow { get; }
}

using MITAREL.Core.Abstractions.Enums;

namespace MITAREL.Core.Abstractions.Models;

/// <summary>
/// One step of the user's way through the app: the page and how it took part.
/// </summary>
public record NavigationFlowChange(Type PageType, NavigationFlow Flow);

/*
 * Read-only navigation payload choosing which tab a log-in/sign-up screen opens on.
 */
using SolbeLio.ProfileModule.Enums;

namespace SolbeLio.ProfileModule.NavigationModels;

public readonly struct LogInSignUpNavigationModel
{
    public LogInSignUpTab InitialTab { get; }
    
    public LogInSignUpNavigationModel(LogInSignUpTab initialTab)
    {
        InitialTab = initialTab;
    }
}

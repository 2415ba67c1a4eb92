/*
 * Navigation payload giving RegistrationSuccessfulViewModel the email address it shows and resends
 * confirmation to.
 */
namespace SolbeLio.ProfileModule.NavigationModels;

public struct RegistrationSuccessfulNavigationModel
{
    public string Email { get; }

    public RegistrationSuccessfulNavigationModel(string email)
    {
        Email = email;
    }
}

/*
 * Navigation payload carrying the address a sent email went to.
 */
namespace SolbeLio.ProfileModule.NavigationModels;

public struct EmailSentNavigationModel
{
    public string Email { get; }

    public EmailSentNavigationModel(string email)
    {
        Email = email;
    }
}

/*
 * Result value reporting whether the password-change flow changed the password.
 */
namespace SolbeLio.ProfileModule.NavigationModels;

public struct ChangePasswordResultModel
{
    public bool IsPasswordChanged { get; }

    public ChangePasswordResultModel(bool isPasswordChanged)
    {
        IsPasswordChanged = isPasswordChanged;
    }
}

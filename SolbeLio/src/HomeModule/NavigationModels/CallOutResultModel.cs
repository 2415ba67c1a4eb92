/*
 * Result telling the caller whether to continue to the sign-up page.
 */
namespace SolbeLio.HomeModule.NavigationModels;

public struct CallOutResultModel
{
    public bool ShouldNavigateToSignUpPage { get; }

    public CallOutResultModel(bool shouldNavigateToSignUpPage)
    {
        ShouldNavigateToSignUpPage = shouldNavigateToSignUpPage;
    }
}

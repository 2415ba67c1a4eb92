/*
 * Setting for filling clerk deposit actuals manually, automatically, or automatically with commit.
 */
namespace ApiService.DTO.Enums
{
    public enum ClerkDepositsActualsFillSetupEnum
    {
        ManuallFillClerkDepositsActuals,
        AutoFillClerkDepositsActuals,
        AutoFillAndCommit
    }
}

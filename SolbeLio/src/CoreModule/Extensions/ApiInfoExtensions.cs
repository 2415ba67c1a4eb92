/*
 * Gates features by the server's reported API version: each check is true from its stated version
 * upward.
 */
using NORRATEC.Interfaces.Models;

namespace SolbeLio.CoreModule.Extensions;

public static class ApiInfoExtensions
{
    public static bool IsRedeemPointsEnabled(this ApiInfo apiInfo) => apiInfo.ApiVersion >= new ApiVersion(23,4,0);
    public static bool HasConfirmPreparationTime(this ApiInfo apiInfo) => apiInfo.ApiVersion >= new ApiVersion(23,4,3);
}

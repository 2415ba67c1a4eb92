/*
 * Translates the account provider type between the NORRATEC and DTO enums both ways, pairing
 * members by name in explicit switches, so the enums need not share numeric values.
 */
using System;
using NorratecAccountProviderType = NORRATEC.Interfaces.Enums.PlatformPay.NorratecAccountProviderType;
using DtoAccountProviderType = ApiService.DTO.Enums.AccountProviderType;

namespace BusinessLogic.Interfaces.Extensions;

public static class PlatformPayAccountProviderTypeExtensions
{
    /// <summary>
    /// Only TASK and Ralvefen map; any other value, including an undefined numeric cast,
    /// throws NotSupportedException.
    /// </summary>
    public static DtoAccountProviderType ToDto(this NorratecAccountProviderType norratecAccountProviderType)
    {
        return norratecAccountProviderType switch
        {
            NorratecAccountProviderType.TASK => DtoAccountProviderType.TASK,
            NorratecAccountProviderType.Ralvefen => DtoAccountProviderType.Ralvefen,
            _ => throw new NotSupportedException()
        };
    }

    /// <summary>
    /// Mirror of ToDto: only TASK and Ralvefen map, and any other value throws
    /// NotSupportedException, so a member added to either enum needs a case in both methods.
    /// </summary>
    public static NorratecAccountProviderType ToNorratec(this DtoAccountProviderType accountProviderType)
    {
        return accountProviderType switch
        {
            DtoAccountProviderType.TASK => NorratecAccountProviderType.TASK,
            DtoAccountProviderType.Ralvefen => NorratecAccountProviderType.Ralvefen,
            _ => throw new NotSupportedException()
        };
    }
}

namespace SolbeLio.ProfileModule.Enums;

/// <summary>
/// Defines log in type.
/// </summary>
public enum LogInType
{
    /// <summary>
    /// Values start at 1, so default(LogInType) is not a defined member.
    /// </summary>
    Apple = 1,
    Facebook = 2,
    MobileNumber = 3
}

using ApiService.Core.Authentication.Enums;

namespace ApiService.Core.Authentication.Abstraction;

/// <summary>
/// Interface which user type has to implement (task member, task clerk and more...)
/// </summary>
public interface IUser
{
	/// <summary>
	/// type of user
	/// </summary>
	UserType Type { get; }
}

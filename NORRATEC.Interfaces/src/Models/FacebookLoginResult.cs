using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces.Models;

/// <summary>
/// How a Facebook sign-in ended.
/// </summary>
public sealed record FacebookLoginResult(NorratecFacebookActionStatus Status);

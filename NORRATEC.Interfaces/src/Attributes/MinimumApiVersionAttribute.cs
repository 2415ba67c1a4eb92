/*
 * Marks enum fields with the lowest API version that supports them. It keeps the numeric parts and
 * a Version string built from them; for example, (23, 4, 0) gives "23.4.0". It can be placed on
 * fields only.
 */
using System;

namespace NORRATEC.Interfaces.Attributes;

[AttributeUsage(AttributeTargets.Field)]
[Obsolete(message:"Need to find usages and refactor to Redis Feature service")]
public sealed class MinimumApiVersionAttribute : Attribute
{
    public uint MajorVersion { get; }
    public uint? MinorVersion { get; }
    public uint? PatchVersion { get; }
    public string Version { get; }

    public MinimumApiVersionAttribute(uint majorVersion, uint minorVersion = 0, uint patchVersion = 0)
    {
        this.MajorVersion = majorVersion;
        this.MinorVersion = minorVersion;
        this.PatchVersion = patchVersion;
        this.Version = $"{majorVersion}.{minorVersion}.{patchVersion}";
    }

    /// <summary>
    /// A call with only a major number binds here rather than to the three-argument constructor,
    /// because C# prefers the overload that needs no default arguments. Minor and patch then stay
    /// null, and Version is just the major number, such as "21".
    /// </summary>
    public MinimumApiVersionAttribute(uint majorVersion)
    {
        this.MajorVersion = majorVersion;
        this.MinorVersion = null;
        this.PatchVersion = null;
        this.Version = $"{majorVersion}";
    }
}

using System;

namespace NORRATEC.Interfaces.Models;

/// <summary>
/// The version the API reports, as major.minor.patch; missing parts count as zero. Versions
/// compare part by part, and a version text (such as a feature's minimum version) converts to one.
/// </summary>
public sealed record ApiVersion(int Major, int Minor, int Patch) : IComparable<ApiVersion>
{
    public ApiVersion(string version) : this(Part(version, 0), Part(version, 1), Part(version, 2))
    {
    }

    public int CompareTo(ApiVersion? other)
    {
        if (other is null)
        {
            return 1;
        }

        var major = Major.CompareTo(other.Major);
        if (major != 0)
        {
            return major;
        }

        var minor = Minor.CompareTo(other.Minor);
        return minor != 0 ? minor : Patch.CompareTo(other.Patch);
    }

    public static implicit operator ApiVersion(string version) => new(version);

    public static bool operator >=(ApiVersion left, ApiVersion right) => left.CompareTo(right) >= 0;

    public static bool operator <=(ApiVersion left, ApiVersion right) => left.CompareTo(right) <= 0;

    public static bool operator >(ApiVersion left, ApiVersion right) => left.CompareTo(right) > 0;

    public static bool operator <(ApiVersion left, ApiVersion right) => left.CompareTo(right) < 0;

    public override string ToString() => $"{Major}.{Minor}.{Patch}";

    private static int Part(string version, int index)
    {
        var parts = (version ?? string.Empty).Split('.', StringSplitOptions.TrimEntries);
        return index < parts.Length && int.TryParse(parts[index], out var value) ? value : 0;
    }
}

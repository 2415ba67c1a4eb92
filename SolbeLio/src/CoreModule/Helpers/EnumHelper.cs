/*
 * Looks up enum values of T by description text, falling back to each value's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MITAREL.Agnostics.Extensions;

namespace SolbeLio.CoreModule.Helpers;

public class EnumHelper<T>
    where T : struct, Enum
{
    private Dictionary<string, T> EnumMap { get; }

    public EnumHelper() => EnumMap = EnumExtensions.GetEnumValues<T>().ToDictionary(
        enumValue => enumValue.GetEnumValueDescription() ?? enumValue.ToString(),
        enumValue => enumValue);

    /// <summary>
    /// Null or empty text gives the default value; unknown text throws.
    /// </summary>
    public T GetEnum(string value, T defaultValue = default) => string.IsNullOrEmpty(value)
        ? defaultValue
        : EnumMap[value];
}

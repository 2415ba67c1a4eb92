/*
 * Holds one named analytics value; the constructors limit Value to a string, long, decimal or
 * nested parameter groups, kept boxed as object.
 */
using System.Collections.Generic;

using NORRATEC.Interfaces.Enums;

using Newtonsoft.Json;

namespace NORRATEC.Interfaces.Models.Analytics.Abstractions;
public record AnalyticsParameter
{
    public string Name { get; }
    public object Value { get; }

    public AnalyticsParameter(string name, string value)
    {
        Name = name;
        Value = value;
    }

    public AnalyticsParameter(string name, long value)
    {
        Name = name;
        Value = value;
    }

    public AnalyticsParameter(string name, decimal value)
    {
        Name = name;
        Value = value;
    }

    /// <summary>
    /// Each inner sequence is one group of parameters; record equality calls Value's own Equals,
    /// which for lists and arrays compares references, not contents.
    /// </summary>
    public AnalyticsParameter(string name, IEnumerable<IEnumerable<AnalyticsParameter>> value)
    {
        Name = name;
        Value = value;
    }
}

using System.Collections.Generic;
using System.Linq;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces.Models;

/// <summary>
/// The API's version and the features it offers at that version.
/// </summary>
public sealed class ApiInfo
{
    public ApiInfo(ApiVersion apiVersion, IEnumerable<Feature> availableFeatures)
    {
        ApiVersion = apiVersion;
        AvailableFeatures = availableFeatures.ToList().AsReadOnly();
    }

    public ApiVersion ApiVersion { get; }

    public IReadOnlyCollection<Feature> AvailableFeatures { get; }

    public bool HasFeature(Feature feature) => AvailableFeatures.Contains(feature);
}

/*
 * Brand audio record with no overrides, so every AudioPaths value is inherited.
 */
using SolbeLio.CoreModule.Toolbox;

namespace SelmeTra.Maui.BrandSpecificObjects;

public sealed record BrandAudioPaths : AudioPaths
{
}

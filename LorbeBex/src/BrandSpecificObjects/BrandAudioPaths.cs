/*
 * Adds no members, so every value comes from AudioPaths unchanged.
 */
using SolbeLio.CoreModule.Toolbox;

namespace LorbeBex.BrandSpecificObjects
{
    public sealed record BrandAudioPaths : AudioPaths
    {
    }
}

using SolbeLio.CoreModule.Toolbox;

namespace LorbeBex.Maui.BrandSpecificObjects;

/// <inheritdoc />
public sealed record BrandAudioPaths : AudioPaths;

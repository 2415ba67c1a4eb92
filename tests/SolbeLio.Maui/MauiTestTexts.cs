using SolbeLio.CoreModule.Resources;

namespace Tests.SolbeLio.Maui;

/// <summary>
/// The texts the converters format with: the product's own defaults.
/// </summary>
internal sealed class MauiTestTexts : TextResources
{
}

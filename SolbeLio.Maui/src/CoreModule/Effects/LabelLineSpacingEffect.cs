/*
 * Routing effect that carries a LineSpacing value for the platform effect resolved by its id.
 */
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.CoreModule.Effects;

public class LabelLineSpacingEffect : RoutingEffect
{
    public double LineSpacing { get; set; }

    public LabelLineSpacingEffect() : base($"SolbeLio.{nameof(LabelLineSpacingEffect)}")
    {
    }
}

/*
 * Routing effect that carries a blur amount and style, and is resolved to platform code by its ID
 * string.
 */
using NORRATEC.Mvvm.Maui.Enums;

namespace NORRATEC.Mvvm.Maui.Effects;
public class BlurEffect : RoutingEffect
{
    public double BlurAmount { get; set; }
    public BlurEffectStyle BlurEffectStyle { get; set; }
    public BlurEffect() : base("DALSATEC.BlurEffect")
    {
    }
}

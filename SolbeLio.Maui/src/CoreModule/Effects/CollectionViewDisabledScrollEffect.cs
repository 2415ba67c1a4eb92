/*
 * Marker effect that MAUI resolves through this id to the platform effect registered under it.
 */
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.CoreModule.Effects;

public class CollectionViewDisabledScrollEffect : RoutingEffect
{
    const string EffectId = "SolbeLio.CollectionViewDisabledScrollEffect";

    public CollectionViewDisabledScrollEffect() : base(EffectId)
    {
    }
}

/*
 * Routing effect with no settings, resolved to a platform implementation by its ID string.
 */
namespace NORRATEC.Mvvm.Maui.Effects;
public class LabelSizeToFitEffect : RoutingEffect
{
    public LabelSizeToFitEffect() : base("DALSATEC.LabelSizeToFitEffect")
    {
    }
}

/*
 * Fades the triggering element to TargetOpacity over AnimationDuration milliseconds, 500 by
 * default.
 */
namespace SolbeLio.Maui.CoreModule.TriggerActions;

public class FadeTriggerAction : TriggerAction<VisualElement>
{
    public uint AnimationDuration { get; set; } = 500;
    public int TargetOpacity { get; set; }

    protected override void Invoke(VisualElement sender)
    {
        sender.FadeTo(TargetOpacity, AnimationDuration);
    }
}

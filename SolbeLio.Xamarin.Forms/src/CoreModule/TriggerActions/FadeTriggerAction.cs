/*
 * Fades the element the trigger fires on to TargetOpacity over AnimationDuration milliseconds (500
 * by default). Because TargetOpacity is an int, it can hold only whole values such as 0 or 1.
 */
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.TriggerActions
{
    public class FadeTriggerAction : TriggerAction<VisualElement>
    {
        public int TargetOpacity { get; set; }
        public uint AnimationDuration { get; set; } = 500;

        protected override void Invoke(VisualElement sender)
        {
            sender.FadeTo(TargetOpacity, AnimationDuration);
        }
    }
}

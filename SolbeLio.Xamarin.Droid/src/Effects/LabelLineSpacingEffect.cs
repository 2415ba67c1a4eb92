/*
 * Android side of a label effect that copies the LineSpacing value of the shared effect attached
 * to a Label into the label's LineHeight. Detaching leaves that value unchanged.
 */
namespace SolbeLio.Xamarin.Droid.Effects
{
    using System.Linq;
    using global::Xamarin.Forms;
    using SolbeLio.Xamarin.Forms.CoreModule.Effects;

    public class LabelLineSpacingEffect : global::Xamarin.Forms.Platform.Android.PlatformEffect
    {        
        protected override void OnAttached()
        {
            if (Element is Label label)
            {
                // First throws if the label has no shared effect of this type.
                var effect =
                    (Forms.CoreModule.Effects.LabelLineSpacingEffect)label.Effects.First(x => x is Forms.CoreModule.Effects.LabelLineSpacingEffect);

                label.LineHeight = effect.LineSpacing;
            }
        }

        protected override void OnDetached()
        {
        }
    }
}

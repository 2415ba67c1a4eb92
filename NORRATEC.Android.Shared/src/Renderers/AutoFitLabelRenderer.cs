/*
 * Makes an AutoFitLabel's native text view shrink its text to fit its bounds, while any other
 * Label keeps the base renderer's behaviour.
 */
using Android;
using Android.Content;
using Android.Widget;
using NORRATEC.Mvvm.Xamarin.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace NORRATEC.Android.Shared.Renderers
{
    public class AutoFitLabelRenderer : LabelRenderer
    {
        public AutoFitLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                return;
            }

            if (e.NewElement is AutoFitLabel view)
            {
                Control.SetAutoSizeTextTypeWithDefaults(AutoSizeTextType.Uniform);

                // Sizes range from 5 up to the element's FontSize truncated to an int, stepping by
                // 1; for example, a FontSize of 14.7 gives a maximum of 14.
                Control.SetAutoSizeTextTypeUniformWithConfiguration(5,
                    (int) view.FontSize,
                    1, 1);
            }
        }
    }
}

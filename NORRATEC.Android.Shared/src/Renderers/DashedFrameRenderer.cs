/*
 * Gives a DashedFrame a rounded, dashed border by replacing the native view's background with a
 * GradientDrawable. The drawable is built from the element's background color, corner radius and
 * border settings, while other frames keep the base rendering.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using NORRATEC.Mvvm.Xamarin.Controls;

namespace NORRATEC.Android.Shared.Renderers
{
    public class DashedFrameRenderer : FrameRenderer
    {
        public DashedFrameRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement is DashedFrame view)
            {
                GradientDrawable _gradientBackground = new GradientDrawable();

                _gradientBackground.SetColor(view.BackgroundColor.ToAndroid().ToArgb());
                // Each corner takes an x and a y radius, so eight entries are needed, and each is
                // twice CornerRadius; for example, a CornerRadius of 8 gives 16 pixels.
                _gradientBackground.SetCornerRadii(new float[] {
                    // top-left, top-right, bottom-right, bottom-left
                    view.CornerRadius*2,
                    view.CornerRadius*2, 
                    view.CornerRadius*2, 
                    view.CornerRadius*2,
                    view.CornerRadius*2,
                    view.CornerRadius*2,
                    view.CornerRadius*2,
                    view.CornerRadius*2 });
                // Stroke width is BorderThickness truncated to an int, and the dash and gap
                // lengths come from BorderDashLength and BorderSpaceLength.
                _gradientBackground.SetStroke((int)view.BorderThickness, view.BorderColor.ToAndroid(), (float)view.BorderDashLength, (float)view.BorderSpaceLength);
                Background = _gradientBackground;
            }
        }
    }
}

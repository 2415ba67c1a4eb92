/*
 * Popup animation that slides the content up from 400 units below while the page fades in, then
 * reverses both on close.
 */
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Interfaces.Animations;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Animations
{
    public class SpringPopupAnimation : IPopupAnimation
    {
        private const uint ShortDuration = 200;
        private const double YOffset = 400;
        
        public void Preparing(View content, PopupPage page)
        {
            // Starts hidden and offset, so that Appearing animates from this state to opacity 1
            // and translation 0.
            page.Opacity = 0;
            content.TranslationY = YOffset;
        }
        
        public void Disposing(View content, PopupPage page)
        {
        }
        
        public Task Appearing(View content, PopupPage page)
            => Task.WhenAll
                (
                    page.FadeTo(1, ShortDuration, Easing.SinInOut),
                    content.TranslateTo(0, 0, 300, Easing.SpringOut)
                );
        
        /// <summary>
        /// The exit uses the short 200 ms duration for both fade and slide with CubicIn easing,
        /// unlike the 300 ms spring entry.
        /// </summary>
        public Task Disappearing(View content, PopupPage page)
            => Task.WhenAll
            (
                page.FadeTo(0, ShortDuration, Easing.SinInOut),
                content.TranslateTo(0, YOffset, ShortDuration, Easing.CubicIn)
            );
    }
}

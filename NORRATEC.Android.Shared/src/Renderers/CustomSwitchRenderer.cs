/*
 * Colors a CustomSwitch's native switch from the element's thumb color and its on and off track
 * colors. This happens once when an element is attached and again when those colors or the toggled
 * state change. Track color is chosen from IsToggled and posted to the main thread through a
 * dispatcher resolved at construction. Thumb color is applied at once on the calling thread.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using AColor = Android.Graphics.Color;
using AView = Android.Views.View;
using NORRATEC.Mvvm.Xamarin.Controls;
using Xamarin.Forms.Platform.Android;

namespace NORRATEC.Android.Shared.Renderers
{
    /// <summary>
    /// Custom switch renderer
    /// </summary>
    public class CustomSwitchRenderer : SwitchRenderer
    {
        private readonly NORRATEC.Extensions.Interfaces.INorratecDispatcher _dispatcher;

        /// <summary>
        /// Associated element
        /// </summary>
        CustomSwitch CustomElement => Element as CustomSwitch;

        /// <summary>
        /// Constructor
        /// </summary>
        public CustomSwitchRenderer(Context context) : base(context)
        {
            _dispatcher = NORRATEC.Extensions.Fundamentals.ServiceProvider.ResolveService<NORRATEC.Extensions.Interfaces.INorratecDispatcher>();
        }

        /// <inheritdoc />
        protected override void OnElementChanged(ElementChangedEventArgs<Switch> e)
        {
            base.OnElementChanged(e);

            // A null NewElement means the renderer is being detached, and without a native control
            // there is nothing to color.
            if (e.NewElement == null || Control == null)
            {
                return;
            }

            UpdateTrackColors();
            UpdateThumbColor();
        }

        /// <inheritdoc />
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(CustomSwitch.SwitchThumbColor):
                    {
                        UpdateThumbColor();
                        break;
                    }

                // Toggling must repaint the track because the on and off states use different
                // colors.
                case nameof(Switch.IsToggled):
                case nameof(CustomSwitch.SwitchOffBackgroundColor):
                case nameof(CustomSwitch.SwitchOnBackgroundColor):
                    {
                        UpdateTrackColors();
                        break;
                    }
            }

            // Base handling still runs for every property, including the ones handled above.
            base.OnElementPropertyChanged(sender, e);
        }

        /// <summary>
        /// Updates track colors
        /// </summary>
        private void UpdateTrackColors()
        {
            // IsToggled and the colors are read when the posted action runs, not when it is
            // queued, so it paints the state current at that moment.
            _dispatcher.BeginInvokeOnMainThread(() =>
            {
                var trackColor = Element.IsToggled
                    ? CustomElement.SwitchOnBackgroundColor.ToAndroid()
                    : CustomElement.SwitchOffBackgroundColor.ToAndroid();

                // SrcOver draws the chosen color over the track drawable; a control without a
                // track drawable is skipped.
                Control.TrackDrawable?.SetColorFilter(trackColor, PorterDuff.Mode.SrcOver);
            });

        }

        /// <summary>
        /// Updates thumb color
        /// </summary>
        private void UpdateThumbColor()
        {
            // Multiply tints the thumb by scaling its pixel channels by the color, so the
            // drawable's shading is kept.
            Control.ThumbDrawable?.SetColorFilter(CustomElement.SwitchThumbColor.ToAndroid(), PorterDuff.Mode.Multiply);
        }
    }
}

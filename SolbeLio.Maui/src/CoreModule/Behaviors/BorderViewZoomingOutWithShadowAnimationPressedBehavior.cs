/*
 * Touch animations for a Border. Pressing scales it to 0.97, dims its content to 0.8 opacity and
 * fades in a shadow toward Shadow2. Releasing returns scale and opacity to 1 and fades the shadow
 * out. Each getter builds a new animation from the current values, so an interrupted animation
 * continues from where it stopped. Shadow radius is also animated, but only on Android. Elements
 * that are not a Border get no animation.
 */
using Microsoft.Maui.Animations;
using Microsoft.Maui.Devices;
using SolbeLio.Maui.CoreModule.Toolbox;
using Animation = Microsoft.Maui.Controls.Animation;

namespace SolbeLio.Maui.CoreModule.Behaviors;

public class BorderViewZoomingOutWithShadowAnimationPressedBehavior : AnimatedTouchBehavior
{
    public override Animation? PressedAnimation
    {
        get
        {
            if (Element is not Border border) return null;
            var shadowToAnimate = Styles.Shadow2;
            // A border without a shadow gets an invisible one with Shadow2's brush and offset, so
            // there is a shadow object to animate. An existing shadow is kept and animated in
            // place.
            border.Shadow ??= new Shadow
            {
                Opacity = 0,
                Brush = shadowToAnimate.Brush,
                Radius = 0,
                Offset = shadowToAnimate.Offset
            };

            var animation = new Animation();

            animation.Add(0, 1,
                new Animation(
                    v => border.Scale = v,
                    border.Scale,
                    0.97));

            animation.Add(0, 1,
                new Animation(
                    v => border.Content.Opacity = v,
                    border.Content.Opacity,
                    0.8));

            // Animates the border's own shadow toward Shadow2's opacity and radius. Shadow2 itself
            // is left unchanged.
            animation.Add(0,
                1,
                GetShadowPressedAnimationOnPlatform(border.Shadow, shadowToAnimate));

            return animation;
        }
    }

    public override Animation? ReleasedAnimation
    {
        get
        {
            if (Element is not Border border) return null;
            var shadowToAnimate = Styles.Shadow2;
            // The same fallback as on press, in case release runs on a border that was never
            // pressed.
            border.Shadow ??= new Shadow
            {
                Opacity = 0,
                Brush = shadowToAnimate.Brush,
                Radius = 0,
                Offset = shadowToAnimate.Offset
            };

            var animation = new Animation();

            animation.Add(0, 1,
                new Animation(
                    v => border.Scale = v,
                    border.Scale,
                    1));

            animation.Add(0, 1,
                new Animation(
                    v => border.Content.Opacity = v,
                    border.Content.Opacity,
                    1));

            // Fades the shadow to 0 opacity, and to 0 radius on Android, but keeps the Shadow
            // object so the next press reuses it.
            animation.Add(0, 1, GetShadowReleasedAnimationOnPlatform(border.Shadow));
            return animation;
        }
    }

    private static Animation GetShadowReleasedAnimationOnPlatform(
        Shadow shadowToAnimate)
    {
        var animation =
            new Animation(
                v => shadowToAnimate.Opacity = (float)v,
                shadowToAnimate.Opacity,
                0);

        // On other platforms only opacity is animated, and the radius keeps its value.
        if (DeviceInfo.Current.Platform != DevicePlatform.Android) return animation;

        animation.Add(
            0,
            1,
            new Animation(v => shadowToAnimate.Radius = (float)v,
                shadowToAnimate.Radius,
                0));

        return animation;
    }

    private static Animation GetShadowPressedAnimationOnPlatform(
        Shadow shadowToAnimate,
        Shadow defaultShadow)
    {
        var animation =
            new Animation(
                v => shadowToAnimate.Opacity = (float)v,
                shadowToAnimate.Opacity,
                defaultShadow.Opacity);

        // As on release, the radius is animated only on Android.
        if (DeviceInfo.Current.Platform != DevicePlatform.Android) return animation;

        animation.Add(
            0,
            1,
            new Animation(v => shadowToAnimate.Radius = (float)v,
                shadowToAnimate.Radius,
                defaultShadow.Radius));

        return animation;
    }
}

/*
 * Gives a PancakeView a press effect through a touch effect that is attached with the behavior. A
 * press shrinks the view to 0.97, dims its content to 0.8 and fades in a shadow styled from
 * Styles.Shadow2. A release animates these back to 1, 1 and no shadow. Each animation runs 200 ms
 * from the current values, so a release during a press starts from wherever the press left off. On
 * Android the shadow blur radius is animated as well.
 */
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

using Xamarin.CommunityToolkit.Effects;

using Xamarin.Forms;

using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Behaviors
{
    /// <summary>
    /// Class <see cref="PancakeViewZoomingOutWithShadowAnimationPressedBehavior"/>.
    /// </summary>
    public class PancakeViewZoomingOutWithShadowAnimationPressedBehavior : Behavior<PancakeView>
    {
        /// <summary>
        /// One effect per behavior instance, added to and removed from the attached view together
        /// with its handler.
        /// </summary>
        private readonly TouchEffect _effect = new TouchEffect();

        /// <inheritdoc />
        protected override void OnAttachedTo(PancakeView pancakeView)
        {
            base.OnAttachedTo(pancakeView);

            _effect.StateChanged += OnStateChanged;
            pancakeView.Effects.Add(_effect);
        }

        /// <inheritdoc />
        protected override void OnDetachingFrom(PancakeView pancakeView)
        {
            base.OnDetachingFrom(pancakeView);
            pancakeView.Effects.Remove(_effect);
            _effect.StateChanged -= OnStateChanged;
        }

        /// <summary>
        /// Called when [state changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="TouchStateChangedEventArgs"/> instance containing the event data.</param>
        private static void OnStateChanged(object sender, TouchStateChangedEventArgs args)
        {
            // The cast requires the effect to report the attached view as the sender.
            var pancakeView = (PancakeView)sender;
            var dropShadow = Styles.Shadow2;
            // A missing shadow is created invisible, with zero opacity and blur but the style's
            // color and offset, so the pressed animation can fade it in.
            pancakeView.Shadow ??= new DropShadow
            {
                Opacity = 0,
                Color = dropShadow.Color,
                BlurRadius = 0,
                Offset = dropShadow.Offset
            };

            switch (args.State)
            {
                case TouchState.Default:
                    {
                        var animation = new Animation();
                        // The end value defaults to 1, so scale and content opacity return to full
                        // from wherever they are, for example 0.97 back to 1.
                        animation.Add(0, 1, new Animation(v => pancakeView.Scale = v, pancakeView.Scale));
                        animation.Add(0, 1, new Animation(v => pancakeView.Content.Opacity = v, pancakeView.Content.Opacity));
                        animation.Add(0, 1, GetShadowReleasedAnimationOnPlatform(pancakeView.Shadow));
                        // Because the pressed animation uses the same name on this view, a new
                        // commit takes over from one still running.
                        animation.Commit(pancakeView, "TouchStateAnimation", length: 200);
                        break;
                    }

                case TouchState.Pressed:
                    {
                        var animation = new Animation();
                        animation.Add(0, 1, new Animation(v => pancakeView.Scale = v, pancakeView.Scale, 0.97));
                        animation.Add(0, 1, new Animation(v => pancakeView.Content.Opacity = v, pancakeView.Content.Opacity, 0.8));
                        animation.Add(0, 1, GetShadowPressedAnimationOnPlatform(pancakeView.Shadow, dropShadow));
                        animation.Commit(pancakeView, "TouchStateAnimation", length: 200);
                        break;
                    }
            }
        }

        /// <summary>
        /// Gets the shadow released animation on platform.
        /// </summary>
        /// <param name="shadowToAnimate">The shadow to animate.</param>
        /// <returns>Animation.</returns>
        private static Animation GetShadowReleasedAnimationOnPlatform(DropShadow shadowToAnimate)
        {
            // Fades the shadow to zero opacity; on Android the blur radius is taken to zero at the
            // same time.
            var animation = new Animation(v => shadowToAnimate.Opacity = (float)v, shadowToAnimate.Opacity, 0);

            if (Device.RuntimePlatform == Device.Android)
            {
                animation.Add(0, 1, new Animation(v => shadowToAnimate.BlurRadius = (float)v, shadowToAnimate.BlurRadius, 0));
            }

            return animation;
        }

        /// <summary>
        /// Gets the shadow pressed animation on platform.
        /// </summary>
        /// <param name="shadowToAnimate">The shadow to animate.</param>
        /// <param name="defaultShadow">The default shadow.</param>
        /// <returns>Animation.</returns>
        private static Animation GetShadowPressedAnimationOnPlatform(DropShadow shadowToAnimate, DropShadow defaultShadow)
        {
            // Raises the opacity, and on Android the blur radius, from their current values to
            // those of the given default shadow.
            var animation = new Animation(v => shadowToAnimate.Opacity = (float)v, shadowToAnimate.Opacity, defaultShadow.Opacity);

            if (Device.RuntimePlatform == Device.Android)
            {
                animation.Add(0, 1, new Animation(v => shadowToAnimate.BlurRadius = (float)v, shadowToAnimate.BlurRadius, defaultShadow.BlurRadius));
            }

            return animation;
        }
    }
}
